// Stand-in for what Android sets up for a MAUI app before and while it runs: the UI thread and
// dispatcher, the Essentials implementations (through their internal setters), and handlers for
// each shown page and its web views.
using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Media;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Storage;
using Microsoft.Extensions.DependencyInjection;

namespace MauiAndroidHost
{
    public static class AndroidPlatform
    {
        public static UiThread Ui { get; private set; }
        public static string DataFolder { get; private set; }

        /// <summary>Starts the platform: call once, before the app is created.</summary>
        public static void Start(string dataFolder)
        {
            if (Ui != null) return;
            DataFolder = Directory.CreateDirectory(dataFolder).FullName;
            Ui = new UiThread();
            var dispatcher = new UiDispatcher(Ui);
            DispatcherProvider.SetCurrent(dispatcher);
            SetDefault(typeof(Preferences), "SetDefault", new FilePreferences(Path.Combine(DataFolder, "preferences.json")));
            SetDefault(typeof(Clipboard), "SetDefault", new MemoryClipboard());
            SetDefault(typeof(Launcher), "SetDefault", new PrintingLauncher());
            SetDefault(typeof(Screenshot), "SetDefault", new WebViewScreenshot(CaptureAsync));
            SetDefault(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
            SetDefault(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => Ui.IsCurrent), (Action<Action>)Ui.Post);
        }

        static void SetDefault(Type type, string setter, params object[] values) =>
            type.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, values);

        /// <summary>The app's MauiContext: its application, window, pages and web views share it.</summary>
        public static IMauiContext Context { get; private set; }

        /// <summary>Gives the application its handler before any activity starts, as MauiApplication.OnCreate does.</summary>
        public static void Create(IServiceProvider services, IApplication application)
        {
            Context = new MauiContext(new PlatformServices(services));
            var host = new ApplicationHost();
            host.SetMauiContext(Context);
            ((Application)application).Handler = host;
        }

        /// <summary>Shows the window: its page, and each page it is given later, get handlers.</summary>
        public static void Show(IWindow window)
        {
            var controlsWindow = (Window)window;
            var host = new WindowHost();
            host.SetMauiContext(Context);
            controlsWindow.Handler = host;
            window.FrameChanged(new Rect(0, 0, ScreenWidth, ScreenHeight));
            Attach(controlsWindow.Page);
            controlsWindow.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Window.Page)) Attach(controlsWindow.Page);
            };
        }

        /// <summary>Gives the page a handler whose MauiContext holds the app's services, and each web view in it a Chromium one.</summary>
        static void Attach(Element page)
        {
            if (page == null) return;
            if (page is VisualElement visual && visual.Handler == null)
            {
                var host = new PageHost();
                host.SetMauiContext(Context);
                visual.Handler = host;
            }
            foreach (var webView in Descendants(page).OfType<WebView>().Where(w => w.Handler == null))
            {
                var handler = new ChromiumWebViewHandler(Ui);
                handler.SetMauiContext(Context);
                webView.Handler = handler;
            }
        }

        public static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
                foreach (var d in Descendants(child))
                    yield return d;
        }

        /// <summary>The phone's screen, in device-independent units.</summary>
        public const double ScreenWidth = 412, ScreenHeight = 915;

        /// <summary>Whether the element and all its parents are visible and not moved off the screen.</summary>
        public static bool IsShown(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e is VisualElement v && (!v.IsVisible || Math.Abs(v.TranslationX) >= ScreenWidth || Math.Abs(v.TranslationY) >= ScreenHeight))
                    return false;
            return true;
        }

        /// <summary>The topmost visible web view of the shown page.</summary>
        public static ChromiumWebViewHandler TopWebView()
        {
            var page = (Application.Current?.Windows.FirstOrDefault())?.Page;
            return page == null ? null : Descendants(page).OfType<WebView>().Where(IsShown).Select(w => w.Handler).OfType<ChromiumWebViewHandler>().LastOrDefault();
        }

        static async Task<byte[]> CaptureAsync()
        {
            var webView = await Ui.Invoke(TopWebView);
            return webView == null ? Array.Empty<byte>() : await webView.ScreenshotAsync();
        }

        /// <summary>The alerts the app shows, until they are answered (the device shows and taps them).</summary>
        public static List<(AlertArguments Alert, TaskCompletionSource<bool> Answer)> Alerts { get; } = new();

        static Task<bool> ShowAlert(Page page, AlertArguments alert)
        {
            Console.WriteLine($"[alert] {alert.Title}: {alert.Message} [{alert.Accept}|{alert.Cancel}]");
            var answer = new TaskCompletionSource<bool>();
            lock (Alerts) Alerts.Add((alert, answer));
            answer.Task.ContinueWith(_ => { lock (Alerts) Alerts.RemoveAll(a => a.Answer == answer); });
            return answer.Task;
        }

        /// <summary>The app's services, and the alert dialog that Android shows for MAUI.</summary>
        sealed class PlatformServices(IServiceProvider services) : IServiceProvider, IKeyedServiceProvider
        {
            public object GetService(Type serviceType) => services.GetService(serviceType);
            public object GetKeyedService(Type serviceType, object serviceKey) =>
                "Microsoft.Maui.Controls.DisplayAlert".Equals(serviceKey) && serviceType == typeof(Func<Page, AlertArguments, Task<bool>>)
                    ? (Func<Page, AlertArguments, Task<bool>>)ShowAlert
                    : (services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);
            public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
                GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType}");
        }

        sealed class ApplicationHost : ElementHandler<IApplication, object>
        {
            public ApplicationHost() : base(new PropertyMapper<IApplication, ApplicationHost>()) { }
            protected override object CreatePlatformElement() => new object();
        }

        sealed class WindowHost : ElementHandler<IWindow, object>
        {
            public WindowHost() : base(new PropertyMapper<IWindow, WindowHost>()) { }
            protected override object CreatePlatformElement() => new object();
        }

        sealed class PageHost : ViewHandler<IView, object>
        {
            public PageHost() : base(new PropertyMapper<IView, PageHost>()) { }
            protected override object CreatePlatformView() => new object();
        }
    }
}
