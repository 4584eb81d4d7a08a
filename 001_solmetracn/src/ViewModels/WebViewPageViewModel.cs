/*
 * Drives the main web view page. It owns the bindable flags for loading, popups, bars, share and
 * cart panels, and passes itself to each command object in the constructor, so the commands read
 * and change this shared state. SetWebView must run before anything that evaluates script, since
 * GetHTMLDocument, GetLocation and GetMemberIDfromCookie dereference HtWebView; it also hands the
 * same view to DetailPage. Navigation events from the view go to NavigatingCommand and
 * NavigatedCommand, while tab-click and login-success messages replace CurrentURL to navigate.
 * Setting IsLoading to true starts a watcher that clears it after nine seconds of loading.
 */
using System.Reflection;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using System.Text.RegularExpressions;
using solmetra.cn.Commands;
using solmetra.cn.Controls;
using solmetra.cn.Push;
using solmetra.cn.services;
using solmetra.cn.Share;



namespace solmetra.cn.ViewModels
{
    public class WebViewPageViewModel : ObservableObject
    {
        /// <summary>
        /// Public fields set through SetWebView and SetSharePannel; they are not bindable and raise
        /// no notification.
        /// </summary>
        public HTWebView HtWebView;
        public SharePannel HtSharePannel;

        /// <summary>
        /// The first page loads with an appstartup=1 query appended to the site root, which marks
        /// the launch load.
        /// </summary>
        private UrlWebViewSource _currentURL = new UrlWebViewSource { Url = AddressConfig.WebUrl + "?appstartup=1" };
        private string _htmlContent;
        private bool _isTranslationEnabled;
        private bool _isLoading;
        private double _loadingProgress;
        private bool _showPrivacyAgreePopup;
        private bool _showPrivacyAgreePopupLoading;
        private bool _isShowCartWizard;
        private bool _isUploadActionVisable;
        private bool _isShowBottomAdditionalAction;
        private bool _isShowTopBar;
        private bool _isShowFavoriteButton = true;
        private string _pageTitle;
        private bool _sharePannel;
        private bool isWelsalixShare;
        private string _cartManuralURL = $"{AddressConfig.WebUrl}/cart_manual";
        private bool _showcartManualPannel;
        private bool _showCartManualBottomButton;
        private bool _showAddCartSuccessPopup;
        private bool _ShowPopup;
        private CustomLoadingViewModel _loadingViewModel;
        private bool _isShowStoreMenu = true;
        private bool _hideStoreMenu;
        /// <summary>
        /// Created eagerly so DetailPage exists before SetWebView hands it the same web view.
        /// </summary>
        private DetailPageViewModel _pageViewModel = new DetailPageViewModel();
        public DetailPageViewModel DetailPage
        {
            get => _pageViewModel;
            set => SetProperty(ref _pageViewModel, value);
        }

        public string PageURL { get; set; } = "";

        public string HtmlContent
        {
            get => _htmlContent;
            set => SetProperty(ref _htmlContent, value);
        }

        /// <summary>
        /// Raises PropertyChanged for any name even if nothing changed, which refreshes bindings
        /// for plain auto properties such as PageURL that never notify.
        /// </summary>
        public void ForceUpdate(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// The manifest resource name must match the embedded file's namespace path exactly. If it
        /// is not found, GetManifestResourceStream returns null and the StreamReader constructor
        /// throws, which would fail the view model's constructor.
        /// </summary>
        private void LoadHtmlContent()
        {
            var assembly = typeof(WebViewPageViewModel).GetTypeInfo().Assembly;
            using var stream = new StreamReader(assembly.GetManifestResourceStream("solmetra.cn.Resources.privacy.html"));
            HtmlContent = stream.ReadToEnd();
        }
        public bool IsTranslationEnabled
        {
            get => _isTranslationEnabled ;
            set
            {
                SetProperty(ref _isTranslationEnabled, value);
            }
        }

        public string TranslateButtonText
        {
            get => _translateButtonText;
            set
            {
                SetProperty(ref _translateButtonText, value);
            }
        }

        public UrlWebViewSource CurrentURL
        {
            get => _currentURL;
            set => SetProperty(ref _currentURL, value);
        }
        /// <summary>
        /// The starting label matches the disabled state; ToggleTranslation swaps between this and
        /// the enabled label.
        /// </summary>
        private string _translateButtonText = "启用翻译";

        public ICommand TabSelectedCommand { get; set; }

        public ICommand ShareCommand { get; set; }

        public ICommand ShareItemCommand { get; set; }
        public ICommand SharePannelCloseCommand { get; set; }

        public ICommand RequestProductCommand { get; set; }

        public ICommand CloseCartManualPannelCommand { get; set; }
        public ICommand ShowCartManualButtonCommand { get; set; }
        public ICommand CollapseCartManualPannelCommand { get; set; }

        public ICommand AddCartCommand { get; set; }

        public ICommand AddStoreFavoriteCommand { get; set; }

        public ICommand RemoveStoreFavoriteCommand { get; set; }
        public ICommand ToggleTranslationCommand { get; }
        /// <summary>
        /// Every assignment sends a LoadingProgressMessage, even an unchanged one, and each set to
        /// true starts a new timeout watcher without awaiting it.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetProperty(ref _isLoading, value);
                if (value == true)
                {
                    AutoCloseLoading();
                }
			WeakReferenceMessenger.Default.Send(new LoadingProgressMessage(value));
			}

        }

        public double LoadingProgress
        {
            get => _loadingProgress;
            set => SetProperty(ref _loadingProgress, value);
        }

        public bool ShowPrivacyAgreePopup
        {
            get => _showPrivacyAgreePopup;
            set
            {
                SetProperty(ref _showPrivacyAgreePopup, value);
            }
        }

        public bool ShowPrivacyAgreePopupLoading
        {
            get => _showPrivacyAgreePopupLoading;
            set
            {
                SetProperty(ref _showPrivacyAgreePopupLoading, value);
            }
        }

        private int _loadingWatch;
        /// <summary>
        /// Does nothing unless DetailPage has a PageURL. Trace: a load starts at 0 s as watcher 1
        /// and another starts at 3 s as watcher 2; at 9 s watcher 1 sees the counter moved and
        /// stops, and at 12 s watcher 2 sends the timeout if still loading.
        /// </summary>
        private async Task AutoCloseLoading()
        {
            // Only the watcher of the latest load acts on it.
            var watch = ++_loadingWatch;
            if (!string.IsNullOrEmpty(DetailPage.PageURL))
            {
                await Task.Delay(1000);
                if (IsLoading && watch == _loadingWatch)
                {
                    await Task.Delay(8*1000);
                    // The state is checked again after the 8-second wait, so a load that finished
                    // or restarted in between is left alone.
                    if (IsLoading && watch == _loadingWatch)
                    {
                        WeakReferenceMessenger.Default.Send(new LoadingTimeOutMessage(DetailPage.PageURL));
                        // This assignment goes back through the setter, so listeners also receive
                        // a LoadingProgressMessage(false).
                        IsLoading = false;
                    }
                }
            }

        }


        public bool IsShowCartWizard
        {
            get => _isShowCartWizard;
            set => SetProperty(ref _isShowCartWizard, value);
        }

        public bool IsUploadActionVisable
        {
            get => _isUploadActionVisable;
            set => SetProperty(ref _isUploadActionVisable, value);
        }

        public bool IsShowBottomAdditionalAction
        {
            get => _isShowBottomAdditionalAction;
            set => SetProperty(ref _isShowBottomAdditionalAction, value);
        }

        public bool IsShowTopBar
        {
            get => _isShowTopBar;
            set => SetProperty(ref _isShowTopBar, value);
        }
        public bool IsShowFavoriteButton
        {
            get => _isShowFavoriteButton;
            set => SetProperty(ref _isShowFavoriteButton, value);
        }

        public string PageTitle
        {
            get => _pageTitle;
            set => SetProperty(ref _pageTitle, value);
        }

        public bool ShowSharePannel
        {
            get => _sharePannel;
            set => SetProperty(ref _sharePannel, value);
        }

        public bool IsWelsalixShare
        {
            get => isWelsalixShare;
            set => SetProperty(ref isWelsalixShare, value);
        }

        public bool ShowCartManualPannel
        {
            get => _showcartManualPannel;
            set => SetProperty(ref _showcartManualPannel, value);
        }

        public bool ShowCartManualBottomButton
        {
            get => _showCartManualBottomButton;
            set => SetProperty(ref _showCartManualBottomButton, value);
        }

        public string CartManuralURL
        {
            get => _cartManuralURL;
            set => SetProperty(ref _cartManuralURL, value);
        }

        public bool ShowAddCartSuccessPopup
        {
            get => _showAddCartSuccessPopup;
            set => SetProperty(ref _showAddCartSuccessPopup, value);
        }
        public bool ShowPopup
        {
            get => _ShowPopup;
            set => SetProperty(ref _ShowPopup, value);
        }

        public CustomLoadingViewModel LoadingViewModel
        {
            get => _loadingViewModel;
            set => SetProperty(ref _loadingViewModel, value);
        }

        public bool IsShowStoreMenu
        {
            get => _isShowStoreMenu;
            set => SetProperty(ref _isShowStoreMenu, value);
        }

        public bool HideStoreMenu
        {
            get => _hideStoreMenu;
            set => SetProperty(ref _hideStoreMenu, value);
        }
        /// <summary>
        /// Each section URL is rebuilt from AddressConfig.WebUrl on every read.
        /// </summary>
        public string StorePageUrl => $"{AddressConfig.WebUrl}/store";
        public string HomePageUrl => AddressConfig.WebUrl;

        public string AgentPageUrl => $"{AddressConfig.WebUrl}/agent";

        public string CartPageUrl => $"{AddressConfig.WebUrl}/cart";

        public string MyPageUrl => $"{AddressConfig.WebUrl}/mypage";

        public NavigatingCommand NavigatingCommand { get; }

        public ICommand OnTopBackCommand { get; }
        public ICommand OnCloseCommand { get; }

        public ICommand NavigatedCommand { get; }


        public string HTMberId { get; set; }
        public string HTSsnId { get; set; }

        public string ShareTitle { get; set; }
        public string ShareDescription { get; set; }

        public string ShareImageURL { get; set; }

        public IPushService PushService { get; }

        public IAPIService apiService { get; set; }

        /// <summary>
        /// While this stays false, GetMemberIDfromCookie calls Login again on each check.
        /// </summary>
        public bool APILoginSuccess { get; set; } = false;

        public string PreviousPageURL { get; set; } = "";

	    /// <summary>
	    /// html自定义代码
	    /// </summary>
	    public string HardCodeHtmlContent { get; set; } =
		    $@"<!DOCTYPE html>

<html lang=""en"" xmlns=""http://www.w3.org/1999/xhtml"">
<head>
    <meta charset=""utf-8"" />
    <title></title>
    <meta name=""viewport"" content=""width=device-width, initial-scale=1, shrink-to-fit=no, minimum-scale=1.0, user-scalable=no"">
    <meta http-equiv=""content-type"" content=""text/html;charset=utf-8"">
</head>
  <body style=""line-height: 26px;font-size:14px"" >
    <b>尊敬的用户，感谢您使用海淘咪！</b><br />
    1.为向您提供交易相关功能，我们会收集使用必要信息。<br />
    2.我们会采取先进的安全措施保护您的信息安全。<br />
    3.未经您同意，海淘咪不会从第三方获取或共享您的个人信息，您可以在设备系统“设置”里进行相关权限信息管理。<br />
    4.您可以查询、更正及删除您的个人信息。<br />
    更多详细信息请点击<a style=""color: #f33131"" href=""{AddressConfig.WebUrl}/policies/privacy"">《隐私协议》</a>和<a style=""color: #f33131""
   href=""{AddressConfig.WebUrl}/policies/terms"">《用户协议》。</a>
  </body>
</html>
";

        /// <summary>
        /// The share service is initialized only after the stored privacy preference is true. Each
        /// command gets this instance so it can change page state. SetViewModel runs before Login
        /// so the API client already has this view model when login starts.
        /// </summary>
        public WebViewPageViewModel(IPushService pushService,IUmengShareService umengShareService, IPopupService popupService, IAPIService webApiClient, IServiceProvider serviceProvider)
        {
	        if (Preferences.Get("AgreedToPrivacyPolicy", false))
		        umengShareService.Initialize();

            NavigatingCommand = new NavigatingCommand(this, umengShareService, serviceProvider);
            NavigatedCommand = new NavigatedCommand(this);
            OnTopBackCommand = new OnTopbarBackButtonCommand(this);
            OnCloseCommand = new OnTopbarCloseButtonCommand(this);
            ShareCommand = new solmetra.cn.Commands.ShareCommand(this, umengShareService);
            SharePannelCloseCommand = new solmetra.cn.Commands.SharePannelCloseCommand(this);
            ShareItemCommand = new solmetra.cn.Commands.ShareItemCommand(this, umengShareService);
            TabSelectedCommand = new solmetra.cn.Commands.TabSelectedCommand(this);
            RequestProductCommand = new solmetra.cn.Commands.RequestProductCommand(this, popupService);
            ShowCartManualButtonCommand = new ShowCartManualCommand(this);
            CloseCartManualPannelCommand = new CloseCartManualCommand(this);
            CollapseCartManualPannelCommand = new CollapseCartManualCommand(this);
            AddCartCommand = new solmetra.cn.Commands.AddCartCommand(this,webApiClient, popupService);
            AddStoreFavoriteCommand = new solmetra.cn.Commands.AddStoreFavoriteCommand(this, webApiClient, popupService);
            RemoveStoreFavoriteCommand = new solmetra.cn.Commands.RemoveStoreFavoriteCommand(this, webApiClient, popupService);

            ToggleTranslationCommand = new Command(async () => await ToggleTranslation());

            LoadHtmlContent();

            webApiClient.SetViewModel(this);


            PushService = pushService;

            apiService = webApiClient;
            apiService.Login();


            // Shows or hides the upload action according to the flag carried by the message.
            WeakReferenceMessenger.Default.Register<UploadButtonClickMessage>(this,async (r, m) =>
            {
                IsUploadActionVisable = m.Value;
            });

            // A tab click navigates by replacing CurrentURL with a fresh source for the message's
            // URL.
            WeakReferenceMessenger.Default.Register<TabItemClickMessage>(this, async (r, m) =>
            {
                CurrentURL = new UrlWebViewSource
                {
                    Url = m.Value
                };
            });

            WeakReferenceMessenger.Default.Register<WechatLoginSuccessMessage>(this, async (r, m) =>
            {

                // A toast is shown before the web view moves to the URL carried by the login
                // message.
                await Toast.Make("登录成功", ToastDuration.Long, 16).Show();

                CurrentURL = new UrlWebViewSource
                {
                    Url = m.Value
                };
            });

        }

        public void SetSharePannel(SharePannel sharePannel)
        {
            HtSharePannel = sharePannel;
        }

        /// <summary>
        /// Events are hooked only for a non-null view, but the references are always assigned, so
        /// passing null clears both this view model's and DetailPage's view. Calling it twice with
        /// the same view subscribes the handlers twice.
        /// </summary>
        public void SetWebView(HTWebView _hTWebView)
        {
            if (_hTWebView != null)
            {
                _hTWebView.Navigating += HtWebView_Navigating;
                _hTWebView.Navigated += HtWebView_Navigated;
                // A change to CanGoBack refreshes the back button's enabled state; the cast holds
                // because the constructor always creates an OnTopbarBackButtonCommand.
                _hTWebView.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(WebView.CanGoBack)) ((OnTopbarBackButtonCommand)OnTopBackCommand).RaiseCanExecuteChanged(); };

            }

            this.HtWebView = _hTWebView;
            this.DetailPage.HtWebView = _hTWebView;
        }

        /// <summary>
        /// A failed PreCheck cancels the navigation, but Execute still runs for every navigation,
        /// cancelled or not.
        /// </summary>
        private async void HtWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {

            if (!this.NavigatingCommand.PreCheck(e))
            {
                e.Cancel = true;
            }

            await this.NavigatingCommand.Execute(e);
        }

        private async void HtWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            this.NavigatedCommand.Execute(e);
        }

        public async Task<string> GetHTMLDocument()
        {
            return Regex.Unescape(await HtWebView.EvaluateJavaScriptAsync("document.documentElement.outerHTML"));
        }

	    public async Task<string> GetLocation()
	    {
		    return await HtWebView.EvaluateJavaScriptAsync("window.location.href");

	    }

        /// <summary>
        /// Parses document.cookie as "name=value; name=value" pairs; true when a member id is found.
        /// </summary>
        public async Task<bool> GetMemberIDfromCookie()
        {
            var res = await HtWebView.EvaluateJavaScriptAsync("document.cookie");
            if (string.IsNullOrEmpty(res))
            {
                return false;
            }

            if (!res.Contains("="))
            {
                return false;
            }

            // Each pair is split at its first '='; a part without '=' has an empty value.
            var cookies = res.Split(';').SelectMany(r =>
            {
                // Each pair becomes its own one-entry dictionary, so a repeated cookie name cannot
                // throw and the first occurrence wins. For example, "a=1; htMberId=42=x" yields
                // the key htMberId with the value "42=x".
                var d = new Dictionary<string, string>();
                d.Add(r.Split('=', 2)[0].Trim(), r.Split('=', 2).ElementAtOrDefault(1)?.Trim() ?? "");
                return d;
            });

            if (cookies.Any(r => r.Key == "htMberId"))
            {
                // When a member id is found, it becomes the push alias and the web view's cookies
                // are saved locally.
                this.HTMberId = cookies.FirstOrDefault(r => r.Key == "htMberId").Value;

                this.PushService.SetAlias(this.HTMberId.ToString());

                await HtWebView.SaveCookiesToLocalStoreAsync();

            }
            else
            {
                // Cleared when the cookie is absent, so a logged-out page resets the id.
                this.HTMberId = "";
            }

            if (!this.APILoginSuccess)
            {
                this.apiService.Login();
            }

            // Returns true only for a non-empty id; a cookie present with an empty value still
            // returns false.
            return !string.IsNullOrEmpty(this.HTMberId);
        }



        public bool IsInIgnoreURLs(string url)
        {
            List<string> ignoreURLs = new List<string>();

            ignoreURLs.Add("about:blank");

            // Both sides are lowercased, and an entry matches when it contains the given url; url
            // must not be null because ToLower is called on it.
            return ignoreURLs.Any(r => r.ToLower().Contains(url.ToLower()));
        }

        /// <summary>
        /// The flag and label flip even when no web view is set. Turning translation off reloads
        /// the page, and turning it on changes nothing in the page here.
        /// </summary>
        private async Task ToggleTranslation()
        {
            IsTranslationEnabled = !IsTranslationEnabled;
            TranslateButtonText = IsTranslationEnabled ? "关闭翻译" : "启用翻译";

            if (HtWebView == null)
                return;

            if (!IsTranslationEnabled)
            {
                HtWebView.Reload();
            }
        }

        /// <summary>
        /// Replaces the loading view model with the caller's instance and starts its animation.
        /// </summary>
        public void ShowPoup(CustomLoadingViewModel customLoadingViewModel)
        {
            this.ShowPopup = true;

            LoadingViewModel = customLoadingViewModel;

            LoadingViewModel.IsAnimationPlaying = true;

        }

        /// <summary>
        /// Only hides the popup; the loading view model's animation flag is left as it was.
        /// </summary>
        public void ClosePopup()
        {
            this.ShowPopup = false;


        }
    }
}
