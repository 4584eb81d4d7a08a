/*
 * Hosts a web view driven by the injected view model, which gets the page's web view before
 * becoming its binding context. Navigation happens through the view model's current URL, and the
 * back button is intercepted to walk web history or confirm exit.
 */
using solmetra.cn.ViewModels;

namespace solmetra.cn;

public partial class CarManual : ContentPage
{
	private WebViewPageViewModel _webViewPageViewModel;
	private IWebApiClient webApi { get; set; }

	public CarManual(WebViewPageViewModel webViewPageViewModel,IWebApiClient webApiClient)
	{
		InitializeComponent();
        
        webViewPageViewModel.SetWebView(webView);
        _webViewPageViewModel = webViewPageViewModel;
        BindingContext = webViewPageViewModel;
		
		webApi = webApiClient;
    }
	
	public void GoToURL(string URL){
		if(!URL.StartsWith("http")){
			URL = "https://" + URL;
		}
        ((WebViewPageViewModel)BindingContext).CurrentURL = new UrlWebViewSource(){Url = URL};
	}


	protected override void OnAppearing()
	{
		base.OnAppearing();
	}

	protected override bool OnBackButtonPressed()
	{
		// Outside pages under the configured base URL, back steps through web history; with no
		// history, the press is still consumed so the app stays open.
		if (!(webView.Source as UrlWebViewSource).Url.StartsWith(AddressConfig.WebUrl))
		{
			if (webView.CanGoBack)
			{
			    webView.GoBack();
                return true;

			}
			else
			{
				return true;
			}
		}

		// Returning true before the dialog resolves keeps the system from closing the page; the
		// app exits only once the user confirms.
		Dispatcher.Dispatch(async () =>
		{
			if (await DisplayAlert("询问", "确定退出程序?", "确定", "取消"))
			{
				Environment.Exit(0);
			}
		});

		return true;
	}

	private void ImageButton_Clicked(object sender, EventArgs e)
	{
		
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        // Hides the wizard through the view model's bound flag.
        _webViewPageViewModel.IsShowCartWizard = false;
    }
}
