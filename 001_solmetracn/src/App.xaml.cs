/*
 * Builds the single WebViewPage as the main page and routes every incoming link into it. The
 * constructor starts push registration on a background task only when the stored privacy-consent
 * preference is true, and it loads saved cookies into the web view; OnSleep writes them back. App
 * links are split by their query values, while deep links are reduced to their last path segment.
 */
using System.Net;
using System.Web;
using solmetra.cn.services;
using solmetra.cn.ViewModels;
using solmetra.cn.Push;
using System.Threading.Tasks;
using solmetra.cn.Share;

namespace solmetra.cn
{
    public partial class App : Application
    {
        public static string StartURL = "";
        public static string StoreId = "";
        public static string StoreName = "";
        public static string StoreURL = "";

        internal WebViewPage webViewPage;
        
        public App(
            WebViewPageViewModel webViewPageView,
            IPushService pushService,
            IUmengShareService umengShareService
        )
        {
            InitializeComponent();

            webViewPage = new WebViewPage(webViewPageView, pushService, umengShareService);
            MainPage = webViewPage;

            //如果已经同意隐私声明，则初始化推送服务
            if (Preferences.Get("AgreedToPrivacyPolicy", false))
            {
                // Push setup runs on a background task so the constructor does not wait for it,
                // and Initialize still runs before Register inside that task.
                Task.Run(() =>
                {
                    pushService.Initialize();
                    pushService.Register();
                });
            }

            webViewPage.webView.LoadAndSetCookiesInWebView();
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// 处理深度链接跳转
        /// </summary>
        /// <param name="deepLink"></param>
        public void NavigateToDeepLink(string deepLink)
        {
            // Deep links carry no store details, so the store arguments are passed as empty
            // strings.
            webViewPage.GoToURL(ParseDeepLink(deepLink), "", "", "");
        }

        /// <summary>
        /// 跳转到App链接
        /// </summary>
        /// <param name="urlLink">商品链接</param>
        /// <param name="storeId">店铺ID</param>
        /// <param name="storeName">店铺名称</param>
        /// <param name="storeUrl">店铺URL</param>
        public void NavigateToUrlLink(string urlLink, string storeId, string storeName, string storeUrl)
        {
            webViewPage.GoToURL(urlLink, storeId, storeName, storeUrl);
        }

        public void GoToWebURL(string url)
        {
            webViewPage.GoToWebURL(url);
        }

        private string ParseDeepLink(string deepLink)
        {
            // For example, a/b/123 becomes 123, and a link ending in a slash yields an empty
            // string.
            return deepLink.Split('/').Last();
        }

        protected override async void OnSleep()
        {
            // This saves the cookies that the constructor loaded, so the next launch can restore
            // them.
            await webViewPage.webView.SaveCookiesToLocalStoreAsync();
        }

        /// <summary>
        /// iOS支持系统通用链接，当App被打开的时候会调用。
        /// </summary>
        /// <param name="uri"></param>
        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            base.OnAppLinkRequestReceived(uri);

            // 解析查询字符串中的参数
            var queryParameters = HttpUtility.ParseQueryString(uri.Query);
            string urlLink = queryParameters["page"];
            string storeId = queryParameters["storeid"];
            string storeName = queryParameters["storename"];
            string storeUrl = queryParameters["storelink"];

            // 确保参数存在
            if (!string.IsNullOrEmpty(urlLink))
            {
                // A missing or empty storelink opens the page as a plain web URL. Otherwise the
                // store id and name are forwarded even when they are null.
                if (string.IsNullOrEmpty(storeUrl))
                {
                    GoToWebURL(urlLink);
                }
                else
                {
                    NavigateToUrlLink(urlLink, storeId, storeName, storeUrl);
                }
            }
        }
    }
}
