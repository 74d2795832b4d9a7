/*
 * Holds an input box's layout: caption and unit fonts and alignments, and the width ratios of the
 * caption, input and unit columns. UpdateLayout first scales the three ratios so they add up to
 * one, then turns them into pixel widths for a given total width. The *Serializable properties
 * read and write the Value of the three grid lengths directly, while the ratios sit in separate
 * fields. Clone copies the font and grid-length objects, so a clone does not share them with its
 * source.
 */
using System;
using System.ComponentModel;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.Layout
{
    /// <summary>
    /// Layout of an input box: caption, input and unit columns (width ratios) and the caption and unit fonts.
    /// </summary>
    public class LayoutMapping : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// IsFontChecked is the only property that raises PropertyChanged. The other
        /// auto-properties change silently.
        /// </summary>
        private bool _isFontChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsFontChecked { get => _isFontChecked; set { _isFontChecked = value; OnPropertyChanged(nameof(IsFontChecked)); } }

        public string CaptionFontColor { get; set; } = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;

        /// <summary>
        /// A new IfFontFamily is created for each instance, so two layouts never share a default
        /// font object.
        /// </summary>
        public IfFontFamily CaptionFontType { get; set; } = new IfFontFamily { FamilyName = "Arial" };

        public GalneraFontStyleEnum CaptionFontStyle { get; set; } = GalneraFontStyleEnum.Regular;

        /// <summary>
        /// Nullable, so a size can be left unset.
        /// </summary>
        public double? CaptionFontSize { get; set; } = 12;

        public IfHorizontalAlignment CaptionHorizontalAlignment { get; set; } = IfHorizontalAlignment.Left;

        public IfVerticalAlignment CaptionVerticalAlignment { get; set; } = IfVerticalAlignment.Center;

        public string UnitFontColor { get; set; } = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;

        public IfFontFamily UnitFontType { get; set; } = new IfFontFamily { FamilyName = "Arial" };

        public GalneraFontStyleEnum UnitFontStyle { get; set; } = GalneraFontStyleEnum.Regular;

        public double? UnitFontSize { get; set; } = 12;

        public IfHorizontalAlignment UnitHorizontalAlignment { get; set; } = IfHorizontalAlignment.Left;

        public IfVerticalAlignment UnitVerticalAlignment { get; set; } = IfVerticalAlignment.Center;

        // Text forms written into the compiled style
        public string CaptionFontColorToString => CaptionFontColor;

        /// <summary>
        /// The null-conditional gives null when no font is set, rather than throwing.
        /// </summary>
        public string CaptionFontTypeToString => CaptionFontType?.FamilyName;

        public string CaptionFontStyleToString => CaptionFontStyle.ToString();

        public string UnitFontColorToString => UnitFontColor;

        public string UnitFontTypeToString => UnitFontType?.FamilyName;

        public string UnitFontStyleToString => UnitFontStyle.ToString();

        // Column width ratios
        public double CaptionColVal { get; set; } = 1;

        public double InputColVal { get; set; } = 1;

        public double UnitColVal { get; set; } = 1;

        // Column widths on the galnera
        public IfGridLength CaptionColWidth { get; set; } = new IfGridLength { GridUnitType = IfGridUnitType.Star, Value = 1 };

        public IfGridLength InputColWidth { get; set; } = new IfGridLength { GridUnitType = IfGridUnitType.Star, Value = 1 };

        public IfGridLength UnitColWidth { get; set; } = new IfGridLength { GridUnitType = IfGridUnitType.Star, Value = 1 };

        // Column widths as the configuration edits them
        public double CaptionColWidthSerializable { get => CaptionColWidth.Value; set => CaptionColWidth.Value = value; }

        public double InputColWidthSerializable { get => InputColWidth.Value; set => InputColWidth.Value = value; }

        public double UnitColWidthSerializable { get => UnitColWidth.Value; set => UnitColWidth.Value = value; }

        /// <summary>
        /// Scales the three column ratios so that they add up to one.
        /// </summary>
        public void GetCellRatioSummedToOne()
        {
            // Example: ratios 1, 2 and 1 sum to 4 and become 0.25, 0.5 and 0.25. When the sum is
            // zero or negative, the ratios stay as they are, which avoids dividing by zero. A
            // single negative ratio still passes through when the sum is positive.
            double sum = CaptionColVal + InputColVal + UnitColVal;
            if (sum <= 0)
            {
                return;
            }

            CaptionColVal /= sum;
            InputColVal /= sum;
            UnitColVal /= sum;
        }

        /// <summary>
        /// Sets the column widths in pixels of a galnera of the given size from the ratios.
        /// </summary>
        public void UpdateLayout(double height, double width)
        {
            // Normalising first means that ratios already summing to one are left unchanged, so
            // repeated calls give the same widths.
            GetCellRatioSummedToOne();
            // Example: width 200 with ratios 1, 1 and 2 gives 50, 50 and 100 pixels. Only width
            // enters the calculation.
            CaptionColWidth.Pixels = CaptionColVal * width;
            InputColWidth.Pixels = InputColVal * width;
            UnitColWidth.Pixels = UnitColVal * width;
        }

        public bool Compile() => true;

        public void SubscribeEvents()
        {
        }

        public object Clone()
        {
            // Font families and grid lengths go through their copy constructors, so the clone gets
            // its own instances; a null font stays null. Setting IsFontChecked raises
            // PropertyChanged on the clone, which has no subscribers yet.
            return new LayoutMapping
            {
                IsFontChecked = IsFontChecked,
                CaptionFontColor = CaptionFontColor, CaptionFontType = CaptionFontType == null ? null : new IfFontFamily(CaptionFontType), CaptionFontStyle = CaptionFontStyle,
                CaptionFontSize = CaptionFontSize, CaptionHorizontalAlignment = CaptionHorizontalAlignment, CaptionVerticalAlignment = CaptionVerticalAlignment,
                UnitFontColor = UnitFontColor, UnitFontType = UnitFontType == null ? null : new IfFontFamily(UnitFontType), UnitFontStyle = UnitFontStyle,
                UnitFontSize = UnitFontSize, UnitHorizontalAlignment = UnitHorizontalAlignment, UnitVerticalAlignment = UnitVerticalAlignment,
                CaptionColVal = CaptionColVal, InputColVal = InputColVal, UnitColVal = UnitColVal,
                CaptionColWidth = new IfGridLength(CaptionColWidth), InputColWidth = new IfGridLength(InputColWidth), UnitColWidth = new IfGridLength(UnitColWidth)
            };
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
