/*
 * A ComboBox that narrows its list as the user types and lets the user commit or undo a selection
 * from the keyboard. When a key-up has changed the text, OnKeyUp marks typing and refreshes the
 * ItemsSource default view. ApplyFilter is the predicate that, while typing, admits only items
 * whose display text contains Text, ignoring case. OnKeyUp then reopens the drop-down and selects
 * an item whose text matches exactly. Tab or Return records SelectedIndex as committed, and Escape
 * restores the index recorded then or when the drop-down last opened. Closing the drop-down and
 * losing focus refresh the view with typing off, which shows every item again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace EVRELIO.WELDATEC.Controls
{
    public class WELDATECCustomFilteredComboBox : ComboBox
    {
        /// <summary>
        /// Integer to keep track of the current selection
        /// </summary>
        private int _initialSelectedValue = -1;
        /// <summary>
        /// Private property to store Text
        /// </summary>
        private string _oldText = string.Empty;
        /// <summary>
        /// This property keeps the textbox above the combo box
        /// </summary>
        private TextBox _textBox;
        /// <summary>
        /// Current text in an editable combobox.
        /// </summary>
        private string _new = string.Empty;
        /// <summary>
        /// Indicates whether the user is typing
        /// </summary>
        private bool _isTyping;

        /// <summary>
        /// Initializes a new instance of the WELDATECCustomFilteredComboBox
        /// </summary>
        public WELDATECCustomFilteredComboBox()

        {
        }
        /// <summary>
        /// Gets the editable textbox of the combobox template
        /// </summary>
        protected TextBox EditableTextBox => GetTemplateChild("PART_EditableTextBox") as TextBox;

        /// <summary>
        /// This override will disable the user from using up and down arrow keys to make selections.
        /// It will make sure that if the user has selected or typed something in after dropping down that the filtering is maintained.
        /// Should only work if the Combobox is editable.
        /// </summary>
        /// <param name="e">The KeyEventArgs of the key pressed</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // If we're expanded, keep the selected item in view on up or down key presses.
            if (this.IsDropDownOpen)
            {
                // Background priority lets the base handler move the selection first, and the
                // queued call then scrolls to the new item.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    // We cannot use e.Handled = true as it stops the SelectedValue property working.
                    // So we need to workround this using a dispatcher

                    Dispatcher.BeginInvoke(new Action(this.BringSelectedIntoView), DispatcherPriority.Background);
                }
            }

            // Tab, Return and Escape never reach base.OnPreviewKeyDown, so ComboBox's own handling
            // of those keys does not run.
            switch (e.Key)
            {
                // If they press Tab (Enter) or enter (Return) - commit the selection and exit.
                case Key.Tab:
                case Key.Return:
                    IsDropDownOpen = false;
                    // The committed index becomes the value a later Escape returns to.
                    _initialSelectedValue = this.SelectedIndex;
                    break;
                // Undo the current uncommitted selection.
                case Key.Escape:
                    IsDropDownOpen = false;
                    // Example: the drop-down opens with index 2 recorded, the user arrows to 5,
                    // and Escape sets 2 again; a recorded -1 clears the selection.
                    SelectedIndex = this._initialSelectedValue;
                    break;
                default:
                    // Down opens a closed drop-down; Up does not.
                    if (e.Key == Key.Down)
                    {
                        this.IsDropDownOpen = true;
                    }
                    base.OnPreviewKeyDown(e);
                    break;
            }

            // The snapshot is taken before the key's text input applies, so OnKeyUp can tell
            // whether this key changed the text. Arrows or Shift alone leave it unchanged and
            // cause no refilter.
            this._oldText = this.Text;
        }

        /// <summary>
        /// This override will clear the filter when the control loses focus.
        /// </summary>
        /// <param name="e">The KeyboardFocusChangedEventArgs of the control losing focus.</param>
        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            ClearFilterText();
            // The index is blanked and Text emptied before the saved index is restored, so the
            // text is rebuilt from the selected item and typed leftovers are dropped; with no
            // selection the text stays empty.
            var selection = this.SelectedIndex;
            this.SelectedIndex = -1;
            Text = string.Empty;
            this.SelectedIndex = selection;
            base.OnPreviewLostKeyboardFocus(e);
        }

        /// <summary>
        /// This refreshes the collection view of items based on the source.
        /// </summary>
        private void RefreshSourceFiltering()
        {
            // Without an items source there is no default view to refresh.
            if(ItemsSource == null)
            {
                return;
            }
            // Refresh re-evaluates the view's filter for every item, so the outcome depends on
            // _isTyping and Text at this moment.
            CollectionViewSource.GetDefaultView(this.ItemsSource).Refresh();
        }

        /// <summary>
        /// This clears the combobox filter when the control has lost focus.
        /// </summary>
        private void ClearFilterText()
        {
            this._new = string.Empty;
            // _isTyping is false outside OnKeyUp, so ApplyFilter admits every non-null item during
            // this refresh.
            this.RefreshSourceFiltering();
        }

        /// <summary>
        /// This applies the filter based on what is in the textbox.
        /// </summary>
        /// <param name="item">An object from the collection, it should be a string (closely tied to the main KeyUp event)</param>
        private bool ApplyFilter(object item)
        {
            if (item == null)
            {
                return false;
            }

            // Not typing means no filter, which is how closing the drop-down and losing focus
            // restore the full list.
            if (!this._isTyping)
            {
                return true;
            }

            if (string.IsNullOrEmpty(Text))
            {
                return true;
            }

            var itemText = GetItemText(item);
            // Example: Text "ar" admits "Mars" and "ARC" but not "Venus". An item whose display
            // text is null compares as null >= 0, which is false, so it is excluded.
            return itemText?.IndexOf(Text, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// This gets the display text of a ComboBox item based on the selected display property or  item.ToString() by default.
        /// </summary>
        /// <param name="item">The item in the list of the ComboBox</param>
        /// <returns>A string of the text to evaluate</returns>
        private string GetItemText(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            // Without DisplayMemberPath the item's ToString is the display text.
            if (string.IsNullOrEmpty(this.DisplayMemberPath))
            {
                return item.ToString();
            }

            // The path is looked up as one public property name on the item's type. A dotted path
            // or a missing property yields an empty string, which never contains a non-empty Text.
            return item.GetType().GetProperty(this.DisplayMemberPath)?.GetValue(item)?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// When the drop down closes - clear the filter and refresh the view,
        /// this cleans things up aesthetically.
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        protected override void OnDropDownClosed(EventArgs e)
        {
            // The base runs first, so the DropDownClosed event is raised before the filter is
            // cleared.
            base.OnDropDownClosed(e);
            ClearFilterText();
        }

        /// <summary>
        /// When the drop down opens, update a private selection member.
        /// This private member keeps track of the initial selection (it also helps us undo etc)
        /// </summary>
        /// <param name="e">System.EventArgs</param>
        protected override void OnDropDownOpened(EventArgs e)
        {
            base.OnDropDownOpened(e);
            // Snapshot for Escape to restore.
            this._initialSelectedValue = SelectedIndex;
        }

        #region Override Methods

        /// <summary>
        /// Hooks up the mouse and keyboard focus handlers of the control and its editable textbox.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //as this is a templated control, we need to add handles to the code in order to listen for events.

            AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnPreviewMouseDeviceDown));

            // The same lookup as EditableTextBox; it is null when the template has no editable
            // text box, and the guard below covers that case.
            this._textBox = this.GetTemplateChild("PART_EditableTextBox") as TextBox;

            // We don't always want to show dropdown highlighted,
            // especially if the mouse is somehow busting out of the dropped down list.
            if (this._textBox != null)
            {
                // Clears the select-all highlight, and the focus handler below clears it again
                // each time the text box gains focus.
                this._textBox.SelectionLength = 0;
                this._textBox.Cursor = Cursors.Arrow;
                this._textBox.GotKeyboardFocus += OnTextBoxIsKeyboardFocused;
                // The control-level handler above also sees clicks that land on items in the
                // drop-down, and the text box gets the same handler directly.
                this._textBox.PreviewMouseLeftButtonDown += OnPreviewMouseDeviceDown;
            }
        }

        /// <summary>
        /// Disable the selection if it arrives.
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="e">The RoutedEventArgs containing more information about the event.</param>
        private void OnTextBoxIsKeyboardFocused(object sender, RoutedEventArgs e)
        {
            if (this._textBox != null)
            {
                this._textBox.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Handles a MouseDeviceDown event on the ComboBox
        /// </summary>
        /// <param name="sender">NA.</param>
        /// <param name="e">A MouseDeviceDown event.</param>
        private void OnPreviewMouseDeviceDown(object sender, MouseButtonEventArgs e)
        {
            // A source that is not a DependencyObject cannot be traced to an item container.
            DependencyObject dependencyObject = e.OriginalSource as DependencyObject;

            if (dependencyObject == null)
            {
                return;
            }

            // This selects the item when you click on it.
            var comboBoxItem = ContainerFromElement(this, dependencyObject) as ComboBoxItem;
            if (comboBoxItem == null)
            {
                return;
            }

            if (this.IsDropDownOpen)
            {
                // The index is the item's position in Items, which reflects the filtered view, and
                // SelectedIndex uses the same positions.
                var i = this.ItemContainerGenerator.IndexFromContainer(comboBoxItem);
                SelectedIndex = i;
                // Clearing keyboard focus fires the preview lost-focus override, which clears the
                // filter after the click has selected the item.
                Keyboard.ClearFocus();
            }
        }


        #endregion Override Methods


        /// <summary>
        /// This method brings the selected item to the user view port (if the user uses the up or down key--they may fall outside of this range).
        /// </summary>
        private void BringSelectedIntoView()
        {
            object selectedItem = this.SelectedItem;
            if (selectedItem != null)
            {
                // The container is null when the item has not been generated, and then nothing
                // scrolls.
                if (this.ItemContainerGenerator.ContainerFromItem(selectedItem) is FrameworkElement selectedItemContainer)
                {
                    selectedItemContainer.BringIntoView();
                }
            }
        }

        /// <summary>
        /// Override the KeyUp event for the combobox so the filter is only applied after a key is lifted.
        /// </summary>
        /// <param name="e">The KeyEventArgs containing the event information</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Arrow keys skip all of the work below, so navigating the list never refilters the
            // view or rewrites the text.
            switch (e.Key)
            {
                // If they press Tab (Enter) or enter (Return) - commit the selection.
                case Key.Tab:
                case Key.Return:
                    ClearFilterText();
                    break;
                case Key.Up:
                case Key.Down:
                    break;
                default:
                    // Refiltering happens only when this key changed the text since the key-down
                    // snapshot.
                    if (Text != this._oldText)
                    {
                        this._isTyping = true;
                        // Refresh can reset Text when the selected item drops out of the view, so
                        // the typed text is saved and written back.
                        string prevText = Text;
                        this.RefreshSourceFiltering();
                        Text = prevText;
                        // The selected item's ToString is compared with the typed text. Example:
                        // with "Mars" selected, typing "Mar" clears the selection and restores
                        // "Mar", because clearing SelectedIndex can blank the text.
                        if (this.SelectedIndex != -1 && Text != Items[this.SelectedIndex].ToString())
                        {
                            this.SelectedIndex = -1;
                            Text = prevText;
                        }

                        this.IsDropDownOpen = true;

                        // TextBox limits SelectionStart to the text length, so int.MaxValue puts
                        // the caret at the end and further typing appends.
                        this.EditableTextBox.SelectionStart = int.MaxValue;
                    }

                    // An exact, case-sensitive match on ToString selects the item; with duplicates
                    // the last match wins.
                    for (var index = 0; index < this.Items.Count; index++)
                    {
                        if (Text == Items[index].ToString())
                        {
                            this.SelectedIndex = index;
                        }
                    }
                    base.OnKeyUp(e);

                    // Typing ends here, so later refreshes on close or focus loss show every item.
                    this._new = this.Text;
                    this._isTyping = false;
                    break;
            }
        }

        /// <summary>
        /// Moves the caret of the editable textbox to the end of its text.
        /// </summary>
        private void MoveCaretToEnd()
        {
            // The guard covers templates without an editable text box.
            if (this.EditableTextBox != null)
            {
                this.EditableTextBox.CaretIndex = this.EditableTextBox.Text.Length;
            }
        }

    }
}
