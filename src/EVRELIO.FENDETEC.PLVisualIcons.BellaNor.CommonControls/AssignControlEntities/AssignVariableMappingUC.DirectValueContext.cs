/*
 * Event handlers for the direct value text box. The text filter, the paste check and the key check
 * together keep the box to digits, minus signs and dots. The focus and mouse handlers make a click
 * or tab into the box select all its text.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.AssignControlEntities
{
    public partial class AssignVariableMappingUC
    {
        /// <summary>
        /// Handlers of the direct value text box: numeric input only, no paste or context menu, value cleared when the target variable changes.
        /// </summary>
        private sealed partial class DirectValueContext
        {
            public void OnDirectValueEvent(object sender, PropertyChangedEventArgs e)
            {
                // The text is cleared only when the changed property's name equals the WXAxRvdf
                // constant.
                if (e.PropertyName == WXAxRvdf)
                {
                    valueTextBox.Text = string.Empty;
                }
            }

            public void OnDirectValueEvent(object sender, KeyEventArgs e)
            {
                // Only Space is marked handled. Every other key goes on to text input, where
                // IsNumber filters characters.
                e.Handled = e.Key == Key.Space;
            }

            public void OnDirectValueEvent(object sender, KeyboardFocusChangedEventArgs e)
            {
                valueTextBox.SelectAll();
            }

            public void OnDirectValueEvent(object sender, MouseButtonEventArgs e)
            {
                // The first click on an unfocused box only focuses it, and handling the click
                // stops it from placing the caret. The select-all done by the focus handler
                // therefore stays.
                if (!valueTextBox.IsKeyboardFocusWithin)
                {
                    valueTextBox.Focus();
                    e.Handled = true;
                }
            }

            public void OnDirectValueEvent(object sender, TextCompositionEventArgs e)
            {
                // Each typed piece of text must consist of digits, '-' or '.' only. Order is not
                // checked, so "1-2" and "--" pass.
                e.Handled = !IsNumber(e.Text);
            }

            public void OnDirectValueEvent(object sender, DataObjectPastingEventArgs e)
            {
                // Data that has no string form gives null, and the paste is cancelled.
                string text = e.DataObject.GetData(typeof(string)) as string;
                if (text == null || !IsNumber(text))
                {
                    e.CancelCommand();
                }
            }

            public void OnDirectValueRightButtonDown(object sender, MouseButtonEventArgs e)
            {
                e.Handled = true;
            }

            private static bool IsNumber(string text)
            {
                // Each character must be a digit, '-' or '.'. An empty string passes, because All
                // over no characters is true.
                return text.All(c => char.IsDigit(c) || c == '-' || c == '.');
            }
        }
    }
}
