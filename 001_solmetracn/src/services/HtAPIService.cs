/*
 * API service for the store WebView: it posts the current page to the cart, obtains a bearer
 * token, and adds or removes a store favorite, reading ids and page state from
 * WebViewPageViewModel and writing results back into it. SetViewModel has to be called first,
 * because every method but Login reads _viewModel unconditionally, and Login reads it on success.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using solmetra.cn.Models;
using solmetra.cn.ViewModels;
using Microsoft.Maui.Media;
using SkiaSharp;
using System.Text;

namespace solmetra.cn.services
{
    public class HtAPIService : IAPIService
    {
        public IWebApiClient _webApiClient;
        public WebViewPageViewModel _viewModel;
        public HtAPIService(IWebApiClient webApiClient)
        {
            _webApiClient = webApiClient;
        }

        public void SetViewModel(WebViewPageViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public async Task<Tuple<bool, string>> AddToCart()
        {
            // A one-byte array is sent as the file when screenshots are unsupported, so the field
            // is never null.
            Byte[] screenByte = new Byte[1];
            if (Screenshot.Default.IsCaptureSupported)
            {
                var screenshot = await Screenshot.CaptureAsync();
                using var stream = await screenshot.OpenReadAsync(ScreenshotFormat.Png);
                // The capture is decoded and re-encoded as PNG at quality 100 through SkiaSharp
                // before upload.
                using var bitmap = SKBitmap.Decode(stream); // 解码成 SKBitmap
                using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);  // 编码为 PNG 格式
                screenByte = png.ToArray();
            }
            //处理三个参数
            var htSsnId = _viewModel.HTSsnId;
            // Falls back to the session id the WebView stored when the view model has none.
            if (string.IsNullOrEmpty(htSsnId))
            {
                htSsnId = await _viewModel.HtWebView.GetHTSSNIDIdFromFile();
            }

            // Multipart POST to /store_cart; the page URL and HTML are awaited while the body is
            // built, and the HTML string is sent as UTF-8 bytes.
            var result = await _webApiClient.PostAsync<AddCartRequestModel, CommonResponseModel>(
               "/store_cart"
               , new AddCartRequestModel()
               {
                   htMberId = _viewModel.HTMberId,
                   htSsnId = htSsnId,
                   storeId = _viewModel.DetailPage.StoreId,
                   url = await _viewModel.GetLocation(),
                   html = Encoding.UTF8.GetBytes(await _viewModel.GetHTMLDocument()),
                   file = screenByte,
               },
               WebApiClient.ContentType.MultipartFormData);
            // Outcome mapping: null gives (false, ""), code 1 is success, 200 carries server
            // errors and an optional manual-cart link, 210, 220 and 230 return fixed messages, and
            // any other code gives (false, "").
            if (result == null)
            {
                return new Tuple<bool, string>(false, "");
            }
            else if (result.responseCode == 1)
            {
                return new Tuple<bool, string>(true, "");
            }
            else if (result.responseCode == 200)
            {
                string errorString = "";
                //保存npic url
                if (!string.IsNullOrEmpty(result.responseLinkUrl))
                {
                    _viewModel.CartManuralURL = AddressConfig.WebUrl + result.responseLinkUrl;
                    _viewModel.ShowCartManualPannel = true;
                }
                if (result.errors.Count > 0)
                {
                    // Messages are joined with newlines, and only commas at the very start and end
                    // of the joined text are stripped, e.g. [",a", "b,"] becomes "a\nb".
                    errorString = string.Join('\n', result.errors.Select(r => r.defaultMessage)).TrimEnd(',').TrimStart(',');
                }
                return new Tuple<bool, string>(false, errorString);
            }
            else if (result.responseCode == 210)
            {
                string errorString = "请选择规格"; ;
                return new Tuple<bool, string>(false, errorString);
            }
            else if (result.responseCode == 220)
            {
                string errorString = "请选择价格的货币单位"; ;
                return new Tuple<bool, string>(false, errorString);
            }
            else if (result.responseCode == 230)
            {
                string errorString = "不可以购买的商品"; ;
                return new Tuple<bool, string>(false, errorString);
            }
            else
            {
                return new Tuple<bool, string>(false, "");
            }
        }



        /// <summary>
        /// Exchanges the client's htId and htPwd for a token; on HTTP 200 it stores the bearer
        /// token on the client and turns the store menu on. A null result or any other status gives
        /// false.
        /// </summary>
        public async Task<bool> Login()
        {
            var loginResult = await _webApiClient.PostAsync<AuthTokenModel, CommonResponseModel>(
                "/token"
                , new AuthTokenModel() { htId = _webApiClient.htId, htPwd = _webApiClient.htPwd },
                WebApiClient.ContentType.Json);
            {
                if (loginResult == null)
                {
                    return false;
                }
                // Success here is judged by httpStatusCode, while the other calls in this class
                // check responseCode.
                if (loginResult.httpStatusCode == 200)
                {
                    _webApiClient.SetBearerToken(loginResult.responseData.token);
                    _viewModel.APILoginSuccess = true;
                    _viewModel.IsShowStoreMenu = true;

                    // HideStoreMenu is kept as the inverse, so after login it is false;
                    // ForceUpdate is then called for both property names.
                    _viewModel.HideStoreMenu = !_viewModel.IsShowStoreMenu;

                    _viewModel.ForceUpdate(nameof(_viewModel.IsShowStoreMenu));
                    _viewModel.ForceUpdate(nameof(_viewModel.HideStoreMenu));
                }
            }
            return loginResult.httpStatusCode == 200;
        }
        /// <summary>
        /// DELETE /bkmk with member and store ids; only responseCode 1 clears IsFavorite and
        /// returns true, so a failed call leaves the flag unchanged.
        /// </summary>
        public async Task<bool> RemoveStoreFavorite()
        {
            var removeResult = await _webApiClient.DeleteAsync<FavoriteStoreRequestModel, BaseResponseModel>(
             "/bkmk"
             , new FavoriteStoreRequestModel() { htMberId = _viewModel.HTMberId, storeId = _viewModel.DetailPage.StoreId },
             WebApiClient.ContentType.Json);
            if (removeResult == null)
            {
                return false;
            }
            if (removeResult.responseCode == 1)
            {
                _viewModel.DetailPage.IsFavorite = false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as RemoveStoreFavorite but with POST; responseCode 1 sets IsFavorite to true.
        /// </summary>
        public async Task<bool> AddStoreFavorite()
        {
            var addResult = await _webApiClient.PostAsync<FavoriteStoreRequestModel, BaseResponseModel>(
           "/bkmk"
          , new FavoriteStoreRequestModel() { htMberId = _viewModel.HTMberId, storeId = _viewModel.DetailPage.StoreId },
           WebApiClient.ContentType.Json);
            if (addResult == null)
            {
                return false;
            }
            if (addResult.responseCode == 1)
            {
                _viewModel.DetailPage.IsFavorite = true;
                return true;
            }
            return false;
        }
    }
}
