// Stand-in for the Android host (Mono.Android): the app model, content, webkit, text and Java types
// that the app's first-commit files call. Plain and local: no device, no JVM.
using Android.Runtime;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";
    }
}

namespace Android.Net
{
    /// <summary>An Android uri; it keeps the text it was parsed from.</summary>
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        /// <summary>
        /// A null string gives null here, unlike Android, whose Uri.parse throws a
        /// NullPointerException. Any other text is kept as given, without parsing.
        /// </summary>
        public static Uri Parse(string uriString) => uriString == null ? null : new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Content
{
    using Android.Content.PM;

    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        /// <summary>
        /// The package name is fixed in this stub; on Android it is the package of the app the
        /// context belongs to.
        /// </summary>
        public virtual string PackageName => "cn.com.solmetra.haitaomi";
        public virtual PackageManager PackageManager { get; } = new PackageManager();
        /// <summary>
        /// Only the notification service name yields an object here and every other name gives
        /// null, unlike Android, which returns the matching system service.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? new Android.App.NotificationManager() : null;
        public virtual Java.IO.File GetExternalFilesDir(string type) =>
            new Java.IO.File(Path.Combine(Path.GetTempPath(), PackageName, type ?? ""));
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public Context BaseContext { get; protected set; }
    }

    public class ComponentName : Java.Lang.Object { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri data) { Action = action; Data = data; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; private set; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public string DataString => Data?.ToString();
        /// <summary>
        /// The extra is dropped in this stub, whereas Android stores it in the intent's extras.
        /// </summary>
        public Intent PutExtra(string name, Java.Lang.Object value) => this;
        /// <summary>
        /// Always null here, so no activity ever resolves; Android returns the component that would
        /// handle the intent.
        /// </summary>
        public ComponentName ResolveActivity(PackageManager pm) => null;
    }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400,
        SmallestScreenSize = 0x800, Density = 0x1000,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
    }

    /// <summary>The device's installed apps, by package name (the device sets them).</summary>
    public class PackageManager : Java.Lang.Object
    {
        public static HashSet<string> InstalledPackages { get; } = new();

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        /// <summary>
        /// The flags are ignored and the version name is fixed. Only the app's own package and
        /// packages listed in InstalledPackages resolve.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName == "cn.com.solmetra.haitaomi")
                return new PackageInfo { PackageName = packageName, VersionName = "1.0.0" };
            if (!InstalledPackages.Contains(packageName))
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = "1.0" };
        }
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.OS;

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public string TaskAffinity { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Process { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string[] DataSchemes { get; set; }
        public bool AutoVerify { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void CancelAll() => Console.WriteLine("[notifications] cleared");
    }

    /// <summary>The process's application: it holds the app context and the lifecycle callbacks.</summary>
    public class Application : ContextWrapper
    {
        public static Context Context { get; private set; } = new Context();

        internal readonly List<IActivityLifecycleCallbacks> callbacks = new();

        public Application() { Context = this; }
        public Application(IntPtr handle, JniHandleOwnership transfer) : this() { }

        public virtual void OnCreate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    /// <summary>An activity; like Android's, its base lifecycle methods tell the application's callbacks.</summary>
    public class Activity : ContextWrapper
    {
        public Activity() : base(Application.Context) { }
        public Intent Intent { get; set; }
        public Application Application => Application.Context as Application;

        IEnumerable<Application.IActivityLifecycleCallbacks> Callbacks =>
            Application?.callbacks.ToArray() ?? Array.Empty<Application.IActivityLifecycleCallbacks>();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            foreach (var c in Callbacks) c.OnActivityCreated(this, savedInstanceState);
        }
        protected virtual void OnStart() { foreach (var c in Callbacks) c.OnActivityStarted(this); }
        protected virtual void OnResume() { foreach (var c in Callbacks) c.OnActivityResumed(this); }
        protected virtual void OnPause() { foreach (var c in Callbacks) c.OnActivityPaused(this); }
        protected virtual void OnStop() { foreach (var c in Callbacks) c.OnActivityStopped(this); }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>
        /// Finish does nothing here, so the activity is not closed. StartActivityForResult starts
        /// nothing, and no result ever reaches OnActivityResult.
        /// </summary>
        public void Finish() { }
        public void StartActivityForResult(Intent intent, int requestCode) { }

        // The host (the device) drives the lifecycle through these, as Android's ActivityThread does.
        public void PerformCreate(Bundle savedInstanceState) { OnCreate(savedInstanceState); OnStart(); OnResume(); }
        public void PerformNewIntent(Intent intent) { OnPause(); OnNewIntent(intent); OnResume(); }
        public void PerformStop() { OnPause(); OnStop(); }
    }

    public class Service : ContextWrapper { }

    /// <summary>A dialog; shown, it stays on the device's screen until one of its buttons is tapped.</summary>
    public class AlertDialog : Java.Lang.Object
    {
        /// <summary>The dialogs on the screen, the topmost last.</summary>
        public static List<AlertDialog> Shown { get; } = new();

        public string Message { get; private init; }
        public List<(string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; } = new();
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public void SetCancelable(bool flag) { }
        public void Show() { lock (Shown) Shown.Add(this); }

        /// <summary>Taps the button with that text: its handler runs and the dialog closes.</summary>
        public bool Tap(string text)
        {
            var button = Buttons.FirstOrDefault(b => b.Text == text);
            if (button.Text == null) return false;
            lock (Shown) Shown.Remove(this);
            button.Handler?.Invoke(this, new DialogClickEventArgs());
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            string message;
            readonly List<(string, EventHandler<DialogClickEventArgs>)> buttons = new();
            public Builder(Context context) { }
            public Builder SetMessage(Java.Lang.ICharSequence message) { this.message = message?.ToString(); return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Add((text, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Add((text, handler)); return this; }
            public AlertDialog Create()
            {
                var dialog = new AlertDialog { Message = message };
                dialog.Buttons.AddRange(buttons);
                return dialog;
            }
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags { Top = 48, Bottom = 80, Center = 17 }

    public class Window : Java.Lang.Object
    {
        public void SetGravity(GravityFlags gravity) { }
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
}

namespace Android.Text
{
    public enum SpanTypes { ExclusiveExclusive = 33 }

    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        public SpannableString(string text) { this.text = text; }
        public int Length() => text.Length;
        /// <summary>
        /// Spans are not kept in this stub, so only the plain text survives; Android stores the
        /// span to style that range.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        public override string ToString() => text;
    }

    public class SpannableStringBuilder : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly System.Text.StringBuilder text = new();
        public SpannableStringBuilder Append(Java.Lang.ICharSequence value) { text.Append(value); return this; }
        public SpannableStringBuilder Append(string value) { text.Append(value); return this; }
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }
        public override string ToString() => text.ToString();
    }
}

namespace Android.Text.Style
{
    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(Android.Graphics.TypefaceStyle style) { }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

namespace Android.Webkit
{
    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }

    public class WebSettings : Java.Lang.Object
    {
        /// <summary>The system web view's user agent on a phone.</summary>
        public static string GetDefaultUserAgent(Android.Content.Context context) =>
            "Mozilla/5.0 (Linux; Android 14; Pixel 8) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/126.0.0.0 Mobile Safari/537.36";
        public MixedContentHandling MixedContentMode { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public void SetGeolocationEnabled(bool flag) { }
    }

    public class WebView : Java.Lang.Object
    {
        public Android.Content.Context Context { get; set; }
        public WebSettings Settings { get; } = new WebSettings();
        public WebChromeClient WebChromeClient { get; private set; }
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
    }

    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    /// <summary>The answer to a page's dialog: the web view gives what to do for each.</summary>
    public class JsResult : Java.Lang.Object
    {
        readonly Action<bool> answer;
        public JsResult(Action<bool> answer) { this.answer = answer; }
        public void Confirm() => answer(true);
        public void Cancel() => answer(false);
    }

    public class PermissionRequest : Java.Lang.Object
    {
        public const string ResourceVideoCapture = "android.webkit.resource.VIDEO_CAPTURE";
        /// <summary>
        /// Always empty here, unlike Android, which lists the resources the page asked for. Grant
        /// and Deny do nothing.
        /// </summary>
        public string[] GetResources() => Array.Empty<string>();
        public void Grant(string[] resources) { }
        public void Deny() { }
    }

    public static class GeolocationPermissions
    {
        public interface ICallback : IJavaObject
        {
            void Invoke(string origin, bool allow, bool retain);
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnReceivedTitle(WebView view, string title) { }
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;
        public virtual void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback) { }
        public virtual void OnPermissionRequest(PermissionRequest request) { }
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
        public virtual bool OnJsConfirm(WebView view, string url, string message, JsResult result) => false;

        public abstract class FileChooserParams : Java.Lang.Object
        {
            public abstract bool IsCaptureEnabled { get; }
        }
    }
}

namespace Java.Lang
{
    public interface ICharSequence : Android.Runtime.IJavaObject { }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public partial class Object
    {
        public static implicit operator Object(Object[] value) => new JavaArray(value);

        sealed class JavaArray : Object
        {
            public JavaArray(Object[] items) { Items = items; }
            public Object[] Items { get; }
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        /// <summary>
        /// Only files are deleted here; java.io.File.delete also removes an empty directory.
        /// </summary>
        public bool Delete() { if (!System.IO.File.Exists(Path)) return false; System.IO.File.Delete(Path); return true; }

        /// <summary>
        /// This stub does not check the prefix or suffix. Java throws IllegalArgumentException for
        /// a prefix shorter than three characters and uses .tmp for a null suffix.
        /// </summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            var dir = directory?.Path ?? System.IO.Path.GetTempPath();
            Directory.CreateDirectory(dir);
            var path = System.IO.Path.Combine(dir, prefix + Guid.NewGuid().ToString("N") + suffix);
            System.IO.File.WriteAllBytes(path, Array.Empty<byte>());
            return new File(path);
        }
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public DateTime Value { get; } = DateTime.Now;
    }
}

namespace Java.Text
{
    public class SimpleDateFormat : Java.Lang.Object
    {
        readonly string pattern;
        public SimpleDateFormat(string pattern) { this.pattern = pattern; }
        /// <summary>
        /// The pattern is read as a .NET custom date format, not with Java's pattern letters. A
        /// pattern such as yyyyMMdd_HHmmss means the same in both, but others may not.
        /// </summary>
        public string Format(Java.Util.Date date) => date.Value.ToString(pattern.Replace("HH", "HH"));
    }
}

namespace AndroidX.Core.Content
{
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// Builds the uri from the authority and the file name only, unlike AndroidX. AndroidX maps
        /// the path through the provider's configured roots and throws IllegalArgumentException for
        /// a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse($"content://{authority}/{System.IO.Path.GetFileName(file.Path)}");
    }
}

// Namespaces that the first-commit files import without calling a member of them.
namespace Android.Media { public class MediaScannerConnection : Java.Lang.Object { } }
namespace Android.Widget { public class Toast : Java.Lang.Object { } }
namespace Android.Database { public class Cursor : Java.Lang.Object { } }
namespace Android.Content.Res { public class Resources : Java.Lang.Object { } }
namespace AndroidX.Browser.Trusted { public class TrustedWebActivityService : Android.App.Service { } }
namespace AndroidX.Core.App { public class NotificationCompat : Java.Lang.Object { } }
namespace Com.Google.Android.Material.Button { public class MaterialButton : Java.Lang.Object { } }
namespace Android.Telecom { public class TelecomManager : Java.Lang.Object { } }
namespace Java.Net { public class URL : Java.Lang.Object { } }
