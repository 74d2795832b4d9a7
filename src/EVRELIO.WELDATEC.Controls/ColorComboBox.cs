/*
 * A combo box that lists the named WPF colours, used in the background, font and state settings
 * of the controls.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Combo box offering the named colours.
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        public ColorComboBox()
        {
            ItemsSource = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static).Select(p => p.Name).ToList();
        }
    }
}
