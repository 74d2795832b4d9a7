/*
 * Shows a dialog that lists every screen in the project manager's screen configuration, sorted by
 * name, and lets the user pick one. An OK navigation, from the button or a left double-click,
 * stores the list's selected item in _selectedScreen and closes with DialogResult true, while
 * cancel closes with false. After the dialog returns, callers read the choice through
 * GetSelectedScreen.
 */
using EVRELIO.WELDATEC.Controls;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;
using EVRELIO.FENDETEC.FendeTecSubSystem.ProjectManager;
using System;

using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace App.Shell
{
    public sealed partial class ScreenPickerWindow : RibbonWindowBase
    {
        #region Class Level Variables
        /// <summary>
        /// Stays null until OkNavigation accepts a selection, so it is still null after a cancel.
        /// </summary>
        private Screen _selectedScreen;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ScreenPickerWindow class
        /// </summary>
        public ScreenPickerWindow()
        {
            InitializeComponent();

            // ToList takes a snapshot at construction, so screens named Main and Alarms appear as
            // Alarms then Main, and screens added later appear only in a new window.
            ScreenList.ItemsSource = ProjectManager.Instance.ScreenConfiguration.ScreenCollection.Values.OrderBy(x => x.Name).ToList();

            // Preselecting index 0 lets the user confirm at once; this is skipped for an empty
            // list.
            if (ScreenList.Items.Count > 0)
            {
                ScreenList.Focus();
                ScreenList.SelectedIndex = 0;
                OkButton.IsEnabled = true;
            }

            DataContext = this;
        }
        #endregion

        #region Public Methods

        public Screen GetSelectedScreen()
        {
            return _selectedScreen;
        }

        public void SetSelectedScreen(Screen obj)
        {
            _selectedScreen = obj;
        }
        #endregion

        #region GUI Event Handlers

        /// <summary>
        /// Mouse Double Click event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void OkNavigation(object sender, RoutedEventArgs e)
        {
            // Mouse event check
            if (e is MouseButtonEventArgs && ((MouseButtonEventArgs)e).ChangedButton != MouseButton.Left)
            {
                // Only right or middle double-clicks are ignored here; button clicks are not mouse
                // events and pass through.
                return;
            }

            // With no selection the window stays open and nothing is stored.
            if (ScreenList.SelectedValue != null)
            {
                SetSelectedScreen(ScreenList.SelectedValue as Screen);
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Cancel Button Click event handler.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Help button click event handler.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void HelpButtonClick(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("View_Objects");
        }
        #endregion
    }
}
