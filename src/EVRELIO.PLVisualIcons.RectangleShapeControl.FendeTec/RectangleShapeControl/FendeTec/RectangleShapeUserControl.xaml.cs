/*
 * Binds a rectangle shape's XAML view to its RectangleShapeParameter. The parameter is stored in
 * the base class's _GalneraParameter, becomes the view's DataContext, and is copied when the
 * control is cloned.
 */
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.PLVisualIcons.RectangleShapeControl.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.RectangleShapeControl.FendeTec
{
    /// <summary>
    /// Interaction logic for RectangleShapeUserControl.xaml
    /// </summary>
    public partial class RectangleShapeUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected RectangleShapeParameter _RectangleShapeParameter
        {
            // The as cast yields null, instead of throwing, when the base field holds a parameter
            // of another type.
            get { return _GalneraParameter as RectangleShapeParameter; }
            set { _GalneraParameter = value; }
        }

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

            InitializeComponent();

            // Set after InitializeComponent, so the bindings the XAML creates resolve against this
            // parameter.
            this.DataContext = _RectangleShapeParameter;
        }

        public override object Clone()
        {
            // The clone is built on the result of the parameter's own Clone, not on this control's
            // parameter object, before the base's CloneGalneraContents is given the new control.
            RectangleShapeUserControl clone = new RectangleShapeUserControl(this._RectangleShapeParameter.Clone() as RectangleShapeParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }
    }
}
