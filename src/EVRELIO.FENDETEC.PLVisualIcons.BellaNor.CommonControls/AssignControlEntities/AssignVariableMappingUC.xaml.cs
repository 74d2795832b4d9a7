/*
 * Edits one AssignMappingEntity as a left and a right pane whose content depends on the entity's
 * VarTypes. WriteFlags and WriteValues show two MappingUserControls, while DirectValue shows a
 * left mapping control next to a labelled text box bound to the entity. Changes on the left
 * mapping entity drive OnLeftMappingPropertyChanged, which narrows the right side's class-type
 * options and rebuilds the right pane. Choosing another type in the combo box after Loaded
 * replaces both mapping entities and rebuilds both panes. Loaded and Unloaded attach and detach
 * the handlers on the current left entity.
 */
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AssignVariableEntities;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.VariableMapping;
using EVRELIO.FENDETEC.FendeTecSubSystem.TabOrderManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.AssignControlEntities
{
    /// <summary>
    /// Interaction logic for AssignVariableMappingUC.xaml
    /// </summary>
    public partial class AssignVariableMappingUC : UserControl
    {
        #region Fields

        /// <summary>
        /// The entity being edited. Its Left and Right mapping entities are replaced on a type
        /// change, so handlers must be attached again to the new left entity.
        /// </summary>
        private AssignMappingEntity assignMappingEntity;
        /// <summary>
        /// Filled in the constructor with every VariableTypes member.
        /// </summary>
        List<VariableTypes> variableTypesList;
        VariableTypes varTypes;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Set only in OnLoaded. Until then OnTypeSelectionChanged returns early, so selection
        /// changes raised before Loaded leave the entity's existing mappings untouched.
        /// </summary>
        bool isControlLoaded;
        /// <summary>
        /// Non-null only after SetDirectValueUI has run and until the next type change clears it.
        /// Loaded and Unloaded use it to attach or detach its left-entity handler.
        /// </summary>
        DirectValueContext directValueContext;
        // Right-side options of this control alone, starting from the shared default, which stays unchanged for every new entity.
        List<EVRELIO.WELDATEC.Common.ClassType> variableClassTypesReadForNumber = new List<EVRELIO.WELDATEC.Common.ClassType>(AssignMappingEntity.VariableClassTypesReadForNumber);
        #endregion

        #region Constructor
        public AssignVariableMappingUC(AssignMappingEntity assignVarMapping)
        {
            assignMappingEntity = assignVarMapping;
            // Must run before InitializeMappingControls, because that method writes leftContent
            // and rightContent, which exist only after this call.
            InitializeComponent();
            // Bindings resolve against this control's public properties, such as VariableTypesList
            // and DataSource, rather than against the entity.
            this.DataContext = this;
            // Enum.GetValues returns the members in ascending value order.
            VariableTypesList = Enum.GetValues(typeof(VariableTypes)).Cast<VariableTypes>().ToList();

            InitializeMappingControls();
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Detaches both handlers from the current left entity so that the entity no longer
        /// references this control after unload. OnLoaded attaches them again if the control
        /// returns.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (assignMappingEntity.LeftVariableMappingEntity != null)
            {
                assignMappingEntity.LeftVariableMappingEntity.PropertyChanged -= OnLeftMappingPropertyChanged;
                if (directValueContext != null)
                    assignMappingEntity.LeftVariableMappingEntity.PropertyChanged -= directValueContext.OnDirectValueEvent;
            }
        }

        private void InitializeMappingControls()
        {
            // Only the two write types and DirectValue get content. For any other VarTypes value,
            // both panes stay empty.
            if (assignMappingEntity.VarTypes==VariableTypes.WriteFlags || assignMappingEntity.VarTypes==VariableTypes.WriteValues)
            {
                leftContent.Content = new MappingUserControl(assignMappingEntity.LeftVariableMappingEntity, false);
                rightContent.Content = new MappingUserControl(assignMappingEntity.RightVariableMappingEntity, false);
                if (assignMappingEntity.LeftVariableMappingEntity != null)
                {
                    // Removing the handler first is a no-op when it is absent and guarantees
                    // exactly one subscription. OnLoaded repeats this same pattern.
                    assignMappingEntity.LeftVariableMappingEntity.PropertyChanged -= OnLeftMappingPropertyChanged;
                    assignMappingEntity.LeftVariableMappingEntity.PropertyChanged += OnLeftMappingPropertyChanged;
                }
            }
            else if(assignMappingEntity.VarTypes==VariableTypes.DirectValue)
            {
                SetDirectValueUI();
            }
            
        }

        /// <summary>
        /// Add dropdown options for the variable type for Right control based on the datatype selected for the Left control
        /// </summary>
        private void UpdateReadClassTypes()
        {
            // The list is mutated in place, so the same object already assigned to
            // RightVariableMappingEntity.VariableClassTypeList sees the new options. For example,
            // a left Integer gives the right options Integer, TimerVariable and Counter. Any left
            // type not listed, such as Sio_FLAG, leaves the list empty.
            switch (assignMappingEntity.LeftVariableMappingEntity.VariableClassType)
            {
                case EVRELIO.WELDATEC.Common.ClassType.Boolean:
                    variableClassTypesReadForNumber.Clear();
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Boolean);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Expression);
                    break;
                case EVRELIO.WELDATEC.Common.ClassType.Integer:
                    variableClassTypesReadForNumber.Clear();
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Integer);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.TimerVariable);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Counter);
                    break;
                case EVRELIO.WELDATEC.Common.ClassType.Real:
                    variableClassTypesReadForNumber.Clear();
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Real);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.NumberExpression);
                    break;
                case EVRELIO.WELDATEC.Common.ClassType.None:
                    variableClassTypesReadForNumber.Clear();
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.None);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Object);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Complex);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.Any);
                    variableClassTypesReadForNumber.Add(EVRELIO.WELDATEC.Common.ClassType.DateTime);
                    break;
                default:
                    variableClassTypesReadForNumber.Clear();
                    break;
            }
        }

        private void OnLeftMappingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to the property whose name equals WXAxRvdf. The DirectValue mode is
            // excluded because it has no right mapping control to reset.
            if (e.PropertyName == WXAxRvdf && assignMappingEntity.VarTypes!=VariableTypes.DirectValue)
            {
                UpdateReadClassTypes();
                // On change of datatype,reset the right control datatype and its options
                assignMappingEntity.RightVariableMappingEntity.UDNIndex = new KeyValuePair<int, string>(-1, null);
                // The right type starts equal to the left type. For Boolean, Integer, Real and
                // None, that type is the first entry UpdateReadClassTypes just put in the list.
                assignMappingEntity.RightVariableMappingEntity.VariableClassType = assignMappingEntity.LeftVariableMappingEntity.VariableClassType;
                // Assigns this control's own list object, so later in-place updates by
                // UpdateReadClassTypes reach the right entity without reassignment.
                assignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = variableClassTypesReadForNumber;

                // A new control is built so that the pane reflects the reset index, type and
                // options.
                rightContent.Content = new MappingUserControl(assignMappingEntity.RightVariableMappingEntity, false);
            }
        }

        public void SetDirectValueUI()
        {
            // The context gathers the owner and the text box for its handlers, which this method
            // wires to the left entity and to the box.
            DirectValueContext context = new DirectValueContext();
            context.owner = this;
            // Stored so that OnLoaded and OnUnloaded can attach and detach the context's
            // left-entity handler.
            directValueContext = context;
            leftContent.Content = new MappingUserControl(assignMappingEntity.LeftVariableMappingEntity, false);
            TextBox tv = new TextBox()
            {
                Height = 20,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(5)
            };
            context.valueTextBox = tv;
            // The two-way binding on the entity uses the PropertyChanged trigger, so every
            // keystroke is written back rather than only on focus loss.
            var t = new System.Windows.Data.Binding(WXAxVDwcObMkbB.WXA3EJkdCBX)
            {
                Source = assignMappingEntity,
                Mode = System.Windows.Data.BindingMode.TwoWay,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            tv.SetBinding(TextBox.TextProperty, t);

            // The context hears left-entity changes as well as the box's key, focus, mouse,
            // text-input and paste events. The preview and pasting events reach it before the text
            // changes.
            assignMappingEntity.LeftVariableMappingEntity.PropertyChanged += context.OnDirectValueEvent;
            tv.PreviewKeyDown += context.OnDirectValueEvent;
            tv.PreviewGotKeyboardFocus += context.OnDirectValueEvent;
            tv.PreviewMouseLeftButtonDown += context.OnDirectValueEvent;
            tv.PreviewMouseRightButtonDown += context.OnDirectValueRightButtonDown;
            // Turns off input-method composition for the box, so typed characters arrive through
            // PreviewTextInput.
            InputMethod.SetIsInputMethodEnabled(tv, false);

            tv.PreviewTextInput += context.OnDirectValueEvent;
            DataObject.AddPastingHandler(tv, context.OnDirectValueEvent);

            // The label sits in a fixed 110-pixel column. As the only star-sized column, the
            // second column takes all remaining width for the text box.
            var grid = new Grid()
            {
                ColumnDefinitions =
                    {
                        new ColumnDefinition() { Width = new GridLength(110) },
                        new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) }
                    },
                Margin = new Thickness(5),
                Children =
                    {
                        new TextBlock()
                        {
                            Text =EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(WXAVyBGhjuk2A.Wt9Xnufxtz4), VerticalAlignment=VerticalAlignment.Center, Margin = new Thickness(5)
                        },
                        tv
                    }
            };
            // Children[0] is the label and Children[1] is the text box, in the order they were
            // added above.
            Grid.SetColumn(grid.Children[0], 0);
            Grid.SetColumn(grid.Children[1], 1);

            rightContent.Content = grid;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Enables OnTypeSelectionChanged from now on.
            isControlLoaded = true;
            if (assignMappingEntity.LeftVariableMappingEntity != null)
            {
                // Uses the remove-then-add pattern so the handler is attached exactly once,
                // whether Unloaded removed it or the constructor already added it.
                assignMappingEntity.LeftVariableMappingEntity.PropertyChanged -= OnLeftMappingPropertyChanged;
                assignMappingEntity.LeftVariableMappingEntity.PropertyChanged += OnLeftMappingPropertyChanged;
                if (directValueContext != null)
                {
                    assignMappingEntity.LeftVariableMappingEntity.PropertyChanged -= directValueContext.OnDirectValueEvent;
                    assignMappingEntity.LeftVariableMappingEntity.PropertyChanged += directValueContext.OnDirectValueEvent;
                }
            }
        }

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName=null)
        {
            
            // With CallerMemberName, a call from the VarTypes setter raises the event for
            // "VarTypes".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Three guards follow: nothing happens before Loaded, nothing happens when either side
            // of the change is empty, and nothing happens when the added and removed item are the
            // same object.
            if (!isControlLoaded)
                return;

            if (e.AddedItems.Count == 0 || e.RemovedItems.Count == 0)
                return;

            if (e.AddedItems[0] == e.RemovedItems[0])
                return;

            // Clears both panes and the direct-value context. Loaded and Unloaded leave it alone
            // until SetDirectValueUI creates a new one.
            leftContent.Content = null;
            rightContent.Content = null;
            directValueContext = null;
            // Both sides get fresh entities, so any earlier mapping on either side is discarded.
            // The handler is then attached to the new left entity.
            assignMappingEntity.LeftVariableMappingEntity = new VariableMappingEntity(EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(WXAVyBG3DNyDG.Wt9a8TF3p8a));
            assignMappingEntity.RightVariableMappingEntity = new VariableMappingEntity(EVRELIO.WELDATEC.Localization.LocalizationManager.GetString(WXAVyBG3DNyDG.Wt9a8TF3p8a));
            //Event subscription
            if (assignMappingEntity.LeftVariableMappingEntity != null)
            {
                assignMappingEntity.LeftVariableMappingEntity.PropertyChanged -= OnLeftMappingPropertyChanged;
                assignMappingEntity.LeftVariableMappingEntity.PropertyChanged += OnLeftMappingPropertyChanged;
            }

            // Reads the combo box's current SelectedItem, not e.AddedItems. A value that is not a
            // VariableTypes leaves both panes empty.
            var selectedItem = typeComboBox.SelectedItem;

            if(selectedItem is VariableTypes temp)
            {
                switch (temp)
                {
                    // The left side uses the shared write list, and the right side uses this
                    // control's read list. Both sides start at Sio_FLAG with index 0.
                    case VariableTypes.WriteValues:
                        assignMappingEntity.LeftVariableMappingEntity.VariableClassTypeList =
                        AssignMappingEntity.VariableClassTypesWriteForNumber;
                        assignMappingEntity.LeftVariableMappingEntity.VariableClassType = EVRELIO.WELDATEC.Common.ClassType.Sio_FLAG;
                        assignMappingEntity.LeftVariableMappingEntity.Index = 0;

                        assignMappingEntity.RightVariableMappingEntity.VariableClassTypeList = variableClassTypesReadForNumber;
                        assignMappingEntity.RightVariableMappingEntity.VariableClassType = EVRELIO.WELDATEC.Common.ClassType.Sio_FLAG;
                        assignMappingEntity.RightVariableMappingEntity.Index = 0;
                        leftContent.Content = new MappingUserControl(assignMappingEntity.LeftVariableMappingEntity,false);
                        rightContent.Content = new MappingUserControl(assignMappingEntity.RightVariableMappingEntity, false);
                        break;
                    // The flag lists are the shared static ones, and both sides start at TP_IN
                    // with index 0.
                    case VariableTypes.WriteFlags:
                        assignMappingEntity.LeftVariableMappingEntity.VariableClassTypeList =
                            AssignMappingEntity.VariableClassTypesForWriteFlags;
                        assignMappingEntity.LeftVariableMappingEntity.VariableClassType = EVRELIO.WELDATEC.Common.ClassType.TP_IN;
                        assignMappingEntity.LeftVariableMappingEntity.Index = 0;

                        assignMappingEntity.RightVariableMappingEntity.VariableClassTypeList =
                            AssignMappingEntity.VariableClassTypesForReadAndWriteFlags;
                        assignMappingEntity.RightVariableMappingEntity.VariableClassType = EVRELIO.WELDATEC.Common.ClassType.TP_IN;
                        assignMappingEntity.RightVariableMappingEntity.Index = 0;
                        leftContent.Content = new MappingUserControl(assignMappingEntity.LeftVariableMappingEntity, false);
                        rightContent.Content = new MappingUserControl(assignMappingEntity.RightVariableMappingEntity, false);
                        break;
                    // The left side is set up as for WriteValues. SetDirectValueUI builds the
                    // right pane, and DirectValue is reset only after the text box is bound to it.
                    case VariableTypes.DirectValue:
                        assignMappingEntity.LeftVariableMappingEntity.VariableClassTypeList =
                        AssignMappingEntity.VariableClassTypesWriteForNumber;
                        assignMappingEntity.LeftVariableMappingEntity.VariableClassType = EVRELIO.WELDATEC.Common.ClassType.Sio_FLAG;
                        assignMappingEntity.LeftVariableMappingEntity.Index = 0;

                         SetDirectValueUI();
                        assignMappingEntity.DirectValue = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Source
        /// </summary>
        public AssignMappingEntity DataSource { get => assignMappingEntity; }

        public List<VariableTypes> VariableTypesList
        {
            get => variableTypesList;
            set => variableTypesList = value;
        }
        /// <summary>
        /// Backed by its own field, separate from assignMappingEntity.VarTypes. It raises
        /// PropertyChanged only when the value actually differs.
        /// </summary>
        public VariableTypes VarTypes
        {
            get => varTypes;
            set
            {
                if (varTypes != value)
                {
                    varTypes = value;
                    OnPropertyChanged();
                }

            }
        }
        private sealed partial class DirectValueContext
        {
            public System.Windows.Controls.TextBox valueTextBox;
            public AssignVariableMappingUC owner;
        }
        #endregion
    }
}
