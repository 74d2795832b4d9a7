using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation;

using static EVRELIO.PLVisualIcons.GalneraUtility.EditMode.GalneraValidationUtilityEditMode;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Borders
{
    public partial class BorderMappingUserControl : UserControl
    {
        BorderMappingEntity _borderMappingEntity;

        /// <summary>
        /// This method initializes the class BorderMappingUserControl
        /// </summary>
        /// <param name="borderMappingEntity"></param>
        public BorderMappingUserControl(BorderMappingEntity borderMappingEntity)
        {
            InitializeComponent();
            LineStyleComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<BorderStyle>(BorderMappingEntity.GalneraBorderStyles, "BorderStyle");
            LineWidthComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<BorderWidthSizeType>(BorderMappingEntity.GalneraBorderSizes, "BorderWidth");
            HandleUpdateDataContext(borderMappingEntity);
        }

        /// <summary>
        /// This method will bind and set the properties of the BorderStyleMappingConfiguration UserControl
        /// </summary>
        /// <param name="borderMappingEntity"></param>
        public void HandleUpdateDataContext(BorderMappingEntity borderMappingEntity)
        {
            _borderMappingEntity = borderMappingEntity;
            this.DataContext = _borderMappingEntity;
            LineStyleComboBox.SelectionChanged += CmbBoxBdrType_SelectionChanged;
            LineWidthComboBox.SelectionChanged += CmbBoxLineWidth_SelectionChanged;
        }

        /// <summary>
        /// This event is invoked when the user modifies the display border width from the predefined values
        /// It will receive the enum value based on the key(string data type) selected. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbBoxLineWidth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LineWidthComboBox.SelectedValue != null)
            {
                KeyValuePair<string, string> kvPair = (KeyValuePair<string, string>)LineWidthComboBox.SelectedValue;
                _borderMappingEntity.LineWidth = (BorderWidthSizeType)Enum.Parse(typeof(BorderWidthSizeType), kvPair.Key);
            }
        }

        /// <summary>
        /// This event is invoked when the user modifies the display border type from the predefined values
        /// It will receive the enum value based on the key(string data type) selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbBoxBdrType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LineStyleComboBox.SelectedValue != null)
            {
                KeyValuePair<string, string> kvPair = (KeyValuePair<string, string>)LineStyleComboBox.SelectedValue;
                _borderMappingEntity.LineType = (BorderStyle)Enum.Parse(typeof(BorderStyle), kvPair.Key);
            }
        }
    }
}
