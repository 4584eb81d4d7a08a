/*
 * Shows the cart manual panel. The parameter is only cast to WebNavigatedEventArgs and discarded,
 * so a non-null argument of any other type throws InvalidCastException.
 */
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class ShowCartManualCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;
    public ShowCartManualCommand(WebViewPageViewModel viewModel)
    {
        _viewModel = viewModel;

    }
    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this

    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public async void Execute(object? parameter)
    {
        _ = (WebNavigatedEventArgs?)parameter;
        _viewModel.ShowCartManualPannel = true;
    }
}
