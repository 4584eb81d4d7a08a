/*
 * Turns the current bottom-tab selection into messages for the web view. After each shell
 * navigation it reads the tab title, appends a path to AddressConfig.WebUrl and broadcasts the
 * result as a TabItemClickMessage. Before that, every navigation sends
 * UploadButtonClickMessage(false).
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;

namespace solmetra.cn
{
    public partial class AppShell : Shell
    {
        WebViewPage webViewPage;
        public AppShell(WebViewPage hTWebViewPage)
        {
            InitializeComponent();
            webViewPage = hTWebViewPage;

            Resources["SharedWebViewPage"] = hTWebViewPage;
            this.Navigated += AppShell_Navigated;
        }

        private void AppShell_Navigated(object sender, ShellNavigatedEventArgs e)
        {
            // When the shell has no current tab, no message at all is sent.
            var tab = (Tab)navTab.CurrentItem;
            var isUpload = false;
            if (tab != null)
            {
                string addtionUrl = AddressConfig.WebUrl;

                WeakReferenceMessenger.Default.Send(new UploadButtonClickMessage(false));
                // Titles are matched exactly. For example, 店铺 gives WebUrl plus /store, while 主页
                // or any unknown title sends the bare WebUrl.
                switch (tab.Title)
                {
                    case "购物车":
                        addtionUrl += "/cart";
                        break;
                    case "店铺":
                        addtionUrl += "/store";
                        break;
                    case "我的":
                        addtionUrl += "/mypage";
                        break;
                    case "上架申请":
                        isUpload = true;
                        // For the upload tab, true follows the earlier false, and the URL message
                        // below is withheld.
                        WeakReferenceMessenger.Default.Send(new UploadButtonClickMessage(true));
                        addtionUrl += "/upload";
                        break;
                    case "主页":
                    default:
                        break;
                }

                //上传时点击底部TAB，不跳转。没有未保存时咨询是否退出
                if (!isUpload)
                {
                    WeakReferenceMessenger.Default.Send(new TabItemClickMessage(addtionUrl));
                }

            }
        }
    }
}
