/*
 * Chrome client for the app's Android WebView that handles file uploads with camera capture,
 * geolocation and camera permission prompts, and JavaScript alert and confirm dialogs natively.
 * Camera and location requests first show a top-aligned explanation dialog with a bold title, then
 * ask the platform for permission. For camera uploads, the WebView's value callback and the photo
 * URI are stored in public static fields before the camera activity starts, so they remain
 * reachable after OnShowFileChooser returns; the callback is cleared again when no camera activity
 * could be started.
 */
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Google.Android.Material.Button;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Stream = System.IO.Stream;
using WebView = Android.Webkit.WebView;

namespace solmetra.cn.Platforms.Android
{
    public class MyWebChromeClient : MauiWebChromeClient
    {
        /// <summary>
        /// Static, so it is shared by every instance; set only on the camera path.
        /// </summary>
        public static IValueCallback _filePathCallback;
        public static global::Android.Net.Uri _photoURI;
        /// <summary>
        /// Kept so CheckAndRequestLocationPermission can reach the platform WebView and its
        /// context.
        /// </summary>
        IWebViewHandler viewHandler;
        public MyWebChromeClient(IWebViewHandler handler) : base(handler)
        {
            viewHandler = handler;
        }
        /// <summary>
        /// Runs each time a page title arrives, re-applying the setting that lets HTTPS pages load
        /// HTTP content.
        /// </summary>
        public override void OnReceivedTitle(WebView view, string title)
        {
            view.Settings.MixedContentMode = MixedContentHandling.AlwaysAllow;
            base.OnReceivedTitle(view, title);
        }
        //上传文件
        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
        {
            // Capture without camera permission: the explanation dialog is shown, a permission
            // request is started, and false is returned without keeping the callback.
            if (fileChooserParams.IsCaptureEnabled && Permissions.CheckStatusAsync<Permissions.Camera>().Result != PermissionStatus.Granted)
            {
                var customDialog = new AlertDialog.Builder(webView.Context);
                // 创建 SpannableStringBuilder 对象
                SpannableStringBuilder builder = new SpannableStringBuilder();

                // 创建标题部分，设置加粗样式
                SpannableString titleSpan = new SpannableString("存储空间/相机权限说明:\n\n");
                titleSpan.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, titleSpan.Length(), SpanTypes.ExclusiveExclusive);
                builder.Append(titleSpan);

                // 添加消息内容（非加粗）
                builder.Append("便于您使用该功能上传您的图片/视频及用于发送消息、下载、与客服沟通等场景中读取和写入相册和文件内容。");
                builder.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 9, SpanTypes.ExclusiveExclusive);
                // 设置到对话框
                customDialog.SetMessage(builder);

                var dialog = customDialog.Create();
                dialog.Window.SetGravity(GravityFlags.Top); // 设置顶部显示
                dialog.Show();
                // Not awaited, so this method returns while the system prompt is still pending.
                Permissions.RequestAsync<Permissions.Camera>();
                return false;
            }

            // Reached with camera permission granted, because the branch above returns otherwise.
            if (fileChooserParams.IsCaptureEnabled)
            {
                _filePathCallback = filePathCallback;
                Intent takePictureIntent = new Intent(MediaStore.ActionImageCapture);
                if (webView.Context != null)
                {
                    if (webView.Context.PackageManager != null)
                    {
                        // ResolveActivity is null when no installed app handles image capture; the
                        // method then falls through and clears the callback.
                        if (takePictureIntent.ResolveActivity(webView.Context.PackageManager) != null)
                        {
                            Java.IO.File photoFile = null;
                            try
                            {
                                if (photoFile != null && photoFile.Exists())
                                {
                                    photoFile.Delete();
                                }
                                // An IOException here is only logged; photoFile stays null and the
                                // camera is not launched.
                                photoFile = CreateImageFile(webView.Context);
                            }
                            catch (Java.IO.IOException ex)
                            {
                                System.Console.WriteLine(ex);
                            }
                            if (photoFile != null && webView.Context != null)
                            {
                                // A FileProvider content URI is handed to the camera app, since
                                // newer Android versions do not allow sharing plain file URIs with
                                // other apps.
                                var photoURI = AndroidX.Core.Content.FileProvider.GetUriForFile(webView.Context, "cn.com.solmetra.haitaomi.fileprovider", photoFile);
                                takePictureIntent.PutExtra(MediaStore.ExtraOutput, photoURI);
                                _photoURI = photoURI;
                                ((Activity)webView.Context).StartActivityForResult(takePictureIntent, 0);
                                return true;
                            }
                        }
                    }
                }
                _filePathCallback = null;
                return false;
            }
            else
            {
                return base.OnShowFileChooser(webView, filePathCallback, fileChooserParams);
            }
        }
        /// <summary>
        /// Creates an empty .jpg in the app-specific external Pictures directory; CreateTempFile
        /// adds generated characters after the JPEG_&lt;yyyyMMdd_HHmmss&gt;_ prefix, so two
        /// captures in the same second still get distinct names.
        /// </summary>
        private Java.IO.File CreateImageFile(Context context)
        {
            // Create an image file name
            string timeStamp = new Java.Text.SimpleDateFormat("yyyyMMdd_HHmmss").Format(new Java.Util.Date());
            string imageFileName = "JPEG_" + timeStamp + "_";
            Java.IO.File storageDir = context.GetExternalFilesDir(global::Android.OS.Environment.DirectoryPictures);
            Java.IO.File image = Java.IO.File.CreateTempFile(
                imageFileName,  /* prefix */
                ".jpg",         /* suffix */
                storageDir      /* directory */
            );

            return image;
        }
        /// <summary>
        /// Follows ContextWrapper.BaseContext links until an Activity is found, or returns null at
        /// a context that is neither. The Activity test must come first because an Activity is
        /// itself a ContextWrapper; reversed checks would skip past it.
        /// </summary>
        public Activity GetActivityFromContext(Context context)
        {
            if (context is Activity activity)
            {
                return activity;
            }
            else if (context is ContextWrapper contextWrapper)
            {
                return GetActivityFromContext(contextWrapper.BaseContext);
            }
            return null;
        }
        /// <summary>
        /// Only when location permission is missing does it show the explanation dialog on the
        /// WebView's activity and await the system request; the final status is returned, so a
        /// denial comes back as a non-Granted value rather than an exception.
        /// </summary>
        public async Task<PermissionStatus> CheckAndRequestLocationPermission()
        {
            PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

            if (status != PermissionStatus.Granted)
            {
                // 请求权限
                var webView = (WebView)viewHandler.PlatformView;
                // 获取当前活动的 Activity
                var activity = GetActivityFromContext(webView.Context);
                var customDialog = new AlertDialog.Builder(activity);
                // 创建 SpannableStringBuilder 对象
                SpannableStringBuilder builder = new SpannableStringBuilder();

                // 创建标题部分，设置加粗样式
                SpannableString titleSpan = new SpannableString("位置信息权限说明:\n\n");
                titleSpan.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, titleSpan.Length(), SpanTypes.ExclusiveExclusive);
                builder.Append(titleSpan);

                // 添加消息内容（非加粗）
                builder.Append("当您修改或者新建个人地址时，我们会向您请求位置权限。如您拒绝授权提供位置权限，将无法使用相应功能，但不影响您正常使用本应用的其他功能。");
                builder.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 5, SpanTypes.ExclusiveExclusive);
                // 设置到对话框
                customDialog.SetMessage(builder);

                var dialog = customDialog.Create();
                dialog.Window.SetGravity(GravityFlags.Top); // 设置顶部显示
                dialog.Show();
                status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            }

            // 如果权限被授予，返回成功状态
            return status;
        }

        /// <summary>
        /// async void because the WebView does not await this override; the callback grants
        /// geolocation only on Granted, and retain is false, so the WebView asks again next time.
        /// </summary>
        public override async void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback)
        {
            var status = await CheckAndRequestLocationPermission();
            base.OnGeolocationPermissionsShowPrompt(origin, callback);
            callback.Invoke(origin, status == PermissionStatus.Granted, false);
        }
        /// <summary>
        /// The first requested resource that is video capture decides: denied without camera
        /// permission, otherwise the whole request is granted. A null resource list or no video
        /// capture falls to the base handling.
        /// </summary>
        public override void OnPermissionRequest(PermissionRequest request)
        {
            if (request == null)
            {
                return;
            }
            var requestedResources = request.GetResources();
            if(requestedResources != null)
            {
                foreach (var resource in requestedResources)
                {
                    if (resource.Equals(PermissionRequest.ResourceVideoCapture, StringComparison.OrdinalIgnoreCase))
                    {
                        if (Permissions.CheckStatusAsync<Permissions.Camera>().Result != PermissionStatus.Granted)
                        {
                            //不可以扫码
                            request.Deny();
                            return;
                        }
                        // Grants the full resource array, so audio capture requested alongside
                        // video is granted too.
                        request.Grant(request.GetResources());
                        return;
                    }
                } 
            }
            base.OnPermissionRequest(request);
        }
        /// <summary>
        /// Shows the page's alert text natively; with cancelling disabled, the button is the only
        /// way out and it confirms the JsResult, letting the script continue.
        /// </summary>
        public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
        {
            var builder = new AlertDialog.Builder(view.Context);
            builder.SetMessage(message); // 设置消息内容
            builder.SetPositiveButton("确定", (sender, e) => result.Confirm()); // 设置确定按钮

            // 创建并显示对话框
            var dialog = builder.Create();
            dialog.SetCancelable(false);
            dialog.Show();

            return true; // 返回 true 表示 JS 对话框已处理
        }

        /// <summary>
        /// Confirm resolves the script's confirm() as true and cancel as false; since the dialog
        /// cannot be cancelled, one of the two buttons always resolves the JsResult.
        /// </summary>
        public override bool OnJsConfirm(WebView view, string url, string message, JsResult result)
        {
            var builder = new AlertDialog.Builder(view.Context);
            builder.SetMessage(message); // 设置消息内容

            // 设置确定按钮
            builder.SetPositiveButton("确定", (sender, e) => result.Confirm());

            // 设置取消按钮
            builder.SetNegativeButton("取消", (sender, e) => result.Cancel());

            // 创建并显示对话框
            var dialog = builder.Create();
            dialog.SetCancelable(false); // 设置对话框不可取消（点击外部或返回键不会取消）
            dialog.Show();

            return true; // 返回 true 表示 JS 对话框已处理
        }
    }
}
