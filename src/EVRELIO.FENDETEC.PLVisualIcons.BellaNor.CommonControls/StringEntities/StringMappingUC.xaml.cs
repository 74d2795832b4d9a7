/*
 * Builds the editor for a galnera's string entity. The constructor binds the entity, fills three
 * combos from enums and nests two variable mapping editors for the entity's start and return
 * character mappings.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StringEntities;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.StringEntities
{
    /// <summary>
    /// Edits a galnera's StringCommonEntity (bound to it as DataContext).
    /// </summary>
    public partial class StringMappingUC : UserControl
    {
        public StringMappingUC(StringCommonEntity stringCommonEntity)
        {
            InitializeComponent();
            DataContext = stringCommonEntity;
            StartIndexOptionCombo.ItemsSource = Enum.GetValues(typeof(StartIndexOption));
            EndIndexTypeCombo.ItemsSource = Enum.GetValues(typeof(StringEndIndexType)).Cast<StringEndIndexType>().Distinct();
            TermCharTypeCombo.ItemsSource = Enum.GetValues(typeof(TermCharacterType)).Cast<TermCharacterType>().Distinct();
            // Each nested MappingUserControl edits one variable mapping of the same entity and
            // goes into a host panel from the XAML, so both editors sit where the layout places
            // them.
            StartVariableHost.Children.Add(new MappingUserControl(stringCommonEntity.StartVariableMapping, false));
            ReturnCharVariableHost.Children.Add(new MappingUserControl(stringCommonEntity.ReturnCharVariableMapping, false));
        }
    }
}
