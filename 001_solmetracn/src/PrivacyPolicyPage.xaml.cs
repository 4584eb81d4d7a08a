/*
 * Shows an embedded HTML privacy policy and records the user's answer. The view model reads the
 * resource text into HtmlContent, which the page's bindings display, and Agree or Cancel decides
 * whether the app continues.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using System;
using System.IO;
using System.Reflection;
using CommunityToolkit.Mvvm.ComponentModel;
using solmetra.cn.ViewModels;
namespace solmetra.cn
{
    public class PrivacyPolicyViewModel: ObservableObject
    {
        private string _htmlContent;

        public string HtmlContent
        {
            get { return _htmlContent; }
            set { SetProperty(ref _htmlContent, value); }
        }

        public void LoadHtmlContent()
        {
            // The resource is looked up in the assembly that defines WebViewPageViewModel, so the
            // manifest name must match exactly.
            var assembly = typeof(WebViewPageViewModel).GetTypeInfo().Assembly;
            var stream = assembly.GetManifestResourceStream("solmetra.cn.Resources.privacy.html");

            using (var reader = new StreamReader(stream))
            {
                HtmlContent = reader.ReadToEnd();
            }
        }
    }
    public partial class PrivacyPolicyPage : ContentPage
    {
        private PrivacyPolicyViewModel privacyPolicyViewModel;
        public PrivacyPolicyPage()
        {
            privacyPolicyViewModel = new PrivacyPolicyViewModel();
            privacyPolicyViewModel.LoadHtmlContent();
            InitializeComponent();
            // HtmlContent is already filled here, so the bindings read it as soon as the context
            // is assigned.
            this.BindingContext = privacyPolicyViewModel;
        }

        private void OnAgreeClicked(object sender, EventArgs e)
        {
            // Preferences keeps this flag across app launches.
            Preferences.Set("AgreedToPrivacyPolicy", true); // 记录用户同意状态

            // Replaces the root page, so this page is discarded rather than left behind it.
            Application.Current.MainPage = ((App)Application.Current).webViewPage;
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            Environment.Exit(0); // 退出应用程序
        }
    }
}
