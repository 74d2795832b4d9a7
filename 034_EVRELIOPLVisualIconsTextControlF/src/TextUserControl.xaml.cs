using System.Collections.Generic;
using System.Windows.Controls;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.PLVisualIcons.TextControl.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.TextControl.FendeTec
{
    /// <summary>
    /// Interaction logic for TextUserControl.xaml
    /// </summary>
    public partial class TextUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected TextParameter _TextParameter = null;

        public string StyleMappingString = "StyleMapping";
        public string VariableMappingString = "VariableMapping";
        public string TriggerMappingString = "TriggerMapping";
        public double ScreenHeightInUserControl = 40;
        public double ScreenWidthInUserControl = 100;

        public TextUserControl()
            : this(new TextParameter())
        {
        }

        public TextUserControl(TextParameter parameter)
        {
            _TextParameter = parameter;
            _GalneraParameter = _TextParameter;

            InitializeComponent();

            this.DataContext = _TextParameter;
        }

        public override void CloneResources()
        {
            _TextParameter.CloneResources();
        }

        public override bool Compile(bool generateErrorLog)
        {
            _TextParameter = this.DataContext as TextParameter;
            bool bCompileSuccess = this.IsValid();
            _TextParameter.GalneraEditState = bCompileSuccess ? GalneraEditStates.Compiled : GalneraEditStates.CompilationError;
            return bCompileSuccess;
        }

        public override bool IsValid()
        {
            return _TextParameter.TextVariableMappingEntity.IsValid;
        }

        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            IGalneraParameter galnera = this.DataContext as TextParameter;

            _TextParameter = galnera.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as TextParameter;
            _TextParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId,
                                                            this.GalneraBaseHelper.ScreenId,
                                                            this.GalneraBaseHelper.ScreenElementId,
                                                            shouldCloneResources);
            _TextParameter.SubscribeEvents();
            _GalneraParameter = _TextParameter;
            this.DataContext = _TextParameter;
        }

        public override string GetSerializedGalneraParameters()
        {
            return (this.DataContext as TextParameter).Serialize();
        }

        public override string GetGalneraThemeParameters()
        {
            TextParameter themeparameter = (this.DataContext as TextParameter).Clone() as TextParameter;
            themeparameter.GalneraEditState = GalneraEditStates.New;
            return themeparameter.Serialize();
        }

        public override string RestoreBackUpResourceParameters()
        {
            RestoreBackUpResourceParametersForChildGalnera();
            return (this.DataContext as TextParameter).Serialize();
        }

        public override IGalneraParameter GetGalneraParameters()
        {
            return (this.DataContext as TextParameter);
        }

        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            _TextParameter = this.DataContext as TextParameter;

            ConfigGalneraUserControl configGalneraUserControl = new ConfigGalneraUserControl(_TextParameter, this.GalneraBaseHelper);
            grid.Children.Add(configGalneraUserControl);

            (((grid.Parent as ScrollViewer).Parent as Divelements.SandDock.DockableWindow)).Title = LocalizationManager.GetString("StyleTabNameString");
            return false;
        }

        public override void DeleteResources()
        {
            DeleteResourcesForChildGalnera();
        }

        public override void PerformPostInitActivities()
        {
        }

        public override object Clone()
        {
            TextUserControl clone = new TextUserControl(this._TextParameter.Clone() as TextParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }

        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }
}
