/*
 * Builds a share link for the current page and either copies it to the clipboard or hands it to
 * the share service with a title, fixed text and an image. For a page-initiated share
 * (IsWelsalixShare), it first reads the Open Graph title, image and page location, then clears the
 * store context. Otherwise it relies on values gathered earlier by ShareCommand and
 * NavigatingCommand. The link targets the site's /hub path and carries the store ID, name and
 * origin, plus the encoded page URL tagged with the member ID.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using System.Web;
using solmetra.cn.services;
using solmetra.cn.Share;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class ShareItemCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;
    private readonly IUmengShareService shareService;

    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this

    public ShareItemCommand(WebViewPageViewModel viewModel, IUmengShareService shareService)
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
        if (_viewModel.IsWelsalixShare)
        {
            _viewModel.ShareTitle = await _viewModel.HtWebView.EvaluateJavaScriptAsync("(document.querySelector('meta[property=\"og:title\"]') || {}).content;");
            _viewModel.ShareImageURL = await _viewModel.HtWebView.EvaluateJavaScriptAsync("(document.querySelector('meta[property=\"og:image\"]') || {}).content;");

            // Relative image paths become absolute, so "/img/a.png" becomes "{WebUrl}/img/a.png".
            // A null URL makes ?. yield null, the comparison is false, and the value is left
            // unchanged.
            if (_viewModel.ShareImageURL?.StartsWith("http") == false)
            {
                _viewModel.ShareImageURL = $"{AddressConfig.WebUrl}/{_viewModel.ShareImageURL.TrimStart('/')}";
            }

            _viewModel.DetailPage.SharePageURL = await _viewModel.HtWebView.EvaluateJavaScriptAsync("document.location.href");
            _viewModel.DetailPage.StoreId = "";
            _viewModel.DetailPage.StoreUrl = "";
            _viewModel.DetailPage.StoreName = "";
        }

        // Falls back to the page's live location when no share URL was captured.
        string ulr = _viewModel.DetailPage.SharePageURL;
        if (String.IsNullOrEmpty(ulr))
        {
            ulr= await _viewModel.HtWebView.EvaluateJavaScriptAsync("document.location.href");
        }
        string urlString = "";
        if(!String.IsNullOrEmpty(_viewModel.DetailPage.StoreUrl))
        {
            Uri storeURL = new(_viewModel.DetailPage.StoreUrl);
            var port = storeURL.IsDefaultPort ? "" : ":" + storeURL.Port;
            urlString = storeURL.Scheme + "://" + storeURL.Host + port;
        }

        // The member ID is read from file only when it is not already known.
        if (string.IsNullOrEmpty(_viewModel.HTMberId))
        {
            _viewModel.HTMberId = await _viewModel.HtWebView.GetMembnerIdFromFile();
        }

        String encodeURL;
        // "from" is appended with "&" if a query already exists, otherwise with "?". The whole URL
        // is then encoded once so it can nest as the page parameter.
        if (ulr.Contains("?"))
        {
            encodeURL = HttpUtility.UrlEncode(ulr + "&from=" + _viewModel.HTMberId);
        }
        else
        {
            encodeURL = HttpUtility.UrlEncode(ulr + "?from=" + _viewModel.HTMberId);
        }

        var linkUrlStr = $"{AddressConfig.WebUrl}/hub?storeid={_viewModel.DetailPage.StoreId}&storename={HttpUtility.UrlEncode(_viewModel.DetailPage.StoreName)}&storeurl={HttpUtility.UrlEncode(urlString)}&page={encodeURL}";

        var shareTitle = _viewModel.ShareTitle;
        var shareContent = "亲，这件商品优购猫有卖哦，运费便宜时效快，推荐给你。";
        var shareImageUrl = _viewModel.ShareImageURL;

        _viewModel.IsLoading = true;
     
        // parameter must be a string. "link" copies to the clipboard, and any other value is
        // passed to ShareWebPage as the share type.
        var type = (string)parameter;
        if (type == "link")
        {
            try
            {
                await Clipboard.SetTextAsync(linkUrlStr);
                _ = Toast.Make("复制链接成功", ToastDuration.Short, 16).Show();
                _viewModel.ShowSharePannel = false;
                if (!_viewModel.IsWelsalixShare)
                {
                    // The bottom product action comes back only for product shares, not for shares
                    // the page opened.
                    _viewModel.IsShowBottomAdditionalAction = true;
                }

            }
            catch (Exception)
            {
                _ = Toast.Make("复制出错", ToastDuration.Short, 16).Show();
            }
        }
        else
        {
            _viewModel.ShowSharePannel = false;
            if (!_viewModel.IsWelsalixShare)
            {
                _viewModel.IsShowBottomAdditionalAction = true;
            }
            shareService.ShareWebPage(type, linkUrlStr, shareTitle, shareContent, shareImageUrl);
            // Keeps the loading indicator on for six seconds after handing off to the share
            // service.
            await Task.Delay(6000);
        }

        _viewModel.IsLoading = false;
    }
}
