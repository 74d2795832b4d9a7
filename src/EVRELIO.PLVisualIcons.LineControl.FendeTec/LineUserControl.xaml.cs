/*
 * A static line galnera whose only state is a LineParameter, held in the base parameter slot and
 * bound as DataContext. Compiling only reports IsValid, and the theme parameters are the
 * serialized parameter. Cloning copies the parameter first and then the base contents.
 */
using System.Windows.Controls;
using EVRELIO.PLVisualIcons.LineControl.Common.ConfigurationEntities;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;

namespace EVRELIO.PLVisualIcons.LineControl.FendeTec
{
    /// <summary>
    /// Interaction logic for LineUserControl.xaml: a static line, no variable and no configuration window.
    /// </summary>
    public partial class LineUserControl : GalneraControlIfFaceBase
    {
        /// <summary>
        /// Typed view of the base _GalneraParameter slot; reading gives null if the slot holds some
        /// other parameter type.
        /// </summary>
        protected LineParameter _LineParameter
        {
            get { return _GalneraParameter as LineParameter; }
            set { _GalneraParameter = value; }
        }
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
            // Stored before DataContext is set so the bindings resolve against this parameter.
            _LineParameter = lineParameter;
            this.GalneraBaseHelper.GalneraName = "Line";
            this.InitializeComponent();
            this.DataContext = _LineParameter;
        }

        /// <summary>
        /// Returning false means a line never opens a configuration window.
        /// </summary>
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            return false;
        }

        public override bool Compile(bool generateErrorLog)
        {
            return IsValid();
        }

        public override string GetGalneraThemeParameters()
        {
            return _LineParameter.Serialize();
        }

        public override object Clone()
        {
            // The copy gets its own cloned parameter rather than sharing this one;
            // CloneGalneraContents then copies the base state onto it.
            LineUserControl clone = new LineUserControl(_LineParameter.Clone() as LineParameter);
            CloneGalneraContents(clone);
            return clone;
        }
    }
}
