/*
 * Edits a CommonVarMappingEntity through two combo boxes. The class-type combo box is filled from
 * the entity's allowed class types, and the entity becomes the DataContext. A class type picked by
 * the user from the open drop-down is parsed back to a ClassType and written to the entity.
 */
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.CommonVarMapping;
using System.Windows.Controls;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.CommonVarMapping
{
    /// <summary>
    /// Interaction logic for CommonVarMappingUC.xaml
    /// </summary>
    public partial class CommonVarMappingUC : UserControl
    {
        #region Fields
        CommonVarMappingEntity cvmEntity;
        #endregion

        #region Constructor
        public CommonVarMappingUC(CommonVarMappingEntity commonVarMappingEntity)
        {
            InitializeComponent();
            // Filled once in the constructor from this entity's VarClassTypeList.
            // HandleUpdateDataContext swaps the entity but does not rebuild these items.
            classTypeComboBox.ItemsSource = GalneraValidationUtilityEditMode.Instance.GetEnumDictionary<ClassType>(commonVarMappingEntity.VarClassTypeList, "ClassType");
            HandleUpdateDataContext(commonVarMappingEntity);
        }
        #endregion

        #region Methods
        public void HandleUpdateDataContext(CommonVarMappingEntity commonVarMappingEntity)
        {
            cvmEntity = commonVarMappingEntity;
            this.DataContext = cvmEntity;
            // Each call adds these handlers again, so they are attached once per call.
            classTypeComboBox.SelectionChanged += cmbOPVarSelectionChanged;
            valueComboBox.SelectionChanged += cmbOPRangeSelectionChanged;
        }

        private void cmbOPRangeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void cmbOPVarSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClassType selectedClassType = ClassType.None;
            // Acts only while the drop-down is open, so selections made by bindings or code do not
            // write back. Otherwise the entity keeps its type.
            if (classTypeComboBox.SelectedValue != null && classTypeComboBox.IsDropDownOpen)
            {
                // Each item is a string pair whose Key is a ClassType name. For example, the Key
                // "Integer" parses to ClassType.Integer.
                var typeSelected = (System.Collections.Generic.KeyValuePair<string, string>)classTypeComboBox.Items[classTypeComboBox.SelectedIndex];
                selectedClassType = (ClassType)System.Enum.Parse(typeof(ClassType), typeSelected.Key);
                cvmEntity.VarClassType = selectedClassType;
            }
        }
        #endregion
    }
}
