/*
 * Handles callbacks from the Umeng link SDK by turning the link's query parameters into app start
 * state. When a "page" value is present, it is copied into static App properties, along with the
 * store id, name and link when the id is present, and then a startup message is sent for other
 * code to act on. Error and install callbacks do nothing.
 */
using System;
using Com.Umeng.Umlink;
using Android.Runtime;
using CommunityToolkit.Mvvm.Messaging;
using solmetra.cn.ViewModels;
namespace solmetra.cn;




public class APPUMLinkListener : Java.Lang.Object, IUMLinkListener
{
	public void OnError(string message)
	{
		
	}

	public void OnInstall(IDictionary<string, string> parameters, global::Android.Net.Uri clipBoardUri)
	{
		
	}

	public void OnLink(string path, IDictionary<string, string> parameters)
	{
		if (parameters != null && parameters.ContainsKey("page") && parameters["page"] != null)
		{
			string storeId = "";
			string storeLink = "";
			string storeName = "";
			try
			{
				storeId = parameters.TryGetValue("storeid", out var id) ? id : "";
				storeName = parameters.TryGetValue("storename", out var name) ? name : "";
				storeLink = parameters.TryGetValue("storelink", out var link) ? link : "";
			}
			catch(Exception)
			{

			}
			// When storeid is missing or empty, the existing store fields in App are left
			// unchanged and only StartURL is set.
			if (!string.IsNullOrEmpty(storeId))
			{
				App.StartURL = parameters["page"];
				App.StoreId = storeId;
				App.StoreName = storeName;
				App.StoreURL = storeLink;

			}
			else
			{
				App.StartURL = parameters["page"];
			}
			if (!string.IsNullOrEmpty(App.StartURL)) {
				// Every "a77a" in the page value becomes "&", so "p?x=1a77ay=2" becomes
				// "p?x=1&y=2".
				App.StartURL=App.StartURL.Replace("a77a", "&");
			}
			WeakReferenceMessenger.Default.Send(new AndroidStartUpURLMessage(true));
		}
	}
}
