/*
 * Holds the inner-line and outer-line border settings of an input box (colour, width size and line
 * type) and raises PropertyChanged on every set. The *ToString properties give the text form of
 * each setting: colours are passed through unchanged, and enums give the member name. Compile,
 * SubscribeEvents and Clone provide the same members as the other mapping entities.
 */
using System;
using System.ComponentModel;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;

namespace EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxStyleEntities
{
    /// <summary>
    /// Inner (input field) and outer borders of an input box.
    /// </summary>
    public class InputboxStyleMapping : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Both borders start with the galnera default colour, Small width and Solid line.
        /// </summary>
        private string _innerLineColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;
        private BorderWidthSizeType _innerLineWidth = BorderWidthSizeType.Small;
        private BorderStyle _innerLineType = BorderStyle.Solid;
        private string _outerLineColor = GalneraConstants.IFFACE_GALNERA_DEFAULT_BORDER_COLOR;
        private BorderWidthSizeType _outerLineWidth = BorderWidthSizeType.Small;
        private BorderStyle _outerLineType = BorderStyle.Solid;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged is raised on every set, even when the value is unchanged.
        /// </summary>
        public string InnerLineColor { get => _innerLineColor; set { _innerLineColor = value; OnPropertyChanged(nameof(InnerLineColor)); } }

        public BorderWidthSizeType InnerLineWidth { get => _innerLineWidth; set { _innerLineWidth = value; OnPropertyChanged(nameof(InnerLineWidth)); } }

        public BorderStyle InnerLineType { get => _innerLineType; set { _innerLineType = value; OnPropertyChanged(nameof(InnerLineType)); } }

        public string OuterLineColor { get => _outerLineColor; set { _outerLineColor = value; OnPropertyChanged(nameof(OuterLineColor)); } }

        public BorderWidthSizeType OuterLineWidth { get => _outerLineWidth; set { _outerLineWidth = value; OnPropertyChanged(nameof(OuterLineWidth)); } }

        public BorderStyle OuterLineType { get => _outerLineType; set { _outerLineType = value; OnPropertyChanged(nameof(OuterLineType)); } }

        // Text forms written into the compiled style
        public string InnerLineColorToString => InnerLineColor;

        /// <summary>
        /// Enum.ToString gives the member name, for example "Small" or "Solid", not its number.
        /// </summary>
        public string InnerLineWidthToString => InnerLineWidth.ToString();

        public string InnerLineTypeToString => InnerLineType.ToString();

        public string OuterLineColorToString => OuterLineColor;

        public string OuterLineWidthToString => OuterLineWidth.ToString();

        public string OuterLineTypeToString => OuterLineType.ToString();

        /// <summary>
        /// Reports success for any state, because there is nothing to check.
        /// </summary>
        public bool Compile() => true;

        public void SubscribeEvents()
        {
        }

        public object Clone()
        {
            // Every field is a string or an enum, so copying the values is enough to make the
            // clone independent.
            return new InputboxStyleMapping
            {
                InnerLineColor = InnerLineColor, InnerLineWidth = InnerLineWidth, InnerLineType = InnerLineType,
                OuterLineColor = OuterLineColor, OuterLineWidth = OuterLineWidth, OuterLineType = OuterLineType
            };
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
