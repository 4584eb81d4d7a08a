/*
 * Keeps the web view page's bars and bottom actions in step with navigation and detail-page
 * detection. Execute injects scripts, skips repeated or ignored URLs, reads the member id from
 * cookies for pages under AddressConfig.WebUrl, and then clears IsLoading. The constructor
 * subscribes to LoadingTimeOutMessage and starts a loop that reads the current location every 700
 * ms. Both paths call CheckDetailPageAsync, which shows the detail-page actions and injects script
 * when a detail page is found.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Platform;
using System.Windows.Input;
using solmetra.cn.Controls;
using solmetra.cn.ViewModels;
namespace solmetra.cn.Commands
{
    public class NavigatedCommand : ICommand
    {
        private readonly WebViewPageViewModel _viewModel;
        public event EventHandler? CanExecuteChanged;

        private DateTime lastClickTime = DateTime.UtcNow;
        public NavigatedCommand(WebViewPageViewModel viewModel)
        {
            _viewModel = viewModel;
            // 监听加载超时消息（结合外部WeakReferenceMessenger）
            WeakReferenceMessenger.Default.Register<LoadingTimeOutMessage>(this, async (r, m) =>
            {
                // Acts only while the page is still loading and the detail-page URL is known and
                // not in the ignore list; a full check runs before the web view's address calls.
                if (_viewModel.IsLoading && !string.IsNullOrEmpty(_viewModel.DetailPage.PageURL) && !_viewModel.IsInIgnoreURLs(_viewModel.DetailPage.PageURL))
                {
                    await CheckDetailPageAsync(_viewModel.DetailPage.PageURL, false);
                    _viewModel.HtWebView.ChangeAddress();
                    _viewModel.HtWebView.ChangeAddressMacys();
                }
            });


            // The loop has no exit condition. Each tick queues the check on the main thread
            // without waiting for it to finish.
            Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(700);
                    MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            var currentUrl = await _viewModel.GetLocation();
                            await CheckDetailPageAsync(currentUrl, true);
                        });
                }
            });





        }

        public bool CanExecute(object? parameter) => true;

        public async void Execute(object? parameter)
        {
            _viewModel.HtWebView.InjextAjaxFlag();
            _viewModel.HtWebView.InjextAlertJs();
            var pageUrl = _viewModel.PageURL;

            // The page URL has a trailing slash trimmed before the comparison. For example,
            // ".../a/" matches a current URL of ".../a" and returns early, leaving IsLoading
            // unchanged.
            if (!string.IsNullOrEmpty(pageUrl) && _viewModel.CurrentURL.Url.Equals(pageUrl.TrimEnd('/')))
                return;


            // 忽略特定URL
            if (_viewModel.IsInIgnoreURLs(pageUrl))
            {
                return;
            }


            _viewModel.ShowSharePannel = false;
            if (pageUrl.StartsWith(AddressConfig.WebUrl))
            {
                await _viewModel.GetMemberIDfromCookie();
                _viewModel.IsShowBottomAdditionalAction = false;
                _viewModel.IsShowTopBar = false;
            }
            if (string.IsNullOrEmpty(pageUrl))
            {
                pageUrl = await _viewModel.GetLocation();
            }
            _viewModel.IsLoading = false;
        }


        private async Task RequestCameraPermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.Camera>();
            }
        }

        private async Task CheckDetailPageAsync(string url, bool onlyCheckElement = false)
        {
            // For URLs outside AddressConfig.WebUrl, the top bar appears whenever a store id is
            // known, even in element-only checks.
            if (!url.StartsWith(AddressConfig.WebUrl) && !string.IsNullOrEmpty(_viewModel.DetailPage.StoreId))
            {
                _viewModel.IsShowTopBar = true;
            }
            if (!onlyCheckElement)
            {

                // A full check continues only when DirectlyOpen is set, or when the detail page is
                // outside the site, has a store URL, and the current URL starts with that store
                // URL. Otherwise, loading is cleared and nothing else changes.
                if (!(_viewModel.DetailPage.PageURL != null && !_viewModel.DetailPage.PageURL.StartsWith(AddressConfig.WebUrl) && !string.IsNullOrEmpty(_viewModel.DetailPage.StoreUrl) && url.StartsWith(_viewModel.DetailPage.StoreUrl)) && !_viewModel.DetailPage.DirectlyOpen)
                {
                    _viewModel.IsLoading = false;
                    return;
                }
            }

            bool isDetailPage = false;
            // DirectlyOpen forces detail-page handling once and is then reset, so the next check
            // goes through IsDetailPage.
            if (_viewModel.DetailPage.DirectlyOpen)
            {
                _viewModel.IsShowTopBar = true;
                isDetailPage = true;
                WeakReferenceMessenger.Default.Send(new CheckManualCartWebViewLogin(""));


                _viewModel.DetailPage.DirectlyOpen = false;

            }
            else
            {
                isDetailPage = await _viewModel.DetailPage.IsDetailPage(url,  onlyCheckElement);

            }
            if (isDetailPage)
            {
                WeakReferenceMessenger.Default.Send(new OnNavigatingMessage(AddressConfig.WebUrl + "/store"));
                _viewModel.DetailPage.SharePageURL = url;
                _viewModel.IsShowBottomAdditionalAction = true;
                _viewModel.HtWebView.InjectJs();
            }
            else
            {
                _viewModel.IsShowBottomAdditionalAction = false;
            }

        }



    }
}
