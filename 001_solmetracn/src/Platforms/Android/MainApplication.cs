/*
 * Android application entry point: builds the MAUI app through MauiProgram, then registers
 * DeeplinkActivityLifecycleCallbacks so it receives the app's activity lifecycle events.
 */
using Android.App;
using Android.Runtime;

namespace solmetra.cn;

[Application]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();

    public override void OnCreate()
    {
        base.OnCreate();
        RegisterActivityLifecycleCallbacks(new DeeplinkActivityLifecycleCallbacks());
    }
}
