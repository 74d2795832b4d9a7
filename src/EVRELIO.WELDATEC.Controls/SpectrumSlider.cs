/*
 * A Slider painted with a vertical rainbow gradient whose position is kept in step with a Hue
 * dependency property, mirrored so that Hue = 360 - Value. A change to either one writes the
 * other. The shared _storeHueChange flag stops that write from coming back and starting another
 * update. Moving the slider writes Hue as a current value, so a binding on Hue stays in place
 * and a two-way binding receives the new hue.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Effects;
using EVRELIO.WELDATEC.Platform.Common;
using EVRELIO.WELDATEC.Platform.Common.Entities;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// a simple little hue picker, which is a slider with a spectrum
    /// as its background
    /// </summary>
    public class SpectrumSlider : Slider
    {
        /// <summary>
        /// Identifies the <see cref="P:EVRELIO.WELDATEC.Controls.SpectrumSlider.Hue" /> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HueProperty =
            DependencyProperty.Register("Hue", typeof(double), typeof(SpectrumSlider),
                new UIPropertyMetadata(0.0, HueChangedCallback));

        /// <summary>
        /// Gets or sets the hue.
        /// </summary>
        /// <value>The hue.</value>
        public double Hue
        {
            get { return (double)GetValue(HueProperty); }
            set { SetValue(HueProperty, value); }
        }

        /// <summary>
        /// True while one side is being written from the other.
        /// </summary>
        private bool _storeHueChange;

        /// <summary>
        /// Initializes static members of the <see cref="SpectrumSlider" /> class.
        /// </summary>
        static SpectrumSlider()
        {
            // Lets a theme style keyed on SpectrumSlider apply instead of Slider's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SpectrumSlider),
               new FrameworkPropertyMetadata(typeof(SpectrumSlider)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpectrumSlider" /> class.
        /// </summary>
        public SpectrumSlider()
        {
            // Background is set as a local value here, so a style setter for Background will not
            // apply, while one set on the element in XAML replaces it.
            CreateSpectrum();
        }


        /// <summary>
        /// Called when [value changed]].
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);

            // Writing Hue as a current value means a slider move never replaces a binding with a
            // local value.
            if (!_storeHueChange)
            {
                _storeHueChange = true;
                // Example: Value 90 gives Hue 270.
                SetCurrentValue(HueProperty, 360 - newValue);
                _storeHueChange = false;
            }
        }

        /// <summary>
        /// Creates the spectrum.
        /// </summary>
        private void CreateSpectrum()
        {
            try
            {
                // Start and end points at x = 0.5 make the gradient run from top to bottom.
                var lgb = new LinearGradientBrush { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) };

                Color[] colors = ColorUtils.GetSpectrumColors(30);

                for (int i = 0; i < 30; i++)
                {
                    // The stops sit at 0, 1/30 up to 29/30, for example i = 15 at 0.5; past the
                    // last stop the brush pads with its colour.
                    double position = (double)i / 30;
                    var gs = new GradientStop(colors[i], position);
                    lgb.GradientStops.Add(gs);
                }

                Background = lgb;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the slider keeps its previous background.
                PlatformDiagnosticLogger.Instance.Logger.Error(MethodBase.GetCurrentMethod().DeclaringType.Namespace, ex.Message, ex.StackTrace);
            }

        }

        /// <summary>
        /// Hues the changed callback.
        /// </summary>
        /// <param name="d">The dependency object</param>
        /// <param name="e">a DependencyPropertyChangedEventArgs, which contains data for the hue changed</param>
        private static void HueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = d as SpectrumSlider;

            if (slider != null && !slider._storeHueChange)
            {
                slider._storeHueChange = true;
                double hue = (double)e.NewValue;
                // Example: Hue 0 gives Value 360, subject to the slider's Minimum and Maximum
                // coercion.
                slider.Value = 360 - hue;
                slider._storeHueChange = false;
            }
        }
    }
}
