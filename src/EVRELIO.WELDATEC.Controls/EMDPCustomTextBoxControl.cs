/*
 * The text box of the settings panels and dialogs; callers use it as a plain TextBox.
 */
using System.Windows.Controls;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Text box of the settings panels and dialogs.
    /// </summary>
    public class EMDPCustomTextBoxControl : TextBox
    {
    }
}
