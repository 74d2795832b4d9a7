using System.Windows.Controls;
using EVRELIO.PLVisualIcons.LineControl.Common.ConfigurationEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;

namespace EVRELIO.PLVisualIcons.LineControl.FendeTec
{
    /// <summary>
    /// Interaction logic for LineUserControl.xaml: a static line, no variable and no configuration window.
    /// </summary>
    public partial class LineUserControl : GalneraControlIfFaceBase
    {
        protected LineParameter _LineParameter;
        public string StyleMappingString;
        public string VariableMappingString;
        public string TriggerMappingString;
        public double ScreenHeightInUserControl;
        public double ScreenWidthInUserControl;

        public LineUserControl()
            : this(new LineParameter())
        {
        }

        public LineUserControl(LineParameter lineParameter)
            : base()
        {
            _LineParameter = lineParameter;
            _GalneraParameter = _LineParameter;
            this.GalneraBaseHelper.GalneraName = "Line";
            this.InitializeComponent();
            this.DataContext = _LineParameter;
        }

        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            return false;
        }

        public override bool Compile(bool generateErrorLog)
        {
            return IsValid();
        }

        public override bool IsValid()
        {
            return true;
        }

        public override void DeleteResources()
        {
            this.DeleteResourcesForChildGalnera();
        }

        public override void DeserializeAndUpdateParameters(bool shouldCloneResources)
        {
            IGalneraParameter galneraParameter = _LineParameter;
            _LineParameter = galneraParameter.DeSerialize(this.GalneraBaseHelper.GalneraParameterString) as LineParameter;
            _LineParameter.UpdateUniqueIdentifiers(this.GalneraBaseHelper.ProjectId, this.GalneraBaseHelper.ScreenId, this.GalneraBaseHelper.ScreenElementId, shouldCloneResources);
            _LineParameter.SubscribeEvents();
            _GalneraParameter = _LineParameter;
            this.DataContext = _LineParameter;
        }

        public override string GetSerializedGalneraParameters()
        {
            return _LineParameter.Serialize();
        }

        public override IGalneraParameter GetGalneraParameters()
        {
            return _LineParameter;
        }

        public override string GetGalneraThemeParameters()
        {
            return _LineParameter.Serialize();
        }

        public override void PerformPostInitActivities()
        {
        }

        public override string RestoreBackUpResourceParameters()
        {
            this.RestoreBackUpResourceParametersForChildGalnera();
            return _LineParameter.Serialize();
        }

        public override void CloneResources()
        {
            _LineParameter.CloneResources();
        }

        public override object Clone()
        {
            LineUserControl clone = new LineUserControl(_LineParameter.Clone() as LineParameter);
            CloneGalneraContents(clone);
            return clone;
        }

        public override void ScaleGalneraParam(double scalingFactorWidth, double scalingFactorHeight)
        {
            this.ScaleGalneraCommonParam(scalingFactorWidth, scalingFactorHeight);
        }
    }
}
