/*
 * Supplies the shared behaviour of galnera editing controls placed on a canvas. The constructor
 * binds Canvas.Left/Top, Height, Width and a centred rotation to the parameter held in
 * DataContext, so geometry setters here change only the parameter and the view follows.
 * Identifiers live in a GalneraBaseHelper; Initialize fills it before the parameter is either
 * deserialized from its stored string or stamped with ids and placed at the drop point. Virtual
 * members for configuration, Compile/IsValid, resources and serialization give defaults that kinds
 * override, and container galneras keep children in ContentViscons, through which resource
 * deletion, restore, lookup and cloning recurse.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Events;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.PLVisualIcons.GalneraBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.WELDATEC.Localization;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase
{
    /// <summary>
    /// Base of every galnera user control: the ids (GalneraBaseHelper), the geometry kept in the galnera
    /// parameter (Left/Top/Height/Width/Angle, shown through Canvas.Left/Top, Height/Width and a RotateTransform),
    /// selection, cut and tab order, the child galneras of a container, and the variable write request.
    /// Each kind supplies its parameter (the DataContext) and, where it differs from the defaults below, its
    /// configuration, validation and resources.
    /// </summary>
    public abstract class GalneraControlIfFaceBase : UserControl, IGalneraControlBase
    {
        /// <summary>the parameter of the galnera; the derived controls keep it equal to their own typed parameter</summary>
        protected GalneraParameterBase _GalneraParameter;

        private bool _IsContainerGalnera;

        /// <summary>
        /// The bindings have no Source, so they resolve against whatever DataContext the kind
        /// assigns later and follow each replacement, such as the one in
        /// DeserializeAndUpdateParameters.
        /// </summary>
        protected GalneraControlIfFaceBase()
            : base()
        {
            GalneraBaseHelper = new GalneraBaseHelper();
            // TwoWay lets a move or resize that changes Canvas.Left/Top, Height or Width write
            // back into the parameter, while setting the parameter moves the control.
            SetBinding(Canvas.LeftProperty, new Binding("Left") { Mode = BindingMode.TwoWay });
            SetBinding(Canvas.TopProperty, new Binding("Top") { Mode = BindingMode.TwoWay });
            SetBinding(HeightProperty, new Binding("Height") { Mode = BindingMode.TwoWay });
            SetBinding(WidthProperty, new Binding("Width") { Mode = BindingMode.TwoWay });
            RotateTransform rotateTransform = new RotateTransform();
            // A RotateTransform is not in the element tree and inherits no DataContext, so it
            // binds to this control with the path DataContext.Angle and still follows a new
            // DataContext.
            BindingOperations.SetBinding(rotateTransform, RotateTransform.AngleProperty, new Binding("DataContext.Angle") { Source = this });
            // Origin (0.5, 0.5) turns the control about its centre instead of its top-left corner.
            RenderTransformOrigin = new Point(0.5, 0.5);
            RenderTransform = rotateTransform;
        }

        #region Properties

        public GalneraBaseHelper GalneraBaseHelper { get; private set; }

        /// <summary>
        /// Delegate invoked by RaiseVariableValueUpdateRequestEvent; while it is null, raising does
        /// nothing.
        /// </summary>
        public VariableValueUpdateRequestEventHandler VariableValueUpdateRequestEvent { get; set; }

        /// <summary>
        /// IsCut and IsSelectionReference are held on the control only, unlike IsSelected, which is
        /// stored in the parameter.
        /// </summary>
        public bool IsCut { get; private set; }

        public bool IsSelectionReference { get; private set; }

        public bool IsContainerGalnera
        {
            get { return _IsContainerGalnera; }
            set { _IsContainerGalnera = value; }
        }

        /// <summary>the galneras placed inside this one (container galneras only)</summary>
        public ObservableCollection<IGalneraControlBase> ContentViscons { get; set; }

        /// <summary>the container galnera holding this one, null on a layer</summary>
        public GalneraControlIfFaceBase ParentGalnera { get; set; }

        /// <summary>the current parameter: the DataContext that the kind hands out, else the one it set</summary>
        private GalneraParameterBase Parameter
        {
            // GetGalneraParameters is virtual, so a kind's own typed parameter is used first; if
            // that yields null or something that is not a GalneraParameterBase, the field set by
            // the last configure, compile, deserialize or clone is used. The geometry, selection
            // and tab members below all go through this.
            get { return (GetGalneraParameters() as GalneraParameterBase) ?? _GalneraParameter; }
        }

        #endregion

        #region Members every kind provides

        // The defaults serve a kind whose parameter is its DataContext and that is configured in the common style panel.

        public virtual bool ShowGalneraConfigurationWindow(Grid grid)
        {
            // The field is refreshed from DataContext first, so the configuration panel edits the
            // parameter currently shown.
            _GalneraParameter = this.DataContext as GalneraParameterBase;

            ConfigGalneraUserControl configGalneraUserControl = new ConfigGalneraUserControl(_GalneraParameter, this.GalneraBaseHelper);
            // The grid is expected to sit in a ScrollViewer inside a dockable window; the next
            // step casts through both parents and sets that window's title to the localized style
            // tab name.
            grid.Children.Add(configGalneraUserControl);

            (((grid.Parent as ScrollViewer).Parent as Divelements.SandDock.DockableWindow)).Title = LocalizationManager.GetString("StyleTabNameString");
            return false;
        }

        public virtual bool Compile(bool generateErrorLog)
        {
            // The field is refreshed from DataContext, so the edit state lands on the shown
            // parameter: Compiled when IsValid passes, CompilationError otherwise.
            _GalneraParameter = this.DataContext as GalneraParameterBase;
            bool bCompileSuccess = this.IsValid();
            _GalneraParameter.GalneraEditState = bCompileSuccess ? GalneraEditStates.Compiled : GalneraEditStates.CompilationError;
            // The log is filled only on failure and only when asked; each collection from
            // GetErrorCollections becomes log entries through the helper. With the defaults
            // (IsValid true, no collections) Compile succeeds and logs nothing.
            if (!bCompileSuccess && generateErrorLog)
            {
                foreach (Dictionary<string, List<string>> errorCollection in GetErrorCollections())
                {
                    foreach (IfFaceCompilationLogEntry error in GalneraBaseHelper.GetCompilationErrors(errorCollection))
                    {
                        IfFaceCompilationLog.Instance.AddErrors(error);
                    }
                }
            }
            return bCompileSuccess;
        }

        /// <summary>
        /// Accepts everything by default; kinds that validate override this together with
        /// GetErrorCollections so failed checks reach the log.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }

        /// <summary>the error collections of the entities IsValid checks; Compile lists their messages in the compilation log</summary>
        protected virtual IEnumerable<Dictionary<string, List<string>>> GetErrorCollections()
        {
            return Enumerable.Empty<Dictionary<string, List<string>>>();
        }

        public virtual void DeleteResources()
        {
            // The default releases nothing of its own and only calls DeleteResources on each
            // child, so the walk continues through nested containers.
            DeleteResourcesForChildGalnera();
        }

        public virtual void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            // The current DataContext serves as the instance whose DeSerialize reads the stored
            // string, so it must already be set, and the helper's ids must be filled first, as
            // Initialize does.
            IGalneraParameter galnera = this.DataContext as GalneraParameterBase;

            _GalneraParameter = galnera.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as GalneraParameterBase;
            // The deserialized copy carries the ids it was saved with, so it is restamped with the
            // helper's project, screen and element ids; shouldCloneResources is passed through.
            _GalneraParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId,
                                                      this.GalneraBaseHelper.ScreenId,
                                                      this.GalneraBaseHelper.ScreenElementId,
                                                      shouldCloneResources);
            _GalneraParameter.SubscribeEvents();
            // Replacing DataContext retargets every binding from the constructor, so position,
            // size and angle take the stored values.
            this.DataContext = _GalneraParameter;
        }

        public virtual string GetSerializedGalneraParameters()
        {
            // Serializes what is shown, not the field; UpdateGalneraParametersAsString stores this
            // result in the helper.
            return (this.DataContext as GalneraParameterBase).Serialize();
        }

        public virtual IGalneraParameter GetGalneraParameters()
        {
            return (this.DataContext as GalneraParameterBase);
        }

        public virtual string GetGalneraThemeParameters()
        {
            // The New state is set on the object returned by Clone, so the shown parameter keeps
            // its own edit state.
            GalneraParameterBase themeparameter = (this.DataContext as ICloneable).Clone() as GalneraParameterBase;
            themeparameter.GalneraEditState = GalneraEditStates.New;
            return themeparameter.Serialize();
        }

        public virtual void PerformPostInitActivities()
        {
        }

        public virtual string RestoreBackUpResourceParameters()
        {
            // Children are restored first, each child's stored parameter string being replaced by
            // its restored serialization; then this galnera's own serialization is returned.
            RestoreBackUpResourceParametersForChildGalnera();
            return (this.DataContext as GalneraParameterBase).Serialize();
        }

        public virtual void CloneResources()
        {
            // Works on the field, which the configure, compile, deserialize and clone paths
            // assign.
            _GalneraParameter.CloneResources();
        }

        public abstract object Clone();

        public virtual void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            // By default only the common position and size are scaled; kinds with further sized
            // content extend this.
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }

        #endregion

        #region Initialize and identifiers

        /// <summary>
        /// Ids are stored before the branch because DeserializeAndUpdateParameters reads them from
        /// the helper. A non-empty parameter string, set beforehand through
        /// SetGalneraParameterString, marks a stored galnera; otherwise the current parameter is
        /// stamped and placed at the drop point. PerformPostInitActivities runs last, once the
        /// final parameter is in DataContext.
        /// </summary>
        public void Initialize(long screenElementId, long screenId, Project project, int galneraCode, IfPoint galneraDropPoint,
            int layerIndex, IGalnera parentGalnera, object parentCanvas, string galneraIdentityCode, bool shouldCloneResources)
        {
            GalneraBaseHelper.ScreenElementId = screenElementId;
            GalneraBaseHelper.ScreenId = screenId;
            GalneraBaseHelper.ProjectId = project.ProjectId;
            GalneraBaseHelper.GalneraCode = galneraCode;
            GalneraBaseHelper.LayerIndex = layerIndex;
            GalneraBaseHelper.GalneraIdentityCode = galneraIdentityCode;
            GalneraBaseHelper.SetProjectSizeInPixelsAndResolution(project);
            // ParentGalnera stays null when the given parent is not a GalneraControlIfFaceBase.
            ParentGalnera = parentGalnera as GalneraControlIfFaceBase;
            if (!string.IsNullOrEmpty(GalneraBaseHelper.GalneraParameterString))
            {
                // a stored galnera: its parameter (with its position) comes from the parameter string
                DeserializeAndUpdateParameters(shouldCloneResources);
            }
            else
            {
                // A new galnera keeps the parameter its kind created; only its ids and its drop
                // point position are set.
                UpdateUniqueIdentifiers(project.ProjectId, screenId, screenElementId, shouldCloneResources);
                SetGalneraPosition(galneraDropPoint);
            }
            PerformPostInitActivities();
        }

        public void UpdateUniqueIdentifiers(long projectId, long screenId, long screenElementId, bool shouldCloneResources)
        {
            GalneraBaseHelper.ProjectId = projectId;
            GalneraBaseHelper.ScreenId = screenId;
            GalneraBaseHelper.ScreenElementId = screenElementId;
            // Both the helper and the parameter get the ids, so serialization and the helper
            // getters agree.
            Parameter.UpdateUniqueIdentifiers(projectId, screenId, screenElementId, shouldCloneResources);
        }

        public long GetScreenID()
        {
            return GalneraBaseHelper.GetScreenID();
        }

        public void SetScreenID(long screenID)
        {
            GalneraBaseHelper.ScreenId = screenID;
        }

        public long GetScreenElementID()
        {
            return GalneraBaseHelper.GetScreenElementID();
        }

        public void SetScreenElementID(long screenElementID)
        {
            GalneraBaseHelper.ScreenElementId = screenElementID;
        }

        public void SetScreenElementId(long screenElementId)
        {
            SetScreenElementID(screenElementId);
        }

        public int GetGalneraCode()
        {
            return GalneraBaseHelper.GetGalneraCode();
        }

        public void SetGalneraCode(int galneraCode)
        {
            GalneraBaseHelper.GalneraCode = galneraCode;
        }

        public string GetGalneraName()
        {
            return GalneraBaseHelper.GetGalneraName();
        }

        public string GetGalneraIdentityCode()
        {
            return GalneraBaseHelper.GalneraIdentityCode;
        }

        public string GetGalneraParameterString()
        {
            return GalneraBaseHelper.GetGalneraParameterString();
        }

        public void SetGalneraParameterString(string galneraParameterString)
        {
            GalneraBaseHelper.SetGalneraParameterString(galneraParameterString);
        }

        public void UpdateGalneraParametersAsString()
        {
            // Stores the current serialization in the helper, so later GetGalneraParameterString
            // calls, Initialize and CloneGalneraContents carry the latest edits.
            GalneraBaseHelper.GalneraParameterString = GetSerializedGalneraParameters();
        }

        public GalneraEditStates GetGalneraEditState()
        {
            return Parameter.GalneraEditState;
        }

        public double GetProjectHeight()
        {
            return GalneraBaseHelper.GetProjectHeight();
        }

        public double GetProjectWidth()
        {
            return GalneraBaseHelper.GetProjectWidth();
        }

        public double GetMinHeight()
        {
            // The minimum sizes are the control's own MinHeight/MinWidth, not values from the
            // parameter.
            return MinHeight;
        }

        public double GetMinWidth()
        {
            return MinWidth;
        }

        #endregion

        #region Geometry

        public void SetGalneraPosition(double left, double top)
        {
            // Only the parameter changes; the TwoWay Canvas bindings move the control.
            Parameter.Left = left;
            Parameter.Top = top;
        }

        public void SetGalneraPosition(IfPoint galneraDropPoint)
        {
            SetGalneraPosition(galneraDropPoint.X, galneraDropPoint.Y);
        }

        public IfPoint GetGalneraPosition()
        {
            return new IfPoint(Parameter.Left, Parameter.Top);
        }

        public void SetGalneraSize(double height, double width)
        {
            Parameter.Height = height;
            Parameter.Width = width;
        }

        public IfSize GetGalneraSize()
        {
            return new IfSize { Height = Parameter.Height, Width = Parameter.Width };
        }

        public void SetGalneraAngle(double angle)
        {
            Parameter.Angle = angle;
        }

        public void RotateGalneraIncremental(double angle)
        {
            // No wrapping is applied: an angle of 350 plus 20 gives 370.
            Parameter.Angle += angle;
        }

        public double GetGalneraAngle()
        {
            return Parameter.Angle;
        }

        /// <summary>
        /// Moves the galnera by the offset, keeping it inside the project area when its size is given.
        /// </summary>
        public void MoveGalnera(IfPoint offset, double projectHeight = double.PositiveInfinity, double projectWidth = double.PositiveInfinity)
        {
            GalneraParameterBase parameter = Parameter;
            // Each axis is clamped to [0, project size minus galnera size]. With Width 200,
            // projectWidth 800, Left 550 and offset X 100, min(650, 600) gives 600. With the
            // infinite defaults only the 0 floor applies: Left 100 and offset -150 give 0. A
            // galnera wider than the project gets a negative upper bound, so Max puts it at 0.
            double left = System.Math.Max(0, System.Math.Min(parameter.Left + offset.X, projectWidth - parameter.Width));
            double top = System.Math.Max(0, System.Math.Min(parameter.Top + offset.Y, projectHeight - parameter.Height));
            SetGalneraPosition(left, top);
        }

        public void ScaleGalneraCommonParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            GalneraParameterBase parameter = Parameter;
            // Position and size share the factor of their axis, so the galnera keeps its place
            // relative to the project: Left 50 and Width 100 at factor 1.5 become 75 and 150. The
            // angle is left unchanged.
            parameter.Left *= scalingFactorWidth;
            parameter.Width *= scalingFactorWidth;
            parameter.Top *= scalingFactorHeight;
            parameter.Height *= scalingFactorHeight;
        }

        #endregion

        #region Selection, cut and tab order

        public void SelectGalnera()
        {
            Parameter.IsSelected = true;
        }

        public void DeSelectGalnera()
        {
            Parameter.IsSelected = false;
        }

        public void ToggleSelection()
        {
            Parameter.IsSelected = !Parameter.IsSelected;
        }

        public bool IsVisonSelected()
        {
            return Parameter.IsSelected;
        }

        public void SetAsSelectionReference()
        {
            IsSelectionReference = true;
        }

        public void DeselectAsSelectionReference()
        {
            IsSelectionReference = false;
        }

        public void CutGalnera()
        {
            IsCut = true;
        }

        public void ResetCutGalnera()
        {
            IsCut = false;
        }

        public void SetShouldShowTabIndex(bool showTabIndex)
        {
            // Tab display, tab index and tab stop are parameter values, so they live with the
            // galnera's serialized state.
            Parameter.ShowTabIndex = showTabIndex;
        }

        public void SetGalneraTabIndex(int galneraTabIndex)
        {
            Parameter.GalneraTabIndex = galneraTabIndex;
        }

        public int GetGalneraTabIndex()
        {
            return Parameter.GalneraTabIndex;
        }

        public bool ShouldTabStop()
        {
            return Parameter.ShouldTabStop;
        }

        #endregion

        #region Compile and run

        /// <summary>
        /// Compiles the galnera; the screen's lookup finds the children through their container, so they are
        /// handed to it when asked.
        /// </summary>
        public bool Compile(object screen, bool generateErrorLog, bool populateGalneraLookupTable)
        {
            // The virtual Compile runs first and alone decides the result; filling the lookup does
            // not change it.
            bool result = Compile(generateErrorLog);
            if (populateGalneraLookupTable)
            {
                // A screen argument that is not a Screen arrives as null.
                AddChildGalneraToGalneraLookupTable(screen as Screen);
            }
            return result;
        }

        public void AddChildGalneraToGalneraLookupTable(Screen screen)
        {
            // Each child gets the same call and passes the screen down to its own children, so the
            // walk covers nested containers.
            foreach (IGalnera child in GetContentViscons())
            {
                child.AddChildGalneraToGalneraLookupTable(screen);
            }
        }

        public void RaiseVariableValueUpdateRequestEvent(string classType, int index, string value, bool shouldBackup = false)
        {
            // With no handler attached the request is dropped.
            VariableValueUpdateRequestEvent?.Invoke(classType, index, value, shouldBackup);
        }

        #endregion

        #region Child galneras

        public bool GetIsContainerGalnera()
        {
            return IsContainerGalnera;
        }

        public void SetIsContainerGalnera(bool isContainerGalnera)
        {
            IsContainerGalnera = isContainerGalnera;
        }

        public ObservableCollection<IGalneraControlBase> GetContentVisconsCollection()
        {
            return ContentViscons;
        }

        public void SetContentVisconsCollection(ObservableCollection<IGalneraControlBase> contentViscons)
        {
            ContentViscons = contentViscons;
        }

        public List<IGalnera> GetContentViscons()
        {
            // A new list on each call, empty when there is no collection, so callers loop without
            // a null check and changes to the list leave ContentViscons untouched.
            return ContentViscons == null ? new List<IGalnera>() : ContentViscons.Cast<IGalnera>().ToList();
        }

        public void AddChildGalnera(IGalnera childGalnera)
        {
            // The collection is created on the first child; IsContainerGalnera is not changed
            // here.
            if (ContentViscons == null)
            {
                ContentViscons = new ObservableCollection<IGalneraControlBase>();
            }
            // The explicit cast throws when the child does not implement IGalneraControlBase.
            ContentViscons.Add((IGalneraControlBase)childGalnera);
            GalneraControlIfFaceBase child = childGalnera as GalneraControlIfFaceBase;
            // Only children of this base get the back-link; others are stored without a
            // ParentGalnera.
            if (child != null)
            {
                child.ParentGalnera = this;
            }
        }

        public int GetChildGalneraIndex(IGalneraControlBase childGalnera)
        {
            // Returns -1 both when there is no collection and when the child is not in it.
            return ContentViscons == null ? -1 : ContentViscons.IndexOf(childGalnera);
        }

        public void DeleteResourcesForChildGalnera()
        {
            foreach (GalneraControlIfFaceBase child in GetContentViscons().OfType<GalneraControlIfFaceBase>())
            {
                child.DeleteResources();
            }
        }

        public void RestoreBackUpResourceParametersForChildGalnera()
        {
            foreach (GalneraControlIfFaceBase child in GetContentViscons().OfType<GalneraControlIfFaceBase>())
            {
                // The restored string replaces the child's stored parameter string, so its next
                // Initialize or clone uses the restored state.
                child.SetGalneraParameterString(child.RestoreBackUpResourceParameters());
            }
        }

        /// <summary>
        /// Copies this galnera's base state (identifiers, container state and children) into a clone whose
        /// parameter has been set, and shows the clone's parameter.
        /// </summary>
        public void CloneGalneraContents(GalneraControlIfFaceBase target)
        {
            // The helper fields are copied one by one, including the stored parameter string and
            // the project sizes, so the clone answers the same getters as the source.
            target.GalneraBaseHelper.ScreenElementId = GalneraBaseHelper.ScreenElementId;
            target.GalneraBaseHelper.ScreenId = GalneraBaseHelper.ScreenId;
            target.GalneraBaseHelper.ProjectId = GalneraBaseHelper.ProjectId;
            target.GalneraBaseHelper.GalneraCode = GalneraBaseHelper.GalneraCode;
            target.GalneraBaseHelper.GalneraIdentityCode = GalneraBaseHelper.GalneraIdentityCode;
            target.GalneraBaseHelper.LayerIndex = GalneraBaseHelper.LayerIndex;
            target.GalneraBaseHelper.GalneraParameterString = GalneraBaseHelper.GalneraParameterString;
            target.GalneraBaseHelper.ProjectHeightInPixels = GalneraBaseHelper.ProjectHeightInPixels;
            target.GalneraBaseHelper.ProjectWidthInPixels = GalneraBaseHelper.ProjectWidthInPixels;
            target.GalneraBaseHelper.ProjectHeightInResolution = GalneraBaseHelper.ProjectHeightInResolution;
            target.GalneraBaseHelper.ProjectWidthInResolution = GalneraBaseHelper.ProjectWidthInResolution;
            // The clone shares the source's parent but is not added to that parent's
            // ContentViscons here.
            target.ParentGalnera = ParentGalnera;
            target.IsContainerGalnera = IsContainerGalnera;
            target.MinHeight = MinHeight;
            target.MinWidth = MinWidth;
            // The caller must set target._GalneraParameter before this call; otherwise the clone's
            // DataContext is null and its geometry bindings have no source.
            target.DataContext = target._GalneraParameter;
            if (ContentViscons != null)
            {
                // The clone gets its own collection, and children that do not implement
                // IEditGalnera are left out. AddChildGalnera then sets each cloned child's
                // ParentGalnera to the target, whatever the clone carried before.
                target.ContentViscons = new ObservableCollection<IGalneraControlBase>();
                foreach (IEditGalnera child in ContentViscons.OfType<IEditGalnera>())
                {
                    target.AddChildGalnera(child.CloneGalnera());
                }
            }
        }

        #endregion
    }
}
