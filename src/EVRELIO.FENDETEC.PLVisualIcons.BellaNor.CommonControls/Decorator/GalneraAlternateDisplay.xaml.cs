/*
 * Shows the RootDisplay element only while edit mode is on and the background cannot be seen. Each
 * of the four dependency properties sends its changes to one shared callback, which recomputes
 * that visibility. A data-context change recomputes it too, so the element follows the latest
 * combination of values.
 */
using EVRELIO.PLVisualIcons.GalneraUtility.EditMode;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.StyleMapping.Background;
using System.Windows.Controls;
using System.Windows;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Decorator
{
    public partial class GalneraAlternateDisplay : UserControl
    {
        public GalneraAlternateDisplay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The defaults of false, 1.0, Gradient and true leave the element hidden until edit mode
        /// is switched on.
        /// </summary>
        public static readonly DependencyProperty IsEditModeProperty = DependencyProperty.Register(nameof(IsEditMode), typeof(bool), typeof(GalneraAlternateDisplay), new PropertyMetadata(false, OnPropertyChanged));
        public static readonly DependencyProperty BGOpacityProperty = DependencyProperty.Register(nameof(BGOpacity), typeof(double), typeof(GalneraAlternateDisplay), new PropertyMetadata(1.0, OnPropertyChanged));
        public static readonly DependencyProperty BGFillTypeProperty = DependencyProperty.Register(nameof(BGFillType), typeof(FillType), typeof(GalneraAlternateDisplay), new PropertyMetadata(FillType.Gradient, OnPropertyChanged));
        public static readonly DependencyProperty IsBGCheckedProperty = DependencyProperty.Register(nameof(IsBGChecked), typeof(bool), typeof(GalneraAlternateDisplay), new PropertyMetadata(true, OnPropertyChanged));

        public bool IsEditMode
        {
            get => (bool)GetValue(IsEditModeProperty);
            set => SetValue(IsEditModeProperty, value);
        }

        public double BGOpacity
        {
            get => (double)GetValue(BGOpacityProperty);
            set => SetValue(BGOpacityProperty, value);
        }

        public FillType BGFillType
        {
            get => (FillType)GetValue(BGFillTypeProperty);
            set => SetValue(BGFillTypeProperty, value);
        }

        public bool IsBGChecked
        {
            get => (bool)GetValue(IsBGCheckedProperty);
            set => SetValue(IsBGCheckedProperty, value);
        }

        /// <summary>
        /// The callback is registered only on this control's own properties, so d is always a
        /// GalneraAlternateDisplay here.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ad = d as GalneraAlternateDisplay;
            switch (e.Property.Name)
            {
                case nameof(IsEditMode):
                    ad.SetCurrentValue(IsEditModeProperty, (bool)e.NewValue);
                    break;
                case nameof(BGOpacity):
                    ad.SetCurrentValue(BGOpacityProperty, (double)e.NewValue);
                    break;
                case nameof(BGFillType):
                    ad.SetCurrentValue(BGFillTypeProperty, (FillType)e.NewValue);
                    break;
                case nameof(IsBGChecked):
                    ad.SetCurrentValue(IsBGCheckedProperty, (bool)e.NewValue);
                    break;
            }

            // This runs after every property change, whichever case above matched.
            ad.SetButtonVisibility();
        }

        /// <summary>
        /// Resets to Hidden first, so any path that does not reach the inner branch ends hidden.
        /// Hidden keeps the element's layout space, unlike Collapsed.
        /// </summary>
        private void SetButtonVisibility()
        {
            RootDisplay.Visibility = Visibility.Hidden;
            if (IsEditMode)
            {
                // Any one of these conditions is enough. For example, edit mode on with opacity
                // 0.5, Gradient fill and IsBGChecked false gives Visible. The opacity test is an
                // exact match, so 0.01 stays hidden.
                if (BGOpacity == 0 || BGFillType == FillType.None || !IsBGChecked)
                {
                    RootDisplay.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Recomputes visibility after a data-context change, because no dependency-property
        /// callback fires for it.
        /// </summary>
        private void GalneraAlternateDisplay_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetButtonVisibility();
        }
    }
}
