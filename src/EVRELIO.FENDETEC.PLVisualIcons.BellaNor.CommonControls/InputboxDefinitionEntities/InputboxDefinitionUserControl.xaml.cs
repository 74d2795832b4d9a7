using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.WELDATEC.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.InputboxDefinitionEntities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.InputboxDefinitionEntities
{
    /// <summary>
    /// Control to Add or edit InputboxDefinition properties.
    /// </summary>
    public partial class DefinitionMappingUserControl : UserControl
    {
        /// <summary>
        /// InputboxDefinitionMapping object edited by this control.
        /// </summary>
        private InputboxDefinitionMapping inputboxDefinitionMapping;

        /// <summary>
        /// Contain the ClassType List for Provide Access.
        /// </summary>
        private List<ClassType> classTypeList;

        /// <summary>
        /// Creating an instance of Regex.
        /// </summary>
        private Regex regularexp;

        /// <summary>
        /// Variable to hold DummyInput object for free symbol library validation.
        /// </summary>
        private string dummyInputFSL = string.Empty;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DefinitionMappingUserControl class.
        /// </summary>
        /// <param name="definitionMapping">InputboxDefinitionMapping object reference.</param>
        /// <param name="AccessClassTypeList">Access ClassType List.</param>
        public DefinitionMappingUserControl(InputboxDefinitionMapping definitionMapping, List<ClassType> AccessClassTypeList)
        {
            this.inputboxDefinitionMapping = definitionMapping;
            this.InitializeComponent();
            this.DataContext = this.inputboxDefinitionMapping;
            this.classTypeList = AccessClassTypeList;
            this.regularexp = new Regex(@"[\]]{0,30}$");
            this.dummyInputFSL = this.inputboxDefinitionMapping.DummyInput;
        }
        #endregion Constructor

        #region Protected Method

        /// <summary>
        /// Handles RelatedPropertyForDummyInput changes in combobox.
        /// </summary>
        /// <param name="sender">source object</param>
        /// <param name="e">PropertyChangedEventArgs instance containing the event data.</param>
        private void InputDefinitionPropChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RelatedPropertyForDummyInput")
            {
                //// Restore DummyInput value.
                this.inputboxDefinitionMapping.DummyInput = this.dummyInputFSL;
            }
        }

        /// <summary>
        /// This method will be called when user enter any Characters and clsss is validate the enter value according to RegularExpression.
        /// </summary>
        /// <param name="sender">Source event</param>
        /// <param name="e">Event arguments.</param>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = this.regularexp.IsMatch(e.Text);
        }
        #endregion Protected Method
    }
}
