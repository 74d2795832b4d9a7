/*
 * Maps a WPF key name to the text that key types, using the current keyboard shift state. A single
 * lookup therefore covers both the plain and the shifted character of the digit row and of US
 * punctuation keys. Numeric-pad operator keys give one fixed symbol whatever the shift state.
 */
using System.Windows.Input;

namespace EVRELIO.PLVisualIcons.InputBoxControl.FendeTec.RunMode
{
    public partial class InputBoxRunGalnera
    {
        /// <summary>
        /// Turns a key name (e.g. "D1", "OemComma") into the character it types, shifted when a
        /// shift key is down (US layout).
        /// </summary>
        private static string ShiftKeyCase(string keyName)
        {
            // Masks the modifier flags so shift still counts as down when Ctrl or Alt are also
            // held; for example, Ctrl+Shift gives Control|Shift, and the mask keeps Shift.
            bool isShift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
            // Lower-casing lets "D1", "d1" and "OEM1" match the same case. A null key name throws
            // here.
            switch (keyName.ToLowerInvariant())
            {
                case "d0": return isShift ? ")" : "0";
                case "d1": return isShift ? "!" : "1";
                case "d2": return isShift ? "@" : "2";
                case "d3": return isShift ? "#" : "3";
                case "d4": return isShift ? "$" : "4";
                case "d5": return isShift ? "%" : "5";
                case "d6": return isShift ? "^" : "6";
                case "d7": return isShift ? "&" : "7";
                case "d8": return isShift ? "*" : "8";
                case "d9": return isShift ? "(" : "9";
                case "oem1": return isShift ? ":" : ";";
                case "oem7": return isShift ? "\"" : "'";
                case "oem4": return isShift ? "{" : "[";
                case "oem6": return isShift ? "}" : "]";
                case "oem5": return isShift ? "|" : "\\";
                case "oemcomma": return isShift ? "<" : ",";
                case "oemperiod": return isShift ? ">" : ".";
                case "oem2": return isShift ? "?" : "/";
                case "oemminus": return isShift ? "_" : "-";
                case "oemplus": return isShift ? "+" : "=";
                case "oem3": return isShift ? "~" : "`";
                // Numeric-pad keys ignore shift and always yield the same symbol.
                case "decimal": return ".";
                case "add": return "+";
                case "subtract": return "-";
                case "multiply": return "*";
                case "divide": return "/";
                // Any other name, such as "A" or "Space", comes back unchanged and in its original
                // case, so letters are neither lower-cased nor shifted here.
                default: return keyName;
            }
        }
    }
}
