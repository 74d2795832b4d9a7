/*
 * Runs the LoadingAnimation storyboard on canRotationContainer while the control is visible and
 * removes it when hidden, driven by IsVisibleChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EVRELIO.WELDATEC.Controls
{
    /// <summary>
    /// Interaction logic for EMDPSpinner.xaml
    /// </summary>
    public partial class EMDPSpinner : UserControl
    {
        Storyboard SB;
        public EMDPSpinner()
        {
            InitializeComponent();
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(EMDPSpinner_IsVisibleChanged);
        }

        void EMDPSpinner_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        private void Show()
        {
            SB = (Storyboard)FindResource("LoadingAnimation");
            // Begin with isControllable set to true is needed for the later Remove to act on this
            // run.
            SB.Begin(canRotationContainer, true);
        }

        private void Hide()
        {
            // Remove stops the storyboard on the container and clears the values it animated.
            SB.Remove(canRotationContainer);   
        }
    }
}
