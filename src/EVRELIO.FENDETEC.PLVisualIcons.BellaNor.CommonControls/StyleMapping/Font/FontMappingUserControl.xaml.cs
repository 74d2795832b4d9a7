/*
 * Code-behind for a font mapping editor that binds to a FontMappingEntity and fills the combo
 * boxes for font style, horizontal alignment, vertical alignment and font size. The constructor
 * first stores the entity and hooks the selection handlers. It then loads the item sources and
 * shows the color combo box only when the entity enables font color. Each handler parses the
 * selected item's key back into an enum member by name and writes it straight into the stored
 * entity.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Borders;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Font;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.UIDataStructures;


namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StyleMapping.Font
{
    public partial class FontMappingUserControl : UserControl
    {
        #region Private Variables

        FontMappingEntity _fontMappingEntity;
        #endregion

        #region Constructor

        public FontMappingUserControl(FontMappingEntity fontMappingEntity)
        {
            InitializeComponent();
            // Must run before the IsFontColorEnabled check below, because that check reads the
            // field this call sets.
            HandleUpdateDataContext(fontMappingEntity);
            fontStyleComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<GalneraFontStyleEnum>(FontMappingEntity.GalneraFontStyles, "Text Font Style");
            horizontalAlignmentComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<IfHorizontalAlignment>(FontMappingEntity.GalneraHorizontalAlignments, "H - Alignment");
            verticalAlignmentComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<IfVerticalAlignment>(FontMappingEntity.GalneraVerticalAlignments, "V - Alignment");
            fontSizeComboBox.ItemsSource = FontMappingEntity.GalneraFontSizes;

            if (_fontMappingEntity.IsFontColorEnabled)
            {
                fontColorComboBox.Visibility = Visibility.Visible;
            }
            else
            {
                fontColorComboBox.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Public Method(s)

        /// <summary>
        /// Handle update Font Mapping
        /// </summary>
        /// <param name="fontMappingEntity"></param>
        public void HandleUpdateDataContext(FontMappingEntity fontMappingEntity)
        {
            // Replacing the DataContext rebinds the XAML to the new entity, and the handlers below
            // write into whichever entity is stored here when they fire.
            _fontMappingEntity = fontMappingEntity;
            this.DataContext = _fontMappingEntity;
            // Handlers are added on every call and never removed. After n calls, each selection
            // change runs each handler n times, and every run sets the same value.
            fontStyleComboBox.SelectionChanged += txtFontStyle_SelectionChanged;
            horizontalAlignmentComboBox.SelectionChanged += cmbHAlignment_SelectionChanged;
            verticalAlignmentComboBox.SelectionChanged += cmbVAlignment_SelectionChanged;
        }

        #endregion

        #region Private Event(s)

        void cmbVAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection, such as a cleared one, leaves the entity unchanged.
            if (verticalAlignmentComboBox.SelectedValue != null)
            {
                // SelectedValue is cast to KeyValuePair<string, string>, so the items must be such
                // pairs. The Key must name an IfVerticalAlignment member, because Enum.Parse
                // throws ArgumentException otherwise.
                KeyValuePair<string, string> vAlignment = ((KeyValuePair<string, string>)verticalAlignmentComboBox.SelectedValue);
                _fontMappingEntity.VAlignment = (IfVerticalAlignment)Enum.Parse(typeof(IfVerticalAlignment), vAlignment.Key);
            }
        }

        void cmbHAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (horizontalAlignmentComboBox.SelectedValue != null)
            {
                KeyValuePair<string, string> hAlignment = ((KeyValuePair<string, string>)horizontalAlignmentComboBox.SelectedValue);
                _fontMappingEntity.HAlignment = (IfHorizontalAlignment)Enum.Parse(typeof(IfHorizontalAlignment), hAlignment.Key);
            }
        }

        void txtFontStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (fontStyleComboBox.SelectedValue != null)
            {
                KeyValuePair<string, string> fontStyle = ((KeyValuePair<string, string>)fontStyleComboBox.SelectedValue);
                _fontMappingEntity.TextFontStyle = (GalneraFontStyleEnum)Enum.Parse(typeof(GalneraFontStyleEnum), fontStyle.Key);
            }
        }

        #endregion
    }
}
