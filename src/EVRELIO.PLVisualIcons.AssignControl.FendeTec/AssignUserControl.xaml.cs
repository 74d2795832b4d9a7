/*
 * Hosts one assign element, which maps a target variable either to a source variable or to a
 * typed-in direct value, and keeps its settings in an AssignParameter that is both the DataContext
 * and the shared _GalneraParameter of the base control. Configuration first narrows the source
 * variable classes to those that fit the target, then puts the configuration control into the
 * given grid. Compile runs IsValid. On failure it sends the messages gathered in each mapping
 * entity's error collections to the shared compilation log and empties those collections. On
 * success it compiles every sub-entity and marks the element Configured. Serialization, theme
 * export, backup restore, resource cloning and scaling work on the same parameter object, mostly
 * read back from DataContext, because deserialization replaces that object.
 */
using Newtonsoft.Json;
using EVRELIO.PLVisualIcons.AssignControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.Theme;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Divelements.SandDock;


namespace EVRELIO.PLVisualIcons.AssignControl.FendeTec
{
    /// <summary>
    /// Interaction logic for AssignUserControl.xaml
    /// </summary>
    public partial class AssignUserControl : EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase.GalneraControlIfFaceBase
    {
        #region Member

        #region Edit Mode
        /// <summary>
        /// Typed reference to the parameter object; the constructors alias it into
        /// _GalneraParameter so that this class and its base act on one instance.
        /// </summary>
        protected AssignParameter _AssignParameter;
        #endregion

        public string StyleMappingString;
        public string VariableMappingString;
        public string TriggerMappingString;
        public double ScreenHeightInUserControl;

        public double ScreenWidthInUserControl;
        #endregion

        /// <summary>
        /// Creates a fresh AssignParameter; here DataContext is set before InitializeComponent,
        /// while the other constructor sets it after.
        /// </summary>
        public AssignUserControl()
        {
            _AssignParameter = new AssignParameter();
            // _GalneraParameter and _AssignParameter must point at the same object, because base
            // members read _GalneraParameter while this class edits _AssignParameter.
            _GalneraParameter = _AssignParameter;
            // This name is the GalneraName written into every compilation log entry this control
            // produces.
            GalneraBaseHelper.GalneraName = "GALNERA_Assign";
            DataContext = _AssignParameter;
            InitializeComponent();
            this.MinHeight = base.MinHeight;
            this.MinWidth = base.MinWidth;
        }
        /// <summary>
        /// Wraps an existing parameter object, so edits through this control change the caller's
        /// instance.
        /// </summary>
        public AssignUserControl(AssignParameter assignParameter)
        {
            _AssignParameter = assignParameter;
            _GalneraParameter = _AssignParameter;
            GalneraBaseHelper.GalneraName = "GALNERA_Assign";
            InitializeComponent();
            DataContext = _AssignParameter;
            this.MinHeight = base.MinHeight;
            this.MinWidth = base.MinWidth;
        }
        /// <summary>
        /// Fills the source side's allowed class list from the target's class type, keeping the
        /// selectable sources compatible with the target. For example, a Digital target allows
        /// Digital, DigitalStructure and WordStatusList, and a Timer target allows Timer, Map,
        /// Sort, Average and Total.
        /// </summary>
        private void SetRightVariableMappingEntityClassList(ClassType classType)
        {

            switch (classType)
            {
                case ClassType.Analog:
                    List<ClassType> listAnalog = new List<ClassType>();
                    listAnalog.Add(ClassType.Analog);
                    listAnalog.Add(ClassType.AnalogStructure);
                    _AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = listAnalog;
                    break;
                case ClassType.Digital:
                    List<ClassType> listDigital = new List<ClassType>();
                    listDigital.Add(ClassType.Digital);
                    listDigital.Add(ClassType.DigitalStructure);
                    listDigital.Add(ClassType.WordStatusList);
                    _AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = listDigital;
                    break;
                case ClassType.String:
                    List<ClassType> listString = new List<ClassType>();
                    listString.Add(ClassType.String);
                    listString.Add(ClassType.StringStructure);
                    _AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = listString;
                    break;
                case ClassType.Timer:
                    List<ClassType> listTimer = new List<ClassType>();
                    listTimer.Add(ClassType.Timer);
                    listTimer.Add(ClassType.Map);
                    listTimer.Add(ClassType.Sort);
                    listTimer.Add(ClassType.Average);
                    listTimer.Add(ClassType.Total);
                    _AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = listTimer;
                    break;
                default:
                    // Any class type not listed above leaves the list null.
                    _AssignParameter.AssignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = null;
                    break;
            }
        }
        /// <summary>
        /// Always returns false after putting the configuration control into the grid.
        /// </summary>
        public override bool ShowGalneraConfigurationWindow(System.Windows.Controls.Grid grid)
        {
            // DataContext is read again because DeserializeAndUpdateParameters may have swapped in
            // a new parameter object since the field was last set.
            _AssignParameter = DataContext as AssignParameter;
            // The source class list has to be set before the configuration control is built, so
            // that the control starts with the filtered choices.
            SetRightVariableMappingEntityClassList(_AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.VariableClassType);
            ConfigGalneraUserControl assignConfigGalneraUserControl = new ConfigGalneraUserControl(_AssignParameter, GalneraBaseHelper);
            // The grid is expected to sit inside a ScrollViewer whose parent is a DockableWindow;
            // the next line retitles that window through this chain of casts.
            grid.Children.Add(assignConfigGalneraUserControl);
            ((grid.Parent as ScrollViewer).Parent as DockableWindow).Title = LocalizationManager.GetString("Title_Assign_Configuration");
            // IsReset acts as a one-time request: the element is resized to the off-state
            // background image and the flag is then cleared, so the resize does not run again on
            // the next opening.
            if (_AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.IsReset)
            {
                IfFaceGalneraHelper.AdjustGalneraSizeAccordingtoBgImage(this, _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath);
                _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.IsReset = false;
            }
            return false;
        }
        private void ClearVarValue(List<AssignMappingEntity> list)
        {
            foreach (AssignMappingEntity assignStates in list)
            {
            }
        }
        private void DeleteUnusedOffResources(AssignParameter assignParameterClone, bool dialogResult, bool isBackgroundImgChanged)
        {
            string onStateBackgroundImage = _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath;
            string defaultStateBackgroundImage = assignParameterClone.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.BackgroundImageFullPath;
            if (isBackgroundImgChanged)
            {
                if (dialogResult == true)
                {
                    _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.DeleteUnusedResource(onStateBackgroundImage, defaultStateBackgroundImage);
                }
                else if (dialogResult == false)
                {
                    _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.DeleteUnusedResource(defaultStateBackgroundImage, onStateBackgroundImage);
                }
            }
        }
        private void DeleteUnusedOnResources(AssignParameter assignParameterClone, bool dialogResult, bool isBackgroundImgChanged)
        {
            string onStateBackgroundImage = _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundImageFullPath;
            string defaultStateBackgroundImage = assignParameterClone.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.BackgroundImageFullPath;
            if (isBackgroundImgChanged)
            {
                if (dialogResult == true)
                {
                    _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.DeleteUnusedResource(onStateBackgroundImage, defaultStateBackgroundImage);
                }
                else if (dialogResult == false)
                {
                    _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.DeleteUnusedResource(defaultStateBackgroundImage, onStateBackgroundImage);
                }
            }

        }
        #region Differece between Edit and Run mode
        /// <summary>
        /// Returns the result of IsValid. A failure leaves the element PartiallyConfigured and,
        /// only when generateErrorLog is true, moves the collected messages into the compilation
        /// log. A success logs warnings whatever generateErrorLog is, compiles each sub-entity and
        /// marks the element Configured.
        /// </summary>
        public override bool Compile(bool generateErrorLog)
        {
            // The field is refreshed from DataContext so that validation and logging use the
            // object currently bound to the view.
            _AssignParameter = DataContext as AssignParameter;
            bool result = IsValid();
            if (!result)
            {
                _AssignParameter.GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.PartiallyConfigured;
                if (generateErrorLog)
                {
                    AddLeftVariableConditionErrorsToCompilationLog(GalneraBaseHelper.ScreenElementId, GalneraBaseHelper.GalneraName, GalneraBaseHelper.ScreenId, _AssignParameter.AssignMappingEntity);
                    // Source-side errors come from the source variable mapping unless the
                    // assignment uses a direct value, which has no mapping of its own.
                    if (_AssignParameter.AssignMappingEntity.VarTypes != VariableTypes.Value)
                    {
                        AddRightVariableConditionErrorsToCompilationLog(GalneraBaseHelper.ScreenElementId, GalneraBaseHelper.GalneraName, GalneraBaseHelper.ScreenId, _AssignParameter.AssignMappingEntity);
                    }
                    else
                    {
                        // In direct-value mode this single fixed message is logged whenever
                        // validation failed, without checking which part failed.
                        AddDirectValueConditionErrorsToCompilationLog();

                    }


                    // Every log helper below empties the collection it read, so a message logged
                    // here is not logged again from that same collection on a later compile.
                    AddOnStateBackgroundErrorsToCompilationLog();
                    AddOffStateBackgroundErrorsToCompilationLog();
                    AddEntityIsNotPresentErrorToCompilationLog();
                    // Access errors are logged only when access control is applied, the same
                    // condition under which IsValid checks the access mapping.
                    if (_AssignParameter.AccessMappingEntity.IsAccessApplied)
                    {
                        AddAccessMappingErrorToCompilationLog();
                    }
                }
            }
            else
            {
                // Warnings are logged only on the success path, and even when generateErrorLog is
                // false.
                AddDefWarningToCompilationLog();
                // The order runs target, source, both backgrounds, border, then font; each entity
                // compiles itself.
                _AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.Compile();
                _AssignParameter.AssignMappingEntity.RightVariableMappingEntity.Compile();
                _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.Compile();
                _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.Compile();
                _AssignParameter.BorderMappingEntity.Compile();
                _AssignParameter.FontMappingEntity.Compile();
                // Configured is set only after every sub-entity has compiled.
                _AssignParameter.GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.Configured;
            }
            return result;
        }
        #region Edit

        /// <summary>
        /// Logs each message in the access variable mapping's error collection, with the detail
        /// text marking the access variable as not configured.
        /// </summary>
        private void AddAccessMappingErrorToCompilationLog()
        {
            Dictionary<string, List<string>> varMappingErroCollection = _AssignParameter.AccessMappingEntity.VariableMappingEntity.VarMappingErroCollection;
            if (varMappingErroCollection.Count != 0)
            {
                foreach (List<string> stringList in varMappingErroCollection.Values)
                {
                    foreach (var item in stringList)
                    {
                        IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                        {
                            ScreenElementId = GalneraBaseHelper.ScreenElementId,
                            Message = item,
                            GalneraName = GalneraBaseHelper.GalneraName,
                            Details = LocalizationManager.GetString("Access_Mapping_variable_not_Configured"),
                            ScreenId = GalneraBaseHelper.ScreenId,
                            LayerId = GalneraBaseHelper.LayerIndex
                        });
                    }
                }

                // After logging, both the definition error collection and the variable mapping
                // error collection are emptied; when the mapping collection was already empty,
                // neither is touched.
                _AssignParameter.AccessMappingEntity.DefinitionErroCollection.Clear();
                varMappingErroCollection.Clear();
            }
        }

        /// <summary>
        /// Sends the assign mapping's warning messages to the log as warnings with empty details,
        /// then empties the collection.
        /// </summary>
        private void AddDefWarningToCompilationLog()
        {
            Dictionary<string, List<string>> varMappingWarningCollection = _AssignParameter.AssignMappingEntity.VarMappingWarningCollection;
            if (varMappingWarningCollection.Count != 0)
            {
                foreach (List<string> stringList in varMappingWarningCollection.Values)
                {
                    foreach (var item in stringList)
                    {
                        IfFaceCompilationLog.Instance.AddWarnings(new IfFaceCompilationLogEntry()
                        {
                            ScreenElementId = GalneraBaseHelper.ScreenElementId,
                            Message = item,
                            GalneraName = GalneraBaseHelper.GalneraName,
                            Details = string.Empty,
                            ScreenId = GalneraBaseHelper.ScreenId,
                            LayerId = GalneraBaseHelper.LayerIndex
                        });
                    }

                }
                // Clears the same dictionary that the local variable refers to.
                _AssignParameter.AssignMappingEntity.VarMappingWarningCollection.Clear();
            }
        }

        /// <summary>
        /// Logs the errors of the assign mapping entity itself as errors with empty details, then
        /// empties its collection; this happens even when it held no entries.
        /// </summary>
        private void AddEntityIsNotPresentErrorToCompilationLog()
        {
            foreach (List<string> stringList in _AssignParameter.AssignMappingEntity.AssignEntityErrorCollection.Values)
            {
                foreach (var item in stringList)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId,
                        Message = item,
                        GalneraName = GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            // Emptied so these entries are not logged a second time from this collection.
            _AssignParameter.AssignMappingEntity.AssignEntityErrorCollection.Clear();
        }

        /// <summary>
        /// Off-state background errors are logged with empty details and then cleared; the on-state
        /// method below does the same for the other state.
        /// </summary>
        private void AddOffStateBackgroundErrorsToCompilationLog()
        {
            foreach (var list in _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.AssignBackgroundErrorCollection.Values)
            {
                foreach (string item in list)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId,
                        Message = item,
                        GalneraName = GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.AssignBackgroundErrorCollection.Clear();
        }
        private void AddOnStateBackgroundErrorsToCompilationLog()
        {
            foreach (var list in _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.AssignBackgroundErrorCollection.Values)
            {
                foreach (string item in list)
                {
                    IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                    {
                        ScreenElementId = GalneraBaseHelper.ScreenElementId,
                        Message = item,
                        GalneraName = GalneraBaseHelper.GalneraName,
                        Details = string.Empty,
                        ScreenId = GalneraBaseHelper.ScreenId,
                        LayerId = GalneraBaseHelper.LayerIndex
                    });
                }
            }
            _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.AssignBackgroundErrorCollection.Clear();

        }

        /// <summary>
        /// Logs the source mapping's errors with the detail text marking the source as not
        /// configured. The id and name passed in are not used; every entry takes its ids and name
        /// from GalneraBaseHelper.
        /// </summary>
        private void AddRightVariableConditionErrorsToCompilationLog(long screenElementId, string galneraName, long screenId, AssignMappingEntity assignConditionList)
        {
            {
                {
                    foreach (var list in assignConditionList.RightVariableMappingEntity.VarMappingErroCollection.Values)
                    {
                        foreach (string item in list)
                        {
                            IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                            {
                                ScreenElementId = GalneraBaseHelper.ScreenElementId,
                                Message = item,
                                GalneraName = GalneraBaseHelper.GalneraName,
                                Details = LocalizationManager.GetString("Assign_From_not_Configured"),
                                ScreenId = GalneraBaseHelper.ScreenId,
                                LayerId = GalneraBaseHelper.LayerIndex
                            });
                        }
                    }
                    // Clearing after the loop keeps the dictionary unchanged while it is being
                    // enumerated.
                    assignConditionList.RightVariableMappingEntity.VarMappingErroCollection.Clear();
                }
            }
        }
        /// <summary>
        /// Logs one error whose message and details both come from localized resources; there is no
        /// per-field detail.
        /// </summary>
        private void AddDirectValueConditionErrorsToCompilationLog()
        {
            IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
            {
                ScreenElementId = GalneraBaseHelper.ScreenElementId,
                Message = LocalizationManager.GetString("Invalid_Direct_Value"),
                GalneraName = GalneraBaseHelper.GalneraName,
                Details = LocalizationManager.GetString("Direct_Value_Input_Not_Configured"),
                ScreenId = GalneraBaseHelper.ScreenId,
                LayerId = GalneraBaseHelper.LayerIndex
            });
        }
        /// <summary>
        /// Logs the target mapping's errors with the detail text marking the target as not
        /// configured, then empties that collection; the ids come from GalneraBaseHelper.
        /// </summary>
        private void AddLeftVariableConditionErrorsToCompilationLog(long screenElementId, string galneraName, long screenId, AssignMappingEntity assignCondition)
        {
            {
                {
                    foreach (var list in assignCondition.LeftVariableMappingEntity.VarMappingErroCollection.Values)
                    {
                        foreach (string item in list)
                        {
                            IfFaceCompilationLog.Instance.AddErrors(new IfFaceCompilationLogEntry()
                            {
                                ScreenElementId = GalneraBaseHelper.ScreenElementId,
                                Message = item,
                                GalneraName = GalneraBaseHelper.GalneraName,
                                Details = LocalizationManager.GetString("Assign_To_not_configured"),
                                ScreenId = GalneraBaseHelper.ScreenId,
                                LayerId = GalneraBaseHelper.LayerIndex
                            });

                        }
                    }
                    assignCondition.LeftVariableMappingEntity.VarMappingErroCollection.Clear();
                }
            }
        }

        #endregion
        private bool CompileVariableCondition(List<AssignMappingEntity> variableConditionsList)
        {
            bool status = true;
            foreach (var variableCondition in variableConditionsList)
            {
                bool isConditionValid = variableCondition.LeftVariableMappingEntity.IsValid;
                isConditionValid &= variableCondition.RightVariableMappingEntity.IsValid;
                status &= isConditionValid;
            }
            return status;
        }

        #region Run
        /// <summary>
        /// The base class first deletes resources held by child galneras, then this element's
        /// off-state and on-state background resources are deleted.
        /// </summary>
        public override void DeleteResources()
        {
            base.DeleteResourcesForChildGalnera();
            _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.DeleteResources();
            _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.DeleteResources();
        }
        /// <summary>
        /// The current DataContext object serves only as the deserializer; the object it returns
        /// becomes the new field value and DataContext.
        /// </summary>
        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            // If DataContext is not an AssignParameter this is null and the next line throws.
            EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IGalneraParameter galneraParameter = DataContext as AssignParameter;
            _AssignParameter = galneraParameter.DeSerialize(GalneraBaseHelper.GalneraParameterString) as AssignParameter;

            // Identifiers are updated for this project, screen and element, and resources are
            // cloned when shouldCloneResources is set, before events are subscribed.
            _AssignParameter.UpdateUniqueIdentifiers(GalneraBaseHelper.ProjectId, GalneraBaseHelper.ScreenId, GalneraBaseHelper.ScreenElementId, shouldCloneResources);
            _AssignParameter.SubscribeEvents();
            // DataContext is assigned last, once identifiers and event subscriptions are in place
            // on the new object.
            DataContext = _AssignParameter;
        }

        /// <summary>
        /// Serializes the object bound to DataContext, not the field, which can differ from it
        /// until DeserializeAndUpdateParameters or Compile syncs the two.
        /// </summary>
        public override string GetSerializedGalneraParameters()
        {
            return (DataContext as AssignParameter).Serialize();
        }

        public override EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IGalneraParameter GetGalneraParameters()
        {
            return DataContext as AssignParameter;
        }

        /// <summary>
        /// Builds a theme template: a clone of the current settings with the assignment cleared,
        /// state set to NotConfigured, and background images copied into the current theme folder.
        /// The serialized clone is returned.
        /// </summary>
        public override string GetGalneraThemeParameters()
        {
            // Used only as a source of default target and source mapping entities for the clone.
            AssignParameter assignParameter = new AssignParameter();
            AssignParameter paramter = (DataContext as AssignParameter).Clone() as AssignParameter;
            // A new mapping entity replaces the clone's own, so no variable bindings carry over
            // into the theme.
            paramter.AssignMappingEntity = new AssignMappingEntity();
            paramter.GalneraEditState = EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums.GalneraEditStates.NotConfigured;
            paramter.AssignMappingEntity.LeftVariableMappingEntity = assignParameter.AssignMappingEntity.LeftVariableMappingEntity;
            paramter.AssignMappingEntity.RightVariableMappingEntity = assignParameter.AssignMappingEntity.RightVariableMappingEntity;
            // Both backgrounds copy into this same folder.
            string currentThemeResourcesFolderPath = ThemeManager.Instance.GetCurrentThemeResourcesFolderPath();
            string result = paramter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.CopyResourcesToCurrentTheme(currentThemeResourcesFolderPath);
            // A non-empty result from the copy is a message shown to the user as a warning; it
            // does not stop the export.
            if (!string.IsNullOrEmpty(result))
            {
                EMDPMessageBox.ShowMessage(result, LocalizationManager.GetString("Title_Background_Image"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Warning, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
            }
            result = paramter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.CopyResourcesToCurrentTheme(currentThemeResourcesFolderPath);
            if (!string.IsNullOrEmpty(result))
            {
                EMDPMessageBox.ShowMessage(result, LocalizationManager.GetString("Title_Background_Image"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Warning, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);
            }
            // The template is returned even when either copy reported a problem.
            return paramter.Serialize();
        }

        public override void PerformPostInitActivities()
        {
        }
        /// <summary>
        /// Restores resources from backup and returns the serialized parameters: children first,
        /// then each background image, but only for a background whose fill type is PictureFill.
        /// </summary>
        public override string RestoreBackUpResourceParameters()
        {
            base.RestoreBackUpResourceParametersForChildGalnera();
            AssignParameter assignParameter = DataContext as AssignParameter;
            if (assignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.FillType == FillType.PictureFill)
            {
                assignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.CopyBackUpImageToResourceFolder();
            }
            if (assignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.FillType == FillType.PictureFill)
            {
                assignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.CopyBackUpImageToResourceFolder();
            }
            // Serialization runs after the backup images are copied, so the returned string
            // describes the restored state.
            string serialiseParams = assignParameter.Serialize();
            assignParameter = null;
            return serialiseParams;
        }
        #endregion

        #region Both Run and Edit
        /// <summary>
        /// Clones the parameter's resources and shows each returned status message in its own
        /// warning box; a null or empty list shows nothing.
        /// </summary>
        public override void CloneResources()
        {
            List<string> backUpResourceStatus = _AssignParameter.CloneResources();
            if (backUpResourceStatus != null && backUpResourceStatus.Count > 0)
            {
                foreach (string backupResourceStatusMessage in backUpResourceStatus)
                {
                    EMDPMessageBox.ShowMessage(backupResourceStatusMessage, LocalizationManager.GetString("Title_Background_Image"), MessageBoxButtons.OK, EVRELIO.WELDATEC.Common.MessageBoxImage.Warning, Application.Current.MainWindow, DefaultMessageBoxButton.Button1);

                }
            }
        }
        /// <summary>
        /// The copy starts from the parameterless constructor; its parameter is then replaced by a
        /// clone of this control's parameter, and the base class copies the remaining contents.
        /// </summary>
        public override object Clone()
        {
            AssignUserControl AssignUserControl = new AssignUserControl();
            AssignUserControl._AssignParameter = _AssignParameter.Clone() as AssignParameter;
            // Keeps the clone's base-class parameter and typed parameter on one object, as the
            // constructors do.
            AssignUserControl._GalneraParameter = AssignUserControl._AssignParameter;
            CloneGalneraContents(AssignUserControl);
            return AssignUserControl;
        }

        /// <summary>
        /// Scales the font size through the shared resize utility using both factors, then lets the
        /// base class scale the common parameters.
        /// </summary>
        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            double scaledFontSize = GalneraValidationUtilityEditMode.Instance.FontResize(scalingFactorWidth,
                scalingFactorHeight, _AssignParameter.FontMappingEntity.TextFontSize);
            _AssignParameter.FontMappingEntity.TextFontSize = scaledFontSize;
            base.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
        /// <summary>
        /// Combines every check with &amp;=, which on bools does not short-circuit, so each IsValid
        /// getter runs even after an earlier one fails. Example: VarTypes is Value and DirectValue
        /// is "", so the direct-value term is false and the result is false whatever the other
        /// checks give.
        /// </summary>
        public override bool IsValid()
        {
            // The target mapping is checked in every mode.
            bool status = _AssignParameter.AssignMappingEntity.LeftVariableMappingEntity.IsValid;
            // The source mapping is checked only when the source is a variable; in direct-value
            // mode the text must be neither null nor empty instead.
            if (_AssignParameter.AssignMappingEntity.VarTypes != VariableTypes.Value)
            {
                status &= _AssignParameter.AssignMappingEntity.RightVariableMappingEntity.IsValid;
            }
            else
            {
                status &= (_AssignParameter.AssignMappingEntity.DirectValue != null) && (_AssignParameter.AssignMappingEntity.DirectValue != "");
            }
            // The access variable mapping counts only while access control is applied.
            if (_AssignParameter.AccessMappingEntity.IsAccessApplied)
            {
                status &= _AssignParameter.AccessMappingEntity.VariableMappingEntity.IsValid;
            }
            // Both background states and the assign mapping entity itself must also be valid.
            status &= _AssignParameter.AssignBackgroundMapping.OffStateAssignBackgroundCommonEntity.IsValid;
            status &= _AssignParameter.AssignBackgroundMapping.OnStateAssignBackgroundCommonEntity.IsValid;
            status &= _AssignParameter.AssignMappingEntity.IsValid;
            return status;
        }
        #endregion
        #endregion
    }
}
