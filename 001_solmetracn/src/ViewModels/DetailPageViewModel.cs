/*
 * Tracks the store page shown in the web view and decides whether a URL is a product detail page.
 * IsDetailPage checks, in order, a one-shot DirectlyOpen flag, a StoreUrl prefix, a URL keyword,
 * and finally a DOM selector run in HtWebView. HtWebView must be set before any branch that runs
 * script; WebViewPageViewModel.SetWebView does this. Changing IsFavorite broadcasts a
 * SetFavoriteColorMessage, while IsDetailPage itself refreshes FavoriteColor.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

namespace solmetra.cn.ViewModels
{
    public class DetailPageViewModel : ObservableObject
    {
        private HTWebView _webView;
        private string _storeId;
        private string _storeName;
        private bool _isFavorite;
        private string _pageURL;
        private string _urlKeyWord;
        private string _prdctDtlsSlctrType;
        private string _prdctDtlsSlctrValue;
        private Color _favoriteColor = Colors.Gray;
        public bool NeedCheck { get; set; }

	/// <summary>
	/// IsDetailPage consumes this flag: the first full check after it is set returns true and
	/// clears it, whatever the URL.
	/// </summary>
	public bool DirectlyOpen;

        public HTWebView HtWebView
        {
            get => _webView;
            set => SetProperty(ref _webView, value);
        }

        public string StoreId
        {
            get => _storeId;
            set => SetProperty(ref _storeId, value);
        }

        public string StoreName
        {
            get => _storeName;
            set => SetProperty(ref _storeName, value);
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                SetProperty(ref _isFavorite, value);
                // Sent on every assignment, even when SetProperty found the value unchanged and
                // raised no notification.
                WeakReferenceMessenger.Default.Send(new SetFavoriteColorMessage(value));
            }
        }

        public Color FavoriteColor
        {
            get => _favoriteColor;
            set => SetProperty(ref _favoriteColor, value);
        }

        public string PageURL
        {
            get => _pageURL;
            set => SetProperty(ref _pageURL, value);
        }

        public string SharePageURL { get; set; }

        public string URLKeyWord
        {
            get => _urlKeyWord;
            set => SetProperty(ref _urlKeyWord, value);
        }

        public string PrdctDtlsSlctrType
        {
            get => _prdctDtlsSlctrType;
            set => SetProperty(ref _prdctDtlsSlctrType, value);
        }

        public string PrdctDtlsSlctrValue
        {
            get => _prdctDtlsSlctrValue;
            set => SetProperty(ref _prdctDtlsSlctrValue, value);
        }

        /// <summary>
        /// A plain auto property that raises no change notification; IsDetailPage requires the URL
        /// to start with it.
        /// </summary>
        public string StoreUrl { get; set; }

        public async Task<bool> IsDetailPage(string url, bool onlyCheckElement = false)
        {
            // The element-only path skips the favorite color update, DirectlyOpen and the StoreUrl
            // prefix test.
            if (onlyCheckElement)
            {
                if (url.Contains("amazon") && url.Contains("/dp/"))
                {
                    return true;
                }

                if (url.Contains("macys") && url.Contains("/shop/product/"))
                {
                    return true;
                }

                string js_code = "document.querySelectorAll('[id^=\"bag-add-\"], #bond-atc-button, #add-to-cart-button, #buy-now-button,button.emphasis.expanded.button[aria-label=\"Add To Bag\"]').length>0";
                // The script yields true or false as text; Convert.ToBoolean parses it
                // case-insensitively, and a null result gives false.
                return Convert.ToBoolean(await HtWebView.EvaluateJavaScriptAsync(js_code));
            }

            // Runs on every full check, before any return, so the color follows IsFavorite each
            // time a page is tested.
            if (IsFavorite)
            {
                FavoriteColor = Color.FromHex("#FBA628");
            }
            else
            {
                FavoriteColor = Colors.Gray;
            }

            if (DirectlyOpen)
            {
                DirectlyOpen = false;
                return true;
            }

            // Without a URL and a matching StoreUrl prefix, none of the keyword or selector tests
            // run and the result is false.
            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(StoreUrl) && url.StartsWith(StoreUrl))
            {
                if (url.Contains("amazon") && url.Contains("/dp/"))
                {
                    return true;
                }

                // For example, with URLKeyWord "/item/", any URL under StoreUrl that contains
                // "/item/" returns true before any script runs.
                if (!string.IsNullOrEmpty(URLKeyWord))
                {
                    if (url.Contains(URLKeyWord))
                    {
                        return true;
                    }
                }

                if (!string.IsNullOrEmpty(PrdctDtlsSlctrType))
                {
                    string js_code = "";
                    // Serializing turns the value into a quoted, escaped JavaScript string
                    // literal, so quotes inside it cannot break the script; null becomes "".
                    string selectorValue = JsonSerializer.Serialize(PrdctDtlsSlctrValue ?? "");
                    // Lowercased so "ID", "Name" or "CLASS" from configuration match.
                    switch (PrdctDtlsSlctrType.ToLower())
                    {
                        case "id":
                            // getElementById gives null when nothing matches, and null !=
                            // undefined is false in JavaScript, so a missing element yields false.
                            js_code = "document.getElementById(" + selectorValue + ")!=undefined";
                            break;

                        case "name":
                            js_code = "document.getElementsByName(" + selectorValue + ").length>0";
                            break;

                        case "class":
                            js_code = "document.getElementsByClassName(" + selectorValue + ").length>0";
                            break;
                    }

                    return Convert.ToBoolean(await HtWebView.EvaluateJavaScriptAsync(js_code));
                }
            }

            return false;
        }
    }
}
