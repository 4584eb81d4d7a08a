/*
 * Hosts the app's main web view and connects it to its view model, the messenger, and the push and
 * share services. The constructor hands the web view and share panel to the view model and
 * subscribes to messages that tint the favorite icon, replay a start-up URL, animate the loading
 * bar and toast API errors. Navigation goes through GoToURL or GoToWebURL, which set the view
 * model's CurrentURL. The Navigating handler then cancels Alipay client redirects and repeated
 * loads of PageURL, and toggles the privacy popup. Consent stored in Preferences gates both that
 * popup and the start of the push and share services.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Messaging;
using static Microsoft.Maui.ApplicationModel.Permissions;
using solmetra.cn.ViewModels;
using solmetra.cn.Push;
using solmetra.cn.Share;
using WebView = solmetra.cn.HTWebView;

namespace solmetra.cn;

public partial class WebViewPage : ContentPage
{

    private WebViewPageViewModel _webViewPageViewModel;
    private IPushService pushService;
    /// <summary>
    /// Counts back-to-back navigations to the current PageURL; WebView_Navigatting resets it to 0
    /// whenever a different URL is requested.
    /// </summary>
    public int loadTimes = 0;
    private IUmengShareService _umengShareService;
    public WebViewPage(WebViewPageViewModel webViewPageViewModel, IPushService _pushService, IUmengShareService umengShareService)
    {
        InitializeComponent();
        webView.Navigating += WebView_Navigatting;
        webView.Navigated += WebView_Navigated;
        pushService = _pushService;
        webViewPageViewModel.SetWebView(webView);
        webViewPageViewModel.SetSharePannel(sharePannel);
        _webViewPageViewModel = webViewPageViewModel;
        BindingContext = webViewPageViewModel;
        // WeakReferenceMessenger holds only a weak reference to this page, so these subscriptions
        // do not keep the page alive.
        WeakReferenceMessenger.Default.Register<SetFavoriteColorMessage>(this, async (r, m) =>
        {
            SetFavoriteColor(m.Value);
        });
        WeakReferenceMessenger.Default.Register<AndroidStartUpURLMessage>(this, async (r, m) =>
        {
            HandleAndroidStartUp();
        });
        WeakReferenceMessenger.Default.Register<LoadingProgressMessage>(this, async (r, m) =>
        {
            if (m.Value)
            {
                // Starts at 0.1 so the bar is visible at once, then eases toward full over 8000
                // ms; a false message sets it back to empty.
                loadingProgress.Progress = 0.1;
                await loadingProgress.ProgressTo(1, 8000, Easing.SinIn);
            }
            else
            {
                loadingProgress.Progress = 0;
            }
        });
        WeakReferenceMessenger.Default.Register<WebAPIErrorMessage>(this, async (r, m) =>
        {
            var toast = Toast.Make("接口请求错误" + m.Value, ToastDuration.Long);
            toast.Show();
        });
        _umengShareService = umengShareService;
    }


    private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
    }
    public void GoToWebURL(string URL)
    {
        WeakReferenceMessenger.Default.Send(new CheckManualCartWebViewLogin(""));
        if (!URL.StartsWith("http"))
        {
            URL = "https://" + URL;
        }
        _webViewPageViewModel.CurrentURL = new UrlWebViewSource { Url = URL };
    }
    public void GoToURL(string URL, string storeId, string storeName, string storeUrl)
    {
        WeakReferenceMessenger.Default.Send(new CheckManualCartWebViewLogin(""));
        if (!URL.StartsWith("http"))
        {
            URL = "https://" + URL;
        }
        _webViewPageViewModel.CurrentURL = new UrlWebViewSource { Url = URL };
        // Unlike GoToWebURL, this also records PageURL, which the Navigating handler compares
        // against to stop reload loops, and fills the store details used by the top bar and
        // favorite button.
        _webViewPageViewModel.IsLoading = true;
        _webViewPageViewModel.PageURL = URL;
        _webViewPageViewModel.DetailPage.StoreId = storeId;
        _webViewPageViewModel.DetailPage.StoreName = storeName;
        _webViewPageViewModel.PageTitle = storeName;
        _webViewPageViewModel.DetailPage.StoreUrl = storeUrl;
        _webViewPageViewModel.DetailPage.DirectlyOpen = true;
        _webViewPageViewModel.DetailPage.PageURL = URL;
        _webViewPageViewModel.IsShowTopBar = true;
        _webViewPageViewModel.DetailPage.URLKeyWord = "";
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Sent before start-up handling, so the message carries the URL shown before any pending
        // start-up navigation replaces it.
        WeakReferenceMessenger.Default.Send<AfterPageAppearMessage>(new AfterPageAppearMessage(_webViewPageViewModel.CurrentURL.Url));
        HandleAndroidStartUp();
        if (!Preferences.Get("AgreedToPrivacyPolicy", false))
        {
            _webViewPageViewModel.ShowPrivacyAgreePopup = true;
        }
    }
    public void HandleAndroidStartUp()
    {
        if (!string.IsNullOrEmpty(App.StartURL))
        {
            if (!string.IsNullOrEmpty(App.StoreName))
            {
                GoToURL(App.StartURL, App.StoreId, App.StoreName, App.StoreURL);
            }
            else
            {
                GoToWebURL(App.StartURL);
            }
            // Clearing StartURL makes the start-up link run once, even though both OnAppearing and
            // AndroidStartUpURLMessage call this method.
            App.StartURL = "";
            App.StoreName = "";
        }
    }
    /// <summary>
    /// Milliseconds after the toast finishes during which a second back press quits the app.
    /// </summary>
    private const int DOUBLE_BACK_TO_EXIT_DELAY = 800;
    private bool _doubleBackToExitPressedOnce = false;

    protected override bool OnBackButtonPressed()
    {
        _webViewPageViewModel.ShowSharePannel = false;
        _webViewPageViewModel.IsWelsalixShare = false;
        _webViewPageViewModel.IsShowBottomAdditionalAction = false;
        // A second back press inside the delay window exits, once the cookies are saved.
        if (_doubleBackToExitPressedOnce)
        {
            // Cookies are saved before quitting so the web session survives a restart.
            Dispatcher.Dispatch(async () =>
            {
                await webView.SaveCookiesToLocalStoreAsync();
                Microsoft.Maui.Controls.Application.Current?.Quit();
                System.Environment.Exit(0);
            });
            return true;
        }
        // The first press still navigates back in the web history when it can, and it also arms
        // the exit window.
        if (webView.CanGoBack)
        {
            webView.GoBack();
        }
        _doubleBackToExitPressedOnce = true;
        // The flag is cleared only after the toast's Show completes and the delay elapses, so the
        // window is the toast time plus 800 ms.
        Dispatcher.Dispatch(async () =>
        {
            await Toast.Make("再按一次退出应用", ToastDuration.Short, 16).Show();
            await Task.Delay(DOUBLE_BACK_TO_EXIT_DELAY);
            _doubleBackToExitPressedOnce = false;
        });
        return true;
    }
    public void SetFavoriteColor(bool isFavorite)
    {
        if (isFavorite)
        {
            // Tint for a favorited store; the else branch gives the unfavorited tint, driven by
            // SetFavoriteColorMessage.
            favoriteImage.TintColor = Color.FromArgb("#FBA628");
        }
        else
        {
            favoriteImage.TintColor = Color.FromArgb("#DCDCDC");
        }
    }
    private void ImageButton_Clicked(object sender, EventArgs e)
    {

    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        _webViewPageViewModel.IsShowCartWizard = false;
    }

    private void ImageButton_Clicked_1(object sender, EventArgs e)
    {
        // Slides the manual panel off-screen by the window size and brings the small button into
        // view at (0, -45); the animations are not awaited, so they run together.
        manualPannel.TranslateTo(this.Window.Width, this.Window.Height);
        _webViewPageViewModel.ShowCartManualBottomButton = true;
        bottomCartManualButton.TranslateTo(0, -45);
    }
    private void bottomCartManualButton_Clicked(object sender, EventArgs e)
    {
        // Reverses the move above: the panel returns to its origin and the button shifts 35 units
        // right.
        manualPannel.TranslateTo(0, 0);
        bottomCartManualButton.TranslateTo(35, -45);
    }
    private void OnTopBack_Clicked(object sender, EventArgs e)

    {
        if (webView.CanGoBack)
        {
            webView.GoBack();
            _webViewPageViewModel.IsShowBottomAdditionalAction = false;
            // Clearing PageURL turns off the reload-loop check in WebView_Navigatting until
            // GoToURL sets a new one.
            _webViewPageViewModel.PageURL = "";
            _webViewPageViewModel.ShowAddCartSuccessPopup = false;
        }
    }
    private void btnContinueShoping_Clicked(object sender, EventArgs e)
    {
        _webViewPageViewModel.ShowAddCartSuccessPopup = false;
    }

    private void btnGotoCart_Clicked(object sender, EventArgs e)
    {
        _webViewPageViewModel.ShowAddCartSuccessPopup = false;
        _webViewPageViewModel.PageURL = "";
        _webViewPageViewModel.CurrentURL = new UrlWebViewSource { Url = AddressConfig.WebUrl + "/cart" };
    }
    private async void favoriteImage_Clicked(object sender, EventArgs e)
    {
        try
        {
            // Pulses the button to 1.3x and back, 250 ms each, before the favorite toggle runs.
            await btnFav.ScaleTo(1.3, 250);
            await btnFav.ScaleTo(1, 250);
            if (_webViewPageViewModel.DetailPage.IsFavorite)
            {
                _webViewPageViewModel.RemoveStoreFavoriteCommand.Execute(null);
            }
            else
            {
                _webViewPageViewModel.AddStoreFavoriteCommand.Execute(null);
            }
        }
        catch (Exception ex)
        {
            var toast = Toast.Make(ex.Message, ToastDuration.Long);
            await toast.Show();
        }
    }
    private void OnAgreeClicked(object sender, EventArgs e)
    {
        // Persisting consent stops both OnAppearing and WebView_Navigatting from showing the popup
        // again.
        Preferences.Set("AgreedToPrivacyPolicy", true);
        _webViewPageViewModel.ShowPrivacyAgreePopup = false;
        // 用户同意后处理隐私数据的逻辑
        Task.Run(() =>
        {
            pushService.Initialize();
            pushService.Register();
            _umengShareService.Initialize();
        });
    }

    private void OnCancelClicked(object sender, EventArgs e)
    {
        System.Environment.Exit(0);
    }
    private void HTWebView_Navigating(object sender, WebNavigatingEventArgs e)
    {
        string url = e.Url;

        // Only exact matches on the two policy URLs are cancelled and reloaded through GoToWebURL,
        // which sets the view model's CurrentURL.
        if (url == (AddressConfig.WebUrl + "/policies/privacy") || url == (AddressConfig.WebUrl + "/policies/terms"))
        {
            // 阻止 HTWebView 加载此页面
            e.Cancel = true;
            GoToWebURL(url);
        }
    }
    private void HTWebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        
    }
    private async void WebView_Navigatting(object sender, WebNavigatingEventArgs e)
    {
        var navigationUrl = e.Url.TrimEnd('/');
        var pageUrl = _webViewPageViewModel.PageURL.TrimEnd('/');
        if(navigationUrl.Contains("mclient.alipay.com"))
        {
            e.Cancel = true;
            return;
        }
        // When either URL is empty, the counter is left untouched and nothing is cancelled here.
        if (!string.IsNullOrEmpty(navigationUrl) && !string.IsNullOrEmpty(pageUrl))
        {
            if (pageUrl.Equals(navigationUrl))
            {
                // Trace: loads of the same page raise loadTimes 0→1→2→3; the fourth is cancelled,
                // and the counter stays at 3, so later repeats are cancelled too until another URL
                // resets it.
                if (loadTimes > 2)
                {
                    e.Cancel = true;
                    return;
                }
                loadTimes++;
            }
            else
            {
                loadTimes = 0;
            }
        }
        // The popup is hidden on the policy pages so they can be read before agreeing; any other
        // page shows it again while consent is missing.
        if(e.Url.Contains(AddressConfig.WebHost + "/policies/terms") || e.Url.Contains(AddressConfig.WebUrl + "/policies/privacy"))
        {
            _webViewPageViewModel.ShowPrivacyAgreePopup = false;
        }
        else
        {
            _webViewPageViewModel.ShowPrivacyAgreePopup = !Preferences.Get("AgreedToPrivacyPolicy", false);
        }
    }
}
