/*
 * Binds a screen jumper's XAML view to its ScreenJumperParameter and reports validity and errors
 * from that parameter's definition mapping. The parameter lives in the base class's
 * _GalneraParameter, serves as DataContext, and is copied on Clone. IsValid and
 * GetErrorCollections both read ScreenJumperDefinitionMapping, so they need it to be set.
 */
using System.Collections.Generic;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.PLVisualIcons.ScreenJumper.Common.ConfigurationEntities;

namespace EVRELIO.PLVisualIcons.ScreenJumper.FendeTec
{
    /// <summary>
    /// Interaction logic for ScreenJumperUserControl.xaml
    /// </summary>
    public partial class ScreenJumperUserControl : GalneraControlIfFaceBase
    {
        // The parameters required for Galnera functionality
        protected ScreenJumperParameter _ScreenJumperGalneraParameter
        {
            // The as cast yields null, instead of throwing, when the base field holds a parameter
            // of another type.
            get { return _GalneraParameter as ScreenJumperParameter; }
            set { _GalneraParameter = value; }
        }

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

            InitializeComponent();

            this.DataContext = _ScreenJumperGalneraParameter;
        }

        public override bool IsValid()
        {
            // Validity comes only from the definition mapping; a null parameter or mapping makes
            // this throw a NullReferenceException.
            return _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.IsValid;
        }

        protected override IEnumerable<Dictionary<string, List<string>>> GetErrorCollections()
        {
            // An iterator: the error collection is read only when a caller enumerates, not when
            // the method is called, and exactly one collection is yielded.
            yield return _ScreenJumperGalneraParameter.ScreenJumperDefinitionMapping.ScrJumperVariableMappingEntity.VarMappingErroCollection;
        }

        public override object Clone()
        {
            // The clone is built on the parameter's Clone result, not on this control's parameter
            // object.
            ScreenJumperUserControl clone = new ScreenJumperUserControl(this._ScreenJumperGalneraParameter.Clone() as ScreenJumperParameter);
            this.CloneGalneraContents(clone);
            return clone;
        }
    }
}
