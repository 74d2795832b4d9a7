using System.Windows;

namespace EVRELIO.PLVisualIcons.DateTime.FendeTec.RunMode
{
    /// <summary>
    /// The date picker dialog that a run date/time galnera opens on click.
    /// </summary>
    public partial class SchedulerWindow : Window
    {
        public SchedulerWindow()
        {
            InitializeComponent();
        }
    }
}
