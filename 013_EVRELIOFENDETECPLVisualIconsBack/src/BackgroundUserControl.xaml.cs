using System.Windows.Controls;

using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.GalneraConfiguration;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.PLVisualIcons.BackgroundControl.Common.ConfigurationEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BackgroundControl
{
    /// <summary>
    /// Interaction logic for BackgroundUserControl.xaml
    /// </summary>
    public partial class BackgroundUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected BackgroundParameter _BackgroundParameter = null;

        public string StyleMappingString;
        public double ScreenHeightInUserControl;
        public double ScreenWidthInUserControl;

        public BackgroundUserControl()
            : this(new BackgroundParameter())
        {
        }

        public BackgroundUserControl(BackgroundParameter parameter)
        {
            _BackgroundParameter = parameter;
            _GalneraParameter = _BackgroundParameter;

            InitializeComponent();

            this.DataContext = _BackgroundParameter;
        }

        public override void CloneResources()
        {
            _BackgroundParameter.CloneResources();
        }

        public override bool Compile(bool generateErrorLog)
        {
            _BackgroundParameter = this.DataContext as BackgroundParameter;
            bool bCompileSuccess = this.IsValid();
            if (bCompileSuccess)
            {
                _BackgroundParameter.BackgroundCommonEntities.Compile();
            }
            _BackgroundParameter.GalneraEditState = bCompileSuccess ? GalneraEditStates.Compiled : GalneraEditStates.CompilationError;
            return bCompileSuccess;
        }

        public override bool IsValid()
        {
            return _BackgroundParameter.BackgroundCommonEntities.IsValid;
        }

        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            IGalneraParameter galnera = this.DataContext as BackgroundParameter;

            _BackgroundParameter = galnera.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as BackgroundParameter;
            _BackgroundParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId,
                                                    this.GalneraBaseHelper.ScreenId,
                                                    this.GalneraBaseHelper.ScreenElementId,
                                                    shouldCloneResources);
            _BackgroundParameter.SubscribeEvents();
            _GalneraParameter = _BackgroundParameter;
            this.DataContext = _BackgroundParameter;
        }

        public override string GetSerializedGalneraParameters()
        {
            return (this.DataContext as BackgroundParameter).Serialize();
        }

        public override string GetGalneraThemeParameters()
        {
            BackgroundParameter themeparameter = (this.DataContext as BackgroundParameter).Clone() as BackgroundParameter;
            themeparameter.GalneraEditState = GalneraEditStates.New;
            return themeparameter.Serialize();
        }

        public override string RestoreBackUpResourceParameters()
        {
            RestoreBackUpResourceParametersForChildGalnera();
            return (this.DataContext as BackgroundParameter).Serialize();
        }

        public override IGalneraParameter GetGalneraParameters()
        {
            return (this.DataContext as BackgroundParameter);
        }

        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            _BackgroundParameter = this.DataContext as BackgroundParameter;

            ConfigGalneraUserControl configGalneraUserControl = new ConfigGalneraUserControl(_BackgroundParameter, this.GalneraBaseHelper);
            grid.Children.Add(configGalneraUserControl);
            return false;
        }

        public override void DeleteResources()
        {
            DeleteResourcesForChildGalnera();
            _BackgroundParameter.BackgroundCommonEntities.DeleteResources();
        }

        public override void PerformPostInitActivities()
        {
        }

        public override object Clone()
        {
            BackgroundUserControl clone = new BackgroundUserControl(this._BackgroundParameter.Clone() as BackgroundParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }

        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }
}
