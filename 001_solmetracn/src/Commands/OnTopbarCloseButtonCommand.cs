/*
 * Closes the add-to-cart success popup and points the web view back at the site's /store page by
 * assigning a new UrlWebViewSource to CurrentURL.
 */
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class OnTopbarCloseButtonCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;

    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this

    public OnTopbarCloseButtonCommand(WebViewPageViewModel viewModel)
    {
        _viewModel = viewModel;
    }
    
    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public void Execute(object? parameter)
    {
        _viewModel.ShowAddCartSuccessPopup = false;

        _viewModel.CurrentURL = new UrlWebViewSource { Url = AddressConfig.WebUrl + "/store" };
    }
}
