/*
 * Switches the web view to the URL given as the tab's string parameter. It first clears the
 * detail-page URL and hides the add-to-cart popup so that state read by the share commands does
 * not carry over from the previous page.
 */
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class TabSelectedCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;

    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this

    public TabSelectedCommand(WebViewPageViewModel viewModel)
    {
        _viewModel = viewModel;
    }
    
    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public async void Execute(object? parameter)
    {
        var url = (string)parameter;

        _viewModel.DetailPage.PageURL = "";

        _viewModel.ShowAddCartSuccessPopup = false;

        _viewModel.CurrentURL = new UrlWebViewSource { Url = url };
    }
}
