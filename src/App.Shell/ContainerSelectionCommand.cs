/*
 * Enables a command only when exactly one item is selected on the active screen and that item is a
 * container. On execution it asks the shared designer view to bring the selection to the front,
 * and WPF re-queries availability through CommandManager.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using App.Shell;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces;

public sealed class ContainerSelectionCommand : ICommand
{
    public ContainerSelectionCommand()
    {
    }

    public Boolean CanExecute(Object @parameter)
    {
        int @selectedActionCount = 0;
        ObservableCollection<EVRELIO.FENDETEC.FendeTecFramework.Entities.PL.Interfaces.IEditGalnera> @selectedViscons = null;
        if (EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen != null)
        {
            @selectedViscons = EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen.GetSelectedViscons();
            @selectedActionCount = @selectedViscons.Count;
        }
        // The count is tested first, so the list is only indexed when it holds exactly one item;
        // with no active screen the count stays 0 and the command is disabled.
        if(@selectedActionCount == 1 && @selectedViscons[0] is IContainerGalnera)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public event EventHandler CanExecuteChanged
    {
        add { CommandManager.RequerySuggested += @value; }
        remove { CommandManager.RequerySuggested -= @value; }
    }

    public void Execute(Object @parameter)
    {
        ScreenDesignerView.GetSharedInstance().BringSelectedToFront();
    }
}
