using System.Collections.Generic;
using System.Windows.Controls;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.RectangleShapeControl.FendeTec
{
    /// <summary>
    /// Interaction logic for RectangleShapeUserControl.xaml
    /// </summary>
    public partial class RectangleShapeUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected RectangleShapeParameter _RectangleShapeParameter = null;

        public string StyleMappingString = "StyleMapping";
        public string VariableMappingString = "VariableMapping";
        public string TriggerMappingString = "TriggerMapping";
        public double ScreenHeightInUserControl = 200;
        public double ScreenWidthInUserControl = 300;

        public RectangleShapeUserControl()
            : this(new RectangleShapeParameter())
        {
        }

        public RectangleShapeUserControl(RectangleShapeParameter parameter)
        {
            _RectangleShapeParameter = parameter;
            _GalneraParameter = _RectangleShapeParameter;

            InitializeComponent();

            this.DataContext = _RectangleShapeParameter;
        }

        public override void CloneResources()
        {
            _RectangleShapeParameter.CloneResources();
        }

        public override bool Compile(bool generateErrorLog)
        {
            _RectangleShapeParameter = this.DataContext as RectangleShapeParameter;
            bool bCompileSuccess = this.IsValid();
            _RectangleShapeParameter.GalneraEditState = bCompileSuccess ? GalneraEditStates.Compiled : GalneraEditStates.CompilationError;
            return bCompileSuccess;
        }

        public override bool IsValid()
        {
            return true;
        }

        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            IGalneraParameter galnera = this.DataContext as RectangleShapeParameter;

            _RectangleShapeParameter = galnera.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as RectangleShapeParameter;
            _RectangleShapeParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId,
                                                            this.GalneraBaseHelper.ScreenId,
                                                            this.GalneraBaseHelper.ScreenElementId,
                                                            shouldCloneResources);
            _RectangleShapeParameter.SubscribeEvents();
            _GalneraParameter = _RectangleShapeParameter;
            this.DataContext = _RectangleShapeParameter;
        }

        public override string GetSerializedGalneraParameters()
        {
            return (this.DataContext as RectangleShapeParameter).Serialize();
        }

        public override string GetGalneraThemeParameters()
        {
            RectangleShapeParameter themeparameter = (this.DataContext as RectangleShapeParameter).Clone() as RectangleShapeParameter;
            themeparameter.GalneraEditState = GalneraEditStates.New;
            return themeparameter.Serialize();
        }

        public override string RestoreBackUpResourceParameters()
        {
            RestoreBackUpResourceParametersForChildGalnera();
            return (this.DataContext as RectangleShapeParameter).Serialize();
        }

        public override IGalneraParameter GetGalneraParameters()
        {
            return (this.DataContext as RectangleShapeParameter);
        }

        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            _RectangleShapeParameter = this.DataContext as RectangleShapeParameter;

            ConfigGalneraUserControl configGalneraUserControl = new ConfigGalneraUserControl(_RectangleShapeParameter, this.GalneraBaseHelper);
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
            RectangleShapeUserControl clone = new RectangleShapeUserControl(this._RectangleShapeParameter.Clone() as RectangleShapeParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }

        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }
}
