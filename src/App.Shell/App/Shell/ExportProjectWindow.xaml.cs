/*
 * Edits which screens are exported to the executor and in what order. The constructor takes the
 * screens already flagged for export, sorted by their stored index, into an observable list bound
 * to the selected grid, and keeps a snapshot of that list. The checkbox, move up and move down
 * handlers change the list and renumber it from 1. OK copies list membership back to each screen's
 * export flag, while Cancel or closing without OK refills the list from the snapshot. The
 * isPreventReset flag tells the Closing handler which of these two paths ran.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVRELIO.WELDATEC.Controls;
using EVRELIO.WELDATEC.Localization;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Screen;

using System;
using EVRELIO.WELDATEC.Platform.Common.Entities;

namespace App.Shell
{
    /// <summary>
    /// Lets the user choose and order the screens exported to the executor.
    /// </summary>
    public sealed partial class ScreensWindow : RibbonWindowBase
    {
        /// <summary>
        /// Live, ordered list of the screens chosen for export; the selected grid is bound to it,
        /// so Add, Remove and Move show in the grid at once.
        /// </summary>
        private ObservableCollection<Screen> screens;

        /// <summary>
        /// Gets the selected screens.
        /// </summary>
        public ObservableCollection<Screen> GetSelectedScreens()
        {
            // Returns the live collection, so after Cancel or a close without OK it holds the
            // restored snapshot rather than the user's edits.
            return screens;
        }

        /// <summary>
        /// Sets the selected screens.
        /// </summary>
        public void SetSelectedScreens(ObservableCollection<Screen> value)
        {
            screens = value;
        }

        /// <summary>
        /// Snapshot of the selection as the window opened, used to undo the user's edits on Cancel
        /// or close.
        /// </summary>
        private List<Screen> allScreens;

        private bool isPreventReset = false;

        /// <summary>
        /// Constructor for the Class
        /// </summary>
        /// <param name="screensConfiguration"></param>
        public ScreensWindow(ScreensConfiguration screensConfiguration)
        {
            // Stored indices may have gaps; for example, screens with indices 2, 5 and 9 sort in
            // that order and SetDisplayIndex then renumbers them 1, 2 and 3.
            screens =
                new ObservableCollection<Screen>(
                    screensConfiguration.ScreenCollection.Values.Where(s => s.ShouldExportToExecutor).OrderBy(s => s.DisplayIndexInExecutor).ToList());

            SetDisplayIndex();
            InitializeComponent();

            // Ok_Click reads the configuration back from DataContext, so it must stay set until OK
            // is clicked.
            DataContext = screensConfiguration;

            // The available grid shows every screen sorted by name, whether it is exported or not.
            AvailableScreensGrid.ItemsSource = screensConfiguration.ScreenCollection.Values.OrderBy(s => s.Name).ToList();

            allScreens = screens.ToList();

            SelectedScreensGrid.ItemsSource = screens;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                screens.Clear();
                foreach (var item in allScreens)
                {
                    screens.Add(item);
                }


                SetDisplayIndex();
                DataContext = null;
                DialogResult = false;
            }
            catch
            {

            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
			// Set before closing so the Closing handler keeps the user's edits instead of
			// restoring the snapshot.
			isPreventReset = true;
            foreach (Screen screen in (DataContext as ScreensConfiguration).Screens)
            {
                // Screens are matched by Id, not by reference; a screen is flagged for export only
                // when its Id is in the selected list.
                var foundScreen = screens.FirstOrDefault(s => s.Id == screen.Id);
                screen.ShouldExportToExecutor = foundScreen != null;
            }

            SetDisplayIndex();

            e.Handled = true;
            DialogResult = true;
            Close();
        }

        private void OnCuiHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WELDATECHelpProvider.ShowIfFaceTopic("str decadhelpConfigExportDlg");
        }
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Screen checkedScreen = (sender as CheckBox).DataContext as Screen;
            // The Contains guard keeps a screen from being added twice if the event fires again
            // for it.
            if (!screens.Contains(checkedScreen))
            {
                this.screens.Add(checkedScreen);
                // A newly checked screen goes to the end; with two screens already selected, it
                // becomes third and gets index 3.
                checkedScreen.DisplayIndexInExecutor = screens.Count;
                SetDisplayIndex();
            }
            e.Handled = true;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Screen unCheckedScreen = (sender as CheckBox).DataContext as Screen;
            if (screens.Contains(unCheckedScreen))
            {
                screens.Remove(unCheckedScreen);
                // The removed screen gets index 0, and the screens that remain are renumbered
                // without a gap.
                unCheckedScreen.DisplayIndexInExecutor = 0;

                SetDisplayIndex();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Numbers the selected screens 1, 2, 3 and so on in list order; each handler that changes
        /// the list calls it so the stored indices follow the grid order.
        /// </summary>
        private void SetDisplayIndex()
        {
            int displayIndex = 1;
            foreach (Screen screen in screens)
            {
                screen.DisplayIndexInExecutor = displayIndex++;
            }
        }

        private void MoveUpButton_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedScreensGrid.SelectedCells.Count != 0)
            {
                Screen screen = SelectedScreensGrid.SelectedCells[0].Item as Screen;
                int screenIndex = screens.IndexOf(screen);

                // The first screen cannot move up. For example, with A, B, C listed and C
                // selected, Move(2, 1) gives A, C, B, which is then renumbered 1 to 3.
                if (screenIndex != 0)
                {
                    screens.Move(screenIndex, screenIndex - 1);
                    SetDisplayIndex();
                }
            }

            e.Handled = true;
        }

        private void MoveDownButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SelectedScreensGrid.SelectedCells.Count != 0)
                {
                    Screen screen = SelectedScreensGrid.SelectedCells[0].Item as Screen;
                    int screenIndex = screens.IndexOf(screen);

                    // The last screen cannot move down; any other screen swaps places with the one
                    // below it.
                    if (screenIndex != screens.Count - 1)
                    {
                        screens.Move(screenIndex, screenIndex + 1);
                        SetDisplayIndex();
                    }
                }

                e.Handled = true;
            }
            catch(Exception ex)
            {
                // Errors are logged with the declaring type's namespace as the source, and the
                // window stays open.
                PlatformDiagnosticLogger.Instance.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace,ex.Message,ex.StackTrace);
            }
        }

        private void RibbonWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs for any close not started by OK, including the title bar close button: the list
            // is refilled from the snapshot and renumbered, and the export flags are left
            // unchanged.
            if (!isPreventReset)
            {
                try
                {
                    screens.Clear();
                    foreach (var item in allScreens)
                    {
                        screens.Add(item);
                    }
                    SetDisplayIndex();
                    DataContext = null;
                    DialogResult = false;
                }
                catch
                {

                }
            }
            // Cleared so that a later close of this window instance restores the snapshot again.
            isPreventReset = false;
        }
    }

}
