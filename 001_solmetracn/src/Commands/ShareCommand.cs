/*
 * Opens the share panel for the current product page and hides the bottom action while the panel
 * is open. It fills ShareTitle and ShareImageURL by running JavaScript in the page. Amazon's title
 * and main-image elements are used for Amazon URLs, and Open Graph meta tags for everything else.
 * ShareItemCommand later reads these values.
 */
using solmetra.cn.Share;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class ShareCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;
    private readonly IUmengShareService shareService;

    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this

    public ShareCommand(WebViewPageViewModel viewModel, IUmengShareService shareService)
    {
        _viewModel = viewModel;
        this.shareService = shareService;
    }
    
    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public async void Execute(object? parameter)
    {
        _viewModel.HtSharePannel.SetShareItems(shareService);
        _viewModel.ShowSharePannel = true;
        _viewModel.IsShowBottomAdditionalAction = false;

        // Branches on DetailPage.PageURL, which NavigatingCommand sets only on recognised detail
        // pages and clears elsewhere.
        if (_viewModel.DetailPage.PageURL.Contains("amazon"))
        {
            _viewModel.ShareTitle = await _viewModel.HtWebView.EvaluateJavaScriptAsync("document.getElementById('title').innerText;");
            _viewModel.ShareImageURL = await _viewModel.HtWebView.EvaluateJavaScriptAsync("document.getElementById('main-image').dataset.midresReplacement;");
            
        }
        else
        {
            // The "|| {}" fallback yields undefined rather than a script error when the meta tag
            // is absent.
            _viewModel.ShareTitle = await _viewModel.HtWebView.EvaluateJavaScriptAsync(" (document.querySelector('meta[property=\"og:title\"]') || {}).content;");
            _viewModel.ShareImageURL = await _viewModel.HtWebView.EvaluateJavaScriptAsync("(document.querySelector('meta[property=\"og:image\"]') || {}).content;");
        }
    }
}
