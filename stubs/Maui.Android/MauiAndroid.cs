// Stand-in for MAUI's Android layer (Microsoft.Maui on net-android): MauiApplication builds the
// app and gives it its handler, MauiAppCompatActivity creates its window and passes stop/resume to
// it, plus the helpers that the app's files name (MauiWebChromeClient, ContextExtensions.GetActivity,
// CurrentActivity).
using Android.App;
using Android.OS;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : Android.App.Application
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }

        public static MauiApplication Current { get; private set; }
        public IServiceProvider Services { get; private set; }
        public IApplication Application { get; private set; }

        protected abstract MauiApp CreateMauiApp();

        public override void OnCreate()
        {
            Current = this;
            var app = CreateMauiApp();
            Services = app.Services;
            Application = Services.GetRequiredService<IApplication>();
            MauiAndroidHost.AndroidPlatform.Create(Services, Application);
            base.OnCreate();
        }
    }

    /// <summary>
    /// Derives from Activity, where MAUI's class derives from AppCompatActivity.
    /// </summary>
    public class MauiAppCompatActivity : Activity
    {
        bool stopped;

        /// <summary>The window this activity shows (created on create, as MAUI does).</summary>
        public IWindow Window { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ApplicationModel.PlatformExtensions.Current = this;
            base.OnCreate(savedInstanceState);
            Window = MauiApplication.Current.Application.CreateWindow(null);
            MauiAndroidHost.AndroidPlatform.Show(Window);
            Window.Created();
            Window.Activated();
        }

        protected override void OnResume()
        {
            ApplicationModel.PlatformExtensions.Current = this;
            base.OnResume();
            if (stopped)
            {
                stopped = false;
                Window?.Resumed();
                Window?.Activated();
            }
        }

        protected override void OnStop()
        {
            Window?.Deactivated();
            Window?.Stopped();
            stopped = true;
            base.OnStop();
        }
    }

    public class MauiWebChromeClient : Android.Webkit.WebChromeClient
    {
        /// <summary>
        /// The handler is ignored here, while MAUI's client keeps it.
        /// </summary>
        public MauiWebChromeClient(Handlers.IWebViewHandler handler) { }
    }
}

namespace Microsoft.Maui.Platform
{
    public static class ContextExtensions
    {
        /// <summary>
        /// Falls back to the current activity where MAUI returns null for a context that leads to
        /// no activity.
        /// </summary>
        public static Activity GetActivity(this Android.Content.Context context) => context switch
        {
            Activity activity => activity,
            Android.Content.ContextWrapper wrapper when wrapper.BaseContext != null && wrapper.BaseContext != context => wrapper.BaseContext.GetActivity(),
            _ => ApplicationModel.PlatformExtensions.Current,
        };
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class PlatformExtensions
    {
        internal static Activity Current { get; set; }

        extension(Platform)
        {
            /// <summary>The activity in front, as MAUI's Android Platform gives it.</summary>
            public static Activity CurrentActivity => Current;
        }
    }
}
