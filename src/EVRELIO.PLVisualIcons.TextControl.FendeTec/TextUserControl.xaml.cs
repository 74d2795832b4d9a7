/*
 * Binds a text galnera's XAML view to its TextParameter, stored in the base class's
 * _GalneraParameter and used as DataContext. Validity and errors both come from the parameter's
 * TextVariableMappingEntity, and Clone copies the parameter before the base handles the new
 * control.
 */
using System.Collections.Generic;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.PLVisualIcons.TextControl.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.TextControl.FendeTec
{
    /// <summary>
    /// Interaction logic for TextUserControl.xaml
    /// </summary>
    public partial class TextUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected TextParameter _TextParameter
        {
            // The as cast yields null, instead of throwing, when the base field holds a parameter
            // of another type.
            get { return _GalneraParameter as TextParameter; }
            set { _GalneraParameter = value; }
        }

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

            InitializeComponent();

            this.DataContext = _TextParameter;
        }

        public override bool IsValid()
        {
            // Only the text variable mapping decides validity; a null entity makes this throw.
            return _TextParameter.TextVariableMappingEntity.IsValid;
        }

        protected override IEnumerable<Dictionary<string, List<string>>> GetErrorCollections()
        {
            // Lazy iterator yielding exactly one collection, read when the caller starts
            // enumerating.
            yield return _TextParameter.TextVariableMappingEntity.TextVarMappingErroCollection;
        }

        public override object Clone()
        {
            // The clone is built on the parameter's Clone result, not on this control's parameter
            // object.
            TextUserControl clone = new TextUserControl(this._TextParameter.Clone() as TextParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }
    }
}
