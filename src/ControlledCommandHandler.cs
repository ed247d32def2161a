using System;
using System.Windows.Input;

/// <summary>
/// Handles a click on a CustomRibbonButton, which the ribbon passes as the parameter.
/// </summary>
public class ControlledCommandHandler : ICommand
{
    private readonly CommandType _type;

    public ControlledCommandHandler(CommandType type)
    {
        _type = type;
    }

    public event EventHandler CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object parameter)
    {
        return true;
    }

    /// <summary>
    /// For Other, the host runs the command registered under the button's CommandId.
    /// </summary>
    public void Execute(object parameter)
    {
        CustomRibbonButton button = parameter as CustomRibbonButton;
        if (_type == CommandType.Other && button != null)
            RibbonUIManaged.RibbonUIManaged.invokeExternalCommand(button.CommandId);
    }
}
