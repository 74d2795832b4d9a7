using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxStyleEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using System.Collections.Generic;
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.InputboxStyleEntities
{
    /// <summary>
    /// Control to Set the style properties - Add / Edit
    /// </summary>
    public partial class InputboxStyleUserControl : UserControl
    {
        /// <summary>
        /// InputboxStyleMapping object edited by this control.
        /// </summary>
        private InputboxStyleMapping inputboxStyleMapping;
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the InputboxStyleUserControl class.
        /// </summary>
        /// <param name="inputboxStyleMapping">InputboxStyleMapping object reference.</param>
        public InputboxStyleUserControl(InputboxStyleMapping inputboxStyleMapping)
        {
            this.inputboxStyleMapping = inputboxStyleMapping;
            this.InitializeComponent();
            this.DataContext = this.inputboxStyleMapping;
            this.outerLineTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<BorderStyle>(BorderMappingEntity.GalneraBorderStyles);
            this.innerLineTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<BorderStyle>(BorderMappingEntity.GalneraBorderStyles);
            this.outerLineWidthComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<BorderWidthSizeType>(BorderMappingEntity.GalneraBorderSizes);
            this.innerLineWidthComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<BorderWidthSizeType>(BorderMappingEntity.GalneraBorderSizes);
            this.innerLineTypeComboBox.SelectionChanged += this.CmbBorderInnerLineWidth_SelectionChanged;
            this.outerLineTypeComboBox.SelectionChanged += this.CmbBorderType_SelectionChanged;
            this.outerLineWidthComboBox.SelectionChanged += this.CmbBorderWidth_SelectionChanged;
            this.innerLineWidthComboBox.SelectionChanged += this.cmbBorderInnerLineType_SelectionChanged;
        }

        /// <summary>
        /// Capture the Selection change of border width.
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">SelectionChangedEventArgs instance containing the event data.</param>
        private void CmbBorderWidth_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.outerLineWidthComboBox.SelectedValue != null)
            {
                var border = (KeyValuePair<string, string>)this.outerLineWidthComboBox.SelectedValue;
                this.inputboxStyleMapping.OuterLineWidth = (BorderWidthSizeType)System.Enum.Parse(typeof(BorderWidthSizeType), border.Key);
            }
        }

        /// <summary>
        /// Capture the Selection change of inner border width.
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">SelectionChangedEventArgs instance containing the event data.</param>
        private void cmbBorderInnerLineType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.innerLineWidthComboBox.SelectedValue != null)
            {
                var border = (KeyValuePair<string, string>)this.innerLineWidthComboBox.SelectedValue;
                this.inputboxStyleMapping.InnerLineWidth = (BorderWidthSizeType)System.Enum.Parse(typeof(BorderWidthSizeType), border.Key);
            }
        }

        /// <summary>
        /// Capture the Selection change of border type
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">SelectionChangedEventArgs instance containing the event data.</param>
        private void CmbBorderType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.outerLineTypeComboBox.SelectedValue != null)
            {
                var border = (KeyValuePair<string, string>)this.outerLineTypeComboBox.SelectedValue;
                this.inputboxStyleMapping.OuterLineType = (BorderStyle)System.Enum.Parse(typeof(BorderStyle), border.Key);
            }
        }

        /// <summary>
        /// Capture the Selection change of iinner line.
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">SelectionChangedEventArgs instance containing the event data.</param>
        private void CmbBorderInnerLineWidth_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.innerLineTypeComboBox.SelectedValue != null)
            {
                var border = (KeyValuePair<string, string>)this.innerLineTypeComboBox.SelectedValue;
                this.inputboxStyleMapping.InnerLineType = (BorderStyle)System.Enum.Parse(typeof(BorderStyle), border.Key);
            }
        }
        #endregion Constructor
    }
}
