/*
 * Goes back one page when the web view has history, then broadcasts a LoadingTimeOutMessage
 * carrying the web view's Source URL. CanExecute mirrors CanGoBack, and RaiseCanExecuteChanged
 * lets the owner tell bound controls to query it again.
 */
using CommunityToolkit.Mvvm.Messaging;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class OnTopbarBackButtonCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;

    public event EventHandler? CanExecuteChanged;

    public OnTopbarBackButtonCommand(WebViewPageViewModel viewModel)
    {
        _viewModel = viewModel;
    }
    
    public bool CanExecute(object? parameter)
    {
        return _viewModel.HtWebView.CanGoBack;
    }

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    public void Execute(object? parameter)
    {
        if (_viewModel.HtWebView.CanGoBack)
        {
            _viewModel.HtWebView.GoBack();
            // Source is read right after GoBack and cast to UrlWebViewSource; a source of any
            // other type makes the cast throw.
            WeakReferenceMessenger.Default.Send(new LoadingTimeOutMessage(((UrlWebViewSource)_viewModel.HtWebView.Source).Url));
        }
    }
}
