/*
 * A web view that reloads the saved cookies into itself each time a CheckManualCartWebViewLogin
 * message is received.
 */
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.Messaging;
namespace solmetra.cn;

public class CartManualHTWebView:HTWebView
{
	public CartManualHTWebView()
		:base()
	{
		WeakReferenceMessenger.Default.Register<CheckManualCartWebViewLogin>(this, async (r, m) =>
		{
			LoadAndSetCookiesInWebView();

		});
	}

	 
}
