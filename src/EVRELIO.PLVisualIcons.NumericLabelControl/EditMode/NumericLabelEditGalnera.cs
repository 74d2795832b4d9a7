/*
 * Edit-mode numeric label that turns its parameter into two JSON strings for the run galnera. The
 * style string holds geometry as fractions of the project size plus borders, fonts, background and
 * column ratios. The variable string holds the class type, index, caption and unit. Both read
 * _NumericLabelParameter and the project size from GalneraBaseHelper, so that size must be set
 * before compiling. Compiling the style also writes working column values back into the
 * parameter's layout.
 */
using System.Windows;
using System.Windows.Controls;
using EVRELIO.PLVisualIcons.NumericLabelControl.Common;
using EVRELIO.PLVisualIcons.NumericLabelControl.Common.ConfigurationEntities;
using EVRELIO.PLVisualIcons.InputBoxControl.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using Newtonsoft.Json;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;

namespace EVRELIO.PLVisualIcons.NumericLabelControl.FendeTec.EditMode
{
    /// <summary>
    /// UC for NumericLabelEditGalnera. Is used for Edit Mode in Visconpanel.
    /// </summary>
    public class NumericLabelEditGalnera : NumericLabelUserControl, IEditGalnera, IGalnera
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public NumericLabelEditGalnera()
        {
            // Replaces the inherited template with the designer template from the control's
            // resources; if the key is missing, the cast gives null and the template is cleared.
            Numeric_label.Template = Resources["DesignerItemTemplate"] as ControlTemplate;
        }


        /// <summary>
        /// Compiles the style (geometry as fractions of the project size) for the run galnera.
        /// </summary>
        public string GetCompiledStyleMapping()
        {
            var style = new NumericLabelSerializableStyle();
            // Pixels divided by project pixels; for example, a 40-pixel height in an 800-pixel
            // project gives 0.05. Top is divided by height and left by width. A zero project size
            // gives infinity or NaN in double arithmetic.
            style.NumericLabelParamHeight = _NumericLabelParameter.Height / GalneraBaseHelper.ProjectHeightInPixels;
            style.NumericLabelParamWidth = _NumericLabelParameter.Width / GalneraBaseHelper.ProjectWidthInPixels;
            style.NumericLabelParaamTop = _NumericLabelParameter.Top / GalneraBaseHelper.ProjectHeightInPixels;
            style.NumericLabelParamLeft = _NumericLabelParameter.Left / GalneraBaseHelper.ProjectWidthInPixels;
            style.NumericLabelParamAngle = _NumericLabelParameter.Angle;
            var layout = _NumericLabelParameter.LayoutMapping;
            // Caption and unit fonts are copied only when the layout's font option is checked.
            // Otherwise the JSON keeps their default values, and IsFontChecked below tells run
            // mode which case applies.
            if (layout.IsFontChecked)
            {
                style.NumericLabelSerializableUnit.UnitFontColor = layout.UnitFontColorToString;
                style.NumericLabelSerializableUnit.UnitFontType = layout.UnitFontTypeToString;
                style.NumericLabelSerializableUnit.UnitFontStyle = layout.UnitFontStyleToString;
                style.NumericLabelSerializableUnit.UnitFontSize = layout.UnitFontSize;
                style.NumericLabelSerializableUnit.UnitHorizontalAlignment = layout.UnitHorizontalAlignment;
                style.NumericLabelSerializableUnit.UnitVerticalAlignment = layout.UnitVerticalAlignment;
                style.NumericLabelSerializableCaption.CaptionFontColor = layout.CaptionFontColorToString;
                style.NumericLabelSerializableCaption.CaptionFontType = layout.CaptionFontTypeToString;
                style.NumericLabelSerializableCaption.CaptionFontStyle = layout.CaptionFontStyleToString;
                style.NumericLabelSerializableCaption.CaptionFontSize = layout.CaptionFontSize;
                style.NumericLabelSerializableCaption.CaptionHorizontalAlignment = layout.CaptionHorizontalAlignment;
                style.NumericLabelSerializableCaption.CaptionVerticalAlignment = layout.CaptionVerticalAlignment;
            }
            // Reloads the working Col values from the stored serializable widths before the ratio
            // call. This modifies the parameter's layout, not just the output.
            layout.CaptionColVal = layout.CaptionColWidthSerializable;
            layout.InputColVal = layout.InputColWidthSerializable;
            layout.UnitColVal = layout.UnitColWidthSerializable;
            // Must run before the three reads below, which take whatever Col values this call
            // leaves in the layout.
            layout.GetCellRatioSummedToOne();
            style.NumericLabelSerializableCellRatio.CaptionColWidth = layout.CaptionColVal;
            style.NumericLabelSerializableCellRatio.InputColWidth = layout.InputColVal;
            style.NumericLabelSerializableCellRatio.UnitColWidth = layout.UnitColVal;
            // Borders are copied as their string forms whether or not the font option is checked.
            var border = _NumericLabelParameter.InputboxStyleMapping;
            style.NumericLabelSerializableInnerBorder.InnerLineColor = border.InnerLineColorToString;
            style.NumericLabelSerializableInnerBorder.InnerLineWidth = border.InnerLineWidthToString;
            style.NumericLabelSerializableInnerBorder.InnerLineType = border.InnerLineTypeToString;
            style.NumericLabelSerializableOuterBorder.OuterLineColor = border.OuterLineColorToString;
            style.NumericLabelSerializableOuterBorder.OuterLineWidth = border.OuterLineWidthToString;
            style.NumericLabelSerializableOuterBorder.OuterLineType = border.OuterLineTypeToString;
            // The style receives clones, so the parameter's own background and font entities are
            // not placed in the output object.
            style.BackgroundEntities = _NumericLabelParameter.BackgroundEntities.Clone() as BackgroundMappingEntity;
            style.FontMappingEntity = _NumericLabelParameter.FontMappingEntity.Clone() as FontMappingEntity;
            style.IsFontChecked = layout.IsFontChecked;
            // Serialized with default Json.NET settings; parts the style never changed keep their
            // initializer defaults.
            return JsonConvert.SerializeObject(style);
        }

        /// <summary>
        /// Compiles the shown variable and its caption/unit for the run galnera.
        /// </summary>
        public string GetCompiledVariableMapping()
        {
            var variable = new NumericLabelSerializableVariable();
            // Only the class type and index identify the variable; caption and unit come from the
            // option mapping. A null VariableMappingEntity or OptionMapping throws here.
            variable.NumericLabelSerializableVariableMapping.VarClassType = _NumericLabelParameter.VariableMappingEntity.VariableClassType;
            variable.NumericLabelSerializableVariableMapping.VarIndex = _NumericLabelParameter.VariableMappingEntity.Index;
            variable.NumericLabelSerializableOption.OptionCaption = _NumericLabelParameter.OptionMapping.Caption;
            variable.NumericLabelSerializableOption.OptionUnit = _NumericLabelParameter.OptionMapping.Unit;
            return JsonConvert.SerializeObject(variable);
        }

        #endregion Constructor

        #region IEditGalnera

        /// <summary>
        /// Clone the Galnera
        /// </summary>
        /// <returns>The cloned galnera</returns>
        public IEditGalnera CloneGalnera()
        {
            // The new galnera gets the designer template from its own constructor; only the
            // parameter and base contents are copied in.
            var cloned = new NumericLabelEditGalnera();
            // The cloned parameter goes into both the typed field and the base slot, so the copy
            // refers only to the new parameter and never to this galnera's one.
            cloned._NumericLabelParameter = _NumericLabelParameter.Clone() as NumericLabelParameter;
            cloned._GalneraParameter = cloned._NumericLabelParameter;

            //Clone attributes of GalneraControlIfFaceBase
            base.CloneGalneraContents((GalneraControlIfFaceBase)cloned);

            // The clone already carries the base contents copied from this galnera.
            return cloned;
        }

        /// <summary>
        /// Determines if galnera is in cut mode
        /// </summary>
        /// <returns>Returns true if galnera is in cut mode, otherwise false</returns>
        public bool IsCut()
        {
            // Exposes the base IsCut member in the method form the interface requires.
            return base.IsCut;
        }

        // The other IEditGalnera members are GalneraControlIfFaceBase's public ones.

        #endregion IEditGalnera
    }
}
