/*
 * Colour helpers for the hue picker.
 */
using System.Windows.Media;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Colour helpers.
    /// </summary>
    public static class ColorUtils
    {
        /// <summary>
        /// Returns count fully saturated, full brightness colours whose hue runs from 0 (red) in
        /// equal steps round the colour wheel.
        /// </summary>
        public static Color[] GetSpectrumColors(int count)
        {
            Color[] colors = new Color[count];
            for (int i = 0; i < count; i++)
            {
                double hue = (double)i * 360 / count;
                int sector = (int)(hue / 60) % 6;
                double f = hue / 60 - (int)(hue / 60);
                byte rise = (byte)(255 * f), fall = (byte)(255 * (1 - f));
                switch (sector)
                {
                    case 0: colors[i] = Color.FromRgb(255, rise, 0); break;
                    case 1: colors[i] = Color.FromRgb(fall, 255, 0); break;
                    case 2: colors[i] = Color.FromRgb(0, 255, rise); break;
                    case 3: colors[i] = Color.FromRgb(0, fall, 255); break;
                    case 4: colors[i] = Color.FromRgb(rise, 0, 255); break;
                    default: colors[i] = Color.FromRgb(255, 0, fall); break;
                }
            }
            return colors;
        }
    }
}
