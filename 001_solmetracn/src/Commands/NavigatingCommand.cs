/*
 * Decides what happens when the embedded web view is about to navigate. PreCheck gives a quick
 * synchronous verdict on whether a URL may load normally. Execute intercepts app-specific schemes
 * and marker paths, cancelling them through the event args. It also updates the view-model flags
 * that drive the top bar, share panel, cart wizard and bottom product action. When a store_ link
 * is tapped it reads store metadata from hidden inputs on the page, and it later marks a store's
 * product-detail pages by keyword. A background loop started in the constructor calls two
 * address-changing methods on the web view every five seconds and swallows any exception so the
 * loop keeps running.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Messaging;
using System.Text.RegularExpressions;
using solmetra.cn.services;
using solmetra.cn.Share;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class NavigatingCommand
{
    private WebViewPageViewModel _viewModel;
    private readonly IUmengShareService _umengShareService;
    private readonly WebViewPaymentHandler _paymentHandler;

    public NavigatingCommand(
        WebViewPageViewModel viewModel,
        IUmengShareService umengShareService,
        IServiceProvider serviceProvider)
    {
        _viewModel = viewModel;
        _umengShareService = umengShareService;
        // Built once from the service provider; Execute uses it only for mclient.alipay.com URLs.
        _paymentHandler = new WebViewPaymentHandler(serviceProvider);
        
        // The task is discarded rather than awaited and the loop has no exit condition, so it runs
        // for as long as the process does.
        _ = Task.Run(async () =>
        {
            while (true)
            {
                try
                {
                    // The delay comes before each pair of calls, so the first call happens five
                    // seconds after construction.
                    await Task.Delay(5000);
                    _viewModel.HtWebView.ChangeAddressMacys();
                    _viewModel.HtWebView.ChangeAddress();
                }
                catch (Exception ex)
                {

                }
            }
        });

    }

    public event EventHandler? CanExecuteChanged;

    private DateTime lastClickTime = DateTime.Now;

    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public bool PreCheck(Microsoft.Maui.Controls.WebNavigatingEventArgs parameter)
    {
        // The alert script is injected on every check, before any verdict is given.
        _viewModel.HtWebView.InjextAlertJs();

        var redirectUrl = parameter.Url;
        // The first pattern is the app's own scheme, built from AddressConfig.WebHost.
        string[] patterns = [$"{AddressConfig.WebHost}://page=", "sinaweibo:", "alipays:", "openbrowser:", "weixin:", "cart/add-to-cart", "alertmessage", "/wechatprocess", "/share/close", "/share/open", "/sina_app_loginprocess"];

        if (patterns.Any(r => redirectUrl.Contains(r)))
        {
            if (!redirectUrl.StartsWith("https://wx.tenpay.com"))
            {
                return false;
            }
        }

        // Store links such as "store_42" are rejected whatever host they are on, because Execute
        // handles them itself.
        Match match = Regex.Match(redirectUrl, @"store_(\d+)");
        // 检查匹配是否成功
        if (match.Success)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Works as an ordered chain. The first branch that matches usually sets parameter.Cancel and
    /// returns false. True is returned only when the URL falls through to a normal load. The order
    /// matters: for example, an add-to-cart URL is handled before the site-URL branch can clear the
    /// store context.
    /// </summary>
    public async Task<bool> Execute(Microsoft.Maui.Controls.WebNavigatingEventArgs parameter)
    {
        _viewModel.HtWebView.InjextAlertJs();

        var redirectUrl = parameter.Url;

        // Reset on every navigation; the mp.weixin.qq.com branch hides the button again.
        _viewModel.IsShowFavoriteButton = true;

        // These top-bar flags are set before the ignore check, so they change even for URLs that
        // are then cancelled as ignored.
        if (redirectUrl.Contains("amazon") || redirectUrl.Contains("macy"))
        {
            _viewModel.IsShowTopBar = true;
        }
        if (redirectUrl.Contains("mp.weixin.qq.com"))
        {
            _viewModel.IsShowTopBar = true;
            _viewModel.IsShowFavoriteButton = false;
        }

        if (_viewModel.IsInIgnoreURLs(redirectUrl))
        {
            parameter.Cancel = true;
            return false;
        }

        // Hidden for every URL that is not ignored.
        _viewModel.IsUploadActionVisable = false;

        if (redirectUrl.Contains("cart/add-to-cart"))
        {
            parameter.Cancel = true;

            _viewModel.IsShowCartWizard = true;
            _viewModel.IsLoading = false;
            return false;
        }

        if (redirectUrl.Contains("alertmessage"))
        {
            parameter.Cancel = true;
            // The toast text is everything after the first "m=", URL-unescaped. For example,
            // "...alertmessage?m=Hello%20World" shows "Hello World". If "m=" is absent, IndexOf
            // gives -1, so Substring(1) shows the whole URL minus its first character.
            await Toast.Make(Uri.UnescapeDataString(redirectUrl.Substring(redirectUrl.IndexOf("m=") + 2)), ToastDuration.Short, 14).Show();
            return false;
        }

        if (redirectUrl.Contains("/wechatprocess"))
        {
            parameter.Cancel = true;
            // A new LoginCommand is created for each request, with "wechat" here and "sina" in the
            // Sina branch.
            var command = new LoginCommand(_viewModel, _umengShareService);
            command.Execute("wechat");
            return false;
        }

        if (redirectUrl.Contains("/share/close"))
        {
            parameter.Cancel = true;
            _viewModel.IsWelsalixShare = false;
            _viewModel.ShowSharePannel = false;
            return false;
        }
        if (redirectUrl.Contains("/share/open"))
        {
            // Share items are filled before the panel is shown. Setting IsWelsalixShare makes
            // ShareItemCommand read the title and image from the current page's meta tags.
            _viewModel.HtSharePannel.SetShareItems(_umengShareService);

            parameter.Cancel = true;
            _viewModel.IsWelsalixShare = true;
            _viewModel.ShowSharePannel = true;
            return false;
        }
        if (redirectUrl.Contains("/sina_app_loginprocess"))
        {
            parameter.Cancel = true;
            var command = new LoginCommand(_viewModel, _umengShareService);
            command.Execute("sina");
            return false;
        }

        // Navigating to the site's own pages (trailing slashes trimmed before the prefix test)
        // clears the store context. This stops later goods-page detection and sharing from using
        // the previous store. The member ID is then refreshed from cookies, and the navigation is
        // not cancelled.
        if ((redirectUrl.TrimEnd('/')).StartsWith(AddressConfig.WebUrl) && !redirectUrl.Contains("cart/add-to-cart"))
        {
            _viewModel.DetailPage.StoreId = "";
            _viewModel.DetailPage.StoreUrl = "";
            _viewModel.DetailPage.PageURL = "";

            await _viewModel.GetMemberIDfromCookie();
        }
        // Cookies are cleared, but the chain continues and the logout page still loads.
        if(redirectUrl.Contains(AddressConfig.WebHost + "/logout"))
        {
            _viewModel.HtWebView.ClearCookies();
        }
        if (redirectUrl.StartsWith($"{AddressConfig.WebHost}://page="))
        {
            // The app scheme is rewritten to a site URL, so "{WebHost}://page=store/1" becomes
            // "{WebUrl}/store/1". That URL is loaded through CurrentURL while the original
            // navigation is cancelled.
            redirectUrl = redirectUrl.Replace($"{AddressConfig.WebHost}://page=", AddressConfig.WebUrl + "/");
            _viewModel.CurrentURL = new UrlWebViewSource { Url = redirectUrl };
            parameter.Cancel = true;
            return false;
        }

        if (redirectUrl.Contains("mclient.alipay.com"))
        {
            // Cancellation is set only after the payment handler's task completes.
            await _paymentHandler.TryHandleUrlAsync(redirectUrl);
            parameter.Cancel = true;
            return false;
        }

        // "sinaweibo:" may appear anywhere in the URL, while "weixin:" must be the prefix. The
        // loading indicator stays on for about three seconds whether or not the launch succeeds.
        if (redirectUrl.Contains("sinaweibo:") || redirectUrl.StartsWith("weixin:"))
        {
            _viewModel.IsLoading = true;
            parameter.Cancel = true;
            try
            {

                await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(redirectUrl);
                await Task.Delay(3000);
                _viewModel.IsLoading = false;
            }
            catch
            {
                await Task.Delay(3000);
                _viewModel.IsLoading = false;
            }
            return false;
        }

        if (redirectUrl.Contains("openbrowser:"))
        {
            try
            {
                await Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(redirectUrl.Replace("openbrowser://", "").Replace("https//", "https://"));
                await Task.Delay(3000);
                _viewModel.IsLoading = false;
            }
            catch (Exception ex)
            {
                await Task.Delay(3000);
                _viewModel.IsLoading = false;
            }
            parameter.Cancel = true;
            return false;
        }

        // The captured digits select hidden inputs with a matching suffix: for "store_42" the
        // script reads htSsnId_42, storeId_42, storeName_42 and so on.
        Match match = Regex.Match(redirectUrl, @"store_(\d+)");

        // 检查匹配是否成功
        if (match.Success)
        {
            _viewModel.IsLoading = true;
            parameter.Cancel = true;
            var storeid = match.Groups[1].Value;
            var storeId = int.Parse(storeid);
            _viewModel.HTSsnId = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('htSsnId_{storeId}').value;");
            _viewModel.DetailPage.StoreId = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('storeId_{storeId}').value;");
            var storeName = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('storeName_{storeId}').value;");
            _viewModel.DetailPage.StoreName = storeName;
            var storeUrl = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('storeUrl_{storeId}').value;");
            // The store counts as a favorite only when the bkmk input's value is exactly "Y".
            _viewModel.DetailPage.IsFavorite = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('bkmk_{storeId}').value;") == "Y";
            _viewModel.DetailPage.URLKeyWord = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('prdctDtlsUrlWord_{storeId}').value;");
            _viewModel.DetailPage.PrdctDtlsSlctrType = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('prdctDtlsSlctrType_{storeId}').value;");
            _viewModel.DetailPage.PrdctDtlsSlctrValue = await _viewModel.HtWebView.EvaluateJavaScriptAsync($"document.getElementById('prdctDtlsSlctrValue_{storeId}').value;");
            _viewModel.DetailPage.StoreUrl = storeUrl;
            // With a store URL the view navigates there, uses the store name as the title and
            // leaves IsLoading on. Without one, loading is cleared and nothing loads.
            if (!string.IsNullOrEmpty(storeUrl))
            {
                _viewModel.PageTitle = storeName;
                _viewModel.CurrentURL = new UrlWebViewSource { Url = storeUrl };
                return false;
            }
            _viewModel.IsLoading = false;
            return false;
        }

        // If the page is already at the target location, the navigation is cancelled rather than
        // reloaded.
        if (!String.IsNullOrEmpty(redirectUrl))
        {
            var location = await _viewModel.GetLocation();
            if (location.Equals(redirectUrl))
            {
                parameter.Cancel = true;
                return false;
            }
        }

        // Loading is shown and OnNavigatingMessage is broadcast only when the target differs from
        // CurrentURL.
        if (_viewModel.CurrentURL.Url != redirectUrl)
        {
            _viewModel.IsLoading = true;
            WeakReferenceMessenger.Default.Send(new OnNavigatingMessage(redirectUrl));
        }

        // On the site's own pages the top bar and bottom action are hidden. On external pages the
        // top bar appears only while a store context is set.
        if (redirectUrl.StartsWith(AddressConfig.WebUrl))
        {
            _viewModel.IsShowTopBar = false;
            _viewModel.IsShowBottomAdditionalAction = false;
        }
        else
        {
            if (!string.IsNullOrEmpty(_viewModel.DetailPage.StoreId))
            {
                _viewModel.IsShowTopBar = true;
            }
        }


        _viewModel.PageURL = redirectUrl;

        bool IsGoodsPage = !redirectUrl.StartsWith(AddressConfig.WebUrl) && !string.IsNullOrEmpty(_viewModel.DetailPage.StoreUrl) && redirectUrl.StartsWith(_viewModel.DetailPage.StoreUrl);
        _viewModel.DetailPage.NeedCheck = IsGoodsPage || _viewModel.DetailPage.DirectlyOpen;

        if (_viewModel.DetailPage.NeedCheck)
        {
            // Is Goods Page, Check if Page is detail page by keyword and selector
            if (redirectUrl.Contains("amazon"))
            {
                // Amazon detail pages are recognised by "/dp/". After two seconds the bottom
                // action appears, but only if NeedCheck is still true, because a later navigation
                // may have cleared it.
                if (!redirectUrl.Contains("/dp/"))
                {
                    _viewModel.DetailPage.PageURL = "";
                    _viewModel.IsShowBottomAdditionalAction = false;
                }
                else
                {
                    _viewModel.DetailPage.PageURL = redirectUrl;
                    _ = Task.Run(async () =>
                    {
                        await Task.Delay(2000);
                        if (_viewModel.DetailPage.NeedCheck)
                        {
                            _viewModel.IsShowBottomAdditionalAction = true;
                        }
                    });
                }
            }
            else
            {
                // Uses the keyword scraped from the store's hidden input. If URLKeyWord is empty,
                // Contains("") is true, so every page under the store counts as a detail page.
                if (!redirectUrl.Contains(_viewModel.DetailPage.URLKeyWord))
                {
                    _viewModel.DetailPage.PageURL = "";
                    _viewModel.IsShowBottomAdditionalAction = false;
                }
                else
                {
                    _viewModel.DetailPage.PageURL = redirectUrl;
                    _ = Task.Run(async () =>
                    {
                        await Task.Delay(1000);
                        if (_viewModel.DetailPage.NeedCheck)
                        {
                            _viewModel.HtWebView.InjectJs();
                            _viewModel.IsShowTopBar = true;
                            _viewModel.IsShowBottomAdditionalAction = true;
                        }
                    });
                }
            }
            // A second, unconditional injection runs one second later for every checked page,
            // including non-detail ones.
            _ = Task.Run(async () =>
            {
                await Task.Delay(1000);
                _viewModel.HtWebView.InjectJs();
            });
        }
        else
        {
            _viewModel.IsShowBottomAdditionalAction = false;
        }
        // The share panel is closed on every navigation that reaches a normal load.
        _viewModel.IsWelsalixShare = false;
        _viewModel.ShowSharePannel = false;
        return true;
    }

}
