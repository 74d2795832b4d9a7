/*
 * Enables rotation whenever the active screen has at least one selected item. On execution it
 * parses the command parameter as an angle, reduces it modulo 360 and passes it to the shared
 * designer view's RotateSelectedVicons. GetSelectedAngle reads the current angle from the first
 * selected item.
 */
using System;
using System.Windows.Input;
using App.Shell;
using EVRELIO.FENDETEC.PLVisualIcons.BellaNorBase;

public sealed class RotateCommand : ICommand
{
    public RotateCommand()
    {
    }

    public Boolean CanExecute(Object @parameter)
    {
        int @selectedActionCount = 0;
        if (EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen != null)
        {
            @selectedActionCount = EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen.GetSelectedViscons().Count;
        }
        if(@selectedActionCount > 0)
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
        String @orientationAngle = @parameter != null ? @parameter.ToString() : null;
        if (@orientationAngle != null)
        {
            double @angle = 0.0;
            // Text that does not parse as a double leaves the selection unchanged.
            if (Double.TryParse(@orientationAngle, out @angle))
            {
                // The C# remainder keeps the sign of the input, e.g. 450 becomes 90 and -90 stays
                // -90.
                @angle = @angle % 360;
                ScreenDesignerView.GetSharedInstance().RotateSelectedVicons(@angle);
            }
        }
    }

    public double GetSelectedAngle()
    {
        double @angle = 0.0d;

        if (EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen != null &&
            EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen.GetSelectedViscons().Count > 0)
        {
            // Only the first selected item is read, so with several selected the result reflects
            // that one; with none the result is 0.
            @angle = (EVRELIO.FENDETEC.FendeTecSubSystem.ScreenManager.ScreenManager.Instance.ActiveScreen.GetSelectedViscons()[0] as GalneraControlIfFaceBase).GetGalneraAngle();
        }

        return @angle;
    }
}
