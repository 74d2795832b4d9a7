using System.Collections.Generic;
using System.Windows.Controls;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.PLVisualIcons.ScreenJumper.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.ScreenJumper.FendeTec
{
    /// <summary>
    /// Interaction logic for ScreenJumperUserControl.xaml
    /// </summary>
    public partial class ScreenJumperUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected ScreenJumperParameter _ScreenJumperGalneraParameter = null;

        public string StyleMappingString = "StyleMapping";
        public string VariableMappingString = "VariableMapping";
        public string TriggerMappingString = "TriggerMapping";
        public double ScreenHeightInUserControl = 40;
        public double ScreenWidthInUserControl = 100;

        public ScreenJumperUserControl()
            : this(new ScreenJumperParameter())
        {
        }

        public ScreenJumperUserControl(ScreenJumperParameter parameter)
        {
            _ScreenJumperGalneraParameter = parameter;
            _GalneraParameter = _ScreenJumperGalneraParameter;

            InitializeComponent();

            this.DataContext = _ScreenJumperGalneraParameter;
        }

        public override void CloneResources()
        {
            _ScreenJumperGalneraParameter.CloneResources();
        }

        public override bool Compile(bool generateErrorLog)
        {
            _ScreenJumperGalneraParameter = this.DataContext as ScreenJumperParameter;
            bool bCompileSuccess = this.IsValid();
            _ScreenJumperGalneraParameter.GalneraEditState = bCompileSuccess ? GalneraEditStates.Compiled : GalneraEditStates.CompilationError;
            return bCompileSuccess;
        }

        public override bool IsValid()
        {
            return _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.IsValid;
        }

        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            IGalneraParameter galnera = this.DataContext as ScreenJumperParameter;

            _ScreenJumperGalneraParameter = galnera.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as ScreenJumperParameter;
            _ScreenJumperGalneraParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId,
                                                            this.GalneraBaseHelper.ScreenId,
                                                            this.GalneraBaseHelper.ScreenElementId,
                                                            shouldCloneResources);
            _ScreenJumperGalneraParameter.SubscribeEvents();
            _GalneraParameter = _ScreenJumperGalneraParameter;
            this.DataContext = _ScreenJumperGalneraParameter;
        }

        public override string GetSerializedGalneraParameters()
        {
            return (this.DataContext as ScreenJumperParameter).Serialize();
        }

        public override string GetGalneraThemeParameters()
        {
            ScreenJumperParameter themeparameter = (this.DataContext as ScreenJumperParameter).Clone() as ScreenJumperParameter;
            themeparameter.GalneraEditState = GalneraEditStates.New;
            return themeparameter.Serialize();
        }

        public override string RestoreBackUpResourceParameters()
        {
            RestoreBackUpResourceParametersForChildGalnera();
            return (this.DataContext as ScreenJumperParameter).Serialize();
        }

        public override IGalneraParameter GetGalneraParameters()
        {
            return (this.DataContext as ScreenJumperParameter);
        }

        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            _ScreenJumperGalneraParameter = this.DataContext as ScreenJumperParameter;

            ConfigGalneraUserControl configGalneraUserControl = new ConfigGalneraUserControl(_ScreenJumperGalneraParameter, this.GalneraBaseHelper);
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
            ScreenJumperUserControl clone = new ScreenJumperUserControl(this._ScreenJumperGalneraParameter.Clone() as ScreenJumperParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }

        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }
}
