using System;
using System.Runtime.InteropServices;

namespace EVRELIO.WELDATEC.Common
{
    /// <summary>
    /// Tells whether the input method of a window types full-width characters.
    /// </summary>
    public static class ImeModeDetector
    {
        private const int IME_CMODE_FULLSHAPE = 0x0008;

        [DllImport("imm32.dll")]
        private static extern IntPtr ImmGetContext(IntPtr hWnd);

        [DllImport("imm32.dll")]
        private static extern bool ImmGetConversionStatus(IntPtr hIMC, out int conversion, out int sentence);

        [DllImport("imm32.dll")]
        private static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);

        /// <summary>
        /// Returns 1 when the window's input method is in full-width mode, else 0.
        /// </summary>
        public static int IsImeFullMode(IntPtr hwnd)
        {
            IntPtr context = ImmGetContext(hwnd);
            if (context == IntPtr.Zero)
            {
                return 0;
            }

            try
            {
                return ImmGetConversionStatus(context, out int conversion, out _) && (conversion & IME_CMODE_FULLSHAPE) != 0 ? 1 : 0;
            }
            finally
            {
                ImmReleaseContext(hwnd, context);
            }
        }
    }
}
