/*
 * On/off indicator galnera control whose DataContext is an IndicatorControlParameter, shared with
 * the base class as its galnera parameter. Compilation is gated on the variable mapping: an
 * invalid mapping marks the galnera as erroneous and optionally logs errors, while a valid one
 * compiles both state backgrounds, the font and the variable mapping. Configuration edits a clone
 * in a modal window, and theme export strips the variable binding. Resource restore puts back both
 * state images before serializing.
 */
using System.Windows.Controls;
using EVRELIO.PLVisualIcons.IndicatorControl.Common;
using EVRELIO.FENDETEC.Framework.PL.Controller.Managers.IfFaceCompilationLog;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Enums;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;

namespace EVRELIO.PLVisualIcons.IndicatorControl.FendeTec
{
    /// <summary>
    /// Interaction logic for IndicatorUserControl.xaml: the on/off lamp shared by the edit and run galneras.
    /// </summary>
    public partial class IndicatorUserControl : GalneraControlIfFaceBase
    {
        protected IndicatorControlParameter _IndicatorControlParameter
        {
            get { return _GalneraParameter as IndicatorControlParameter; }
            set { _GalneraParameter = value; }
        }
        public string StyleMappingString;
        public string VariableMappingString;
        public string TriggerMappingString;
        public double ScreenHeightInUserControl;
        public double ScreenWidthInUserControl;

        public IndicatorUserControl()
            : this(new IndicatorControlParameter())
        {
        }

        public IndicatorUserControl(IndicatorControlParameter indicatorControlParameter)
            : base()
        {
            _IndicatorControlParameter = indicatorControlParameter;
            this.GalneraBaseHelper.GalneraName = "Indicator";
            this.InitializeComponent();
            this.DataContext = _IndicatorControlParameter;
        }

        /// <summary>
        /// Opens the modal configuration window on a copy of the parameter; the copy is kept on OK.
        /// </summary>
        /// <returns>True if the configuration was cancelled</returns>
        public override bool ShowGalneraConfigurationWindow(Grid grid)
        {
            IndicatorControlParameter copy = _IndicatorControlParameter.Clone() as IndicatorControlParameter;
            IndicatorConfigWindow window = new IndicatorConfigWindow(copy);
            // Any dialog result other than true counts as a cancel. The return value is true on
            // cancel, the opposite of a success flag.
            bool isUndo = window.ShowDialog() != true;
            // Preview mode is switched off on the copy whatever the result, so an adopted
            // parameter never stays in preview.
            copy.IsPreviewMode = false;
            if (!isUndo)
            {
                _IndicatorControlParameter = copy;
                this.DataContext = _IndicatorControlParameter;
            }
            return isUndo;
        }

        public override bool Compile(bool generateErrorLog)
        {
            // Validity depends only on the variable mapping. On failure the state becomes ERROR,
            // the mapping's errors go to the compilation log only when generateErrorLog is set,
            // and nothing is compiled.
            bool isValid = IsValid();
            if (!isValid)
            {
                _IndicatorControlParameter.GalneraEditState = GalneraEditStates.ERROR;
                if (generateErrorLog)
                {
                    foreach (IfFaceCompilationLogEntry error in this.GalneraBaseHelper.GetCompilationErrors(_IndicatorControlParameter.VariableMappingEntity.VarMappingErroCollection))
                    {
                        IfFaceCompilationLog.Instance.AddErrors(error);
                    }
                }
                return isValid;
            }
            // Reached only for a valid mapping: the two backgrounds, the font and the variable
            // mapping compile before the state is set to VALID.
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.Compile();
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.Compile();
            _IndicatorControlParameter.FontMappingEntity.Compile();
            _IndicatorControlParameter.VariableMappingEntity.Compile();
            _IndicatorControlParameter.GalneraEditState = GalneraEditStates.VALID;
            return isValid;
        }

        public override bool IsValid()
        {
            return _IndicatorControlParameter.VariableMappingEntity.IsValid;
        }

        public override void DeleteResources()
        {
            this.DeleteResourcesForChildGalnera();
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.DeleteResources();
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.DeleteResources();
        }

        public override string GetGalneraThemeParameters()
        {
            // Works on a clone, so the live parameter keeps its state and binding. The edit state
            // is cleared and the variable mapping is replaced by a fresh parameter's default, so
            // the theme string carries style without any variable binding.
            IndicatorControlParameter themeParameter = _IndicatorControlParameter.Clone() as IndicatorControlParameter;
            themeParameter.GalneraEditState = GalneraEditStates.NONE;
            themeParameter.VariableMappingEntity = new IndicatorControlParameter().VariableMappingEntity;
            return themeParameter.Serialize();
        }

        public override string RestoreBackUpResourceParameters()
        {
            // Child galneras are restored first, then each state's backup image is copied back to
            // the resource folder, and the parameter is returned serialized.
            this.RestoreBackUpResourceParametersForChildGalnera();
            _IndicatorControlParameter.IndicatorBackgroundMapping.OffStateIndicatorBackgroundCommonEntity.CopyBackUpImageToResourceFolder();
            _IndicatorControlParameter.IndicatorBackgroundMapping.OnStateIndicatorBackgroundCommonEntity.CopyBackUpImageToResourceFolder();
            return _IndicatorControlParameter.Serialize();
        }

        public override object Clone()
        {
            // The clone gets its own parameter copy; base code then copies the remaining galnera
            // contents.
            IndicatorUserControl clone = new IndicatorUserControl(_IndicatorControlParameter.Clone() as IndicatorControlParameter);
            CloneGalneraContents(clone);
            return clone;
        }
    }
}
