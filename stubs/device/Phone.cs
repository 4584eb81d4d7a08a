// The device example: plays the phone that runs the app. It starts the stand-in platform, creates
// the app's MainApplication, launches MainActivity with an intent, passes the activity's lifecycle
// on, and carries out what a person does (screen, tap, click, back, open, wait, quit).
using System.Reflection;
using System.Text;
using Android.Content;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Views;
using MauiAndroidHost;
using solmetra.cn;

namespace Device;

public sealed class Phone
{
    public MainActivity Activity { get; private set; }

    /// <summary>Starts the platform and the app, as Android does when the launcher (or a link) opens it.</summary>
    public static async Task<Phone> StartAsync(string dataFolder, string link = null)
    {
        AndroidPlatform.Start(dataFolder);
        var phone = new Phone();
        await AndroidPlatform.Ui.Invoke(() =>
        {
            if (MauiApplication.Current == null)
                new MainApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer).OnCreate();
            var intent = link == null
                ? new Intent(Intent.ActionMain)
                : new Intent(Intent.ActionView, Android.Net.Uri.Parse(link));
            phone.Activity = new MainActivity { Intent = intent };
            phone.Activity.PerformCreate(null);
        });
        return phone;
    }

    public Page Page => Application.Current?.Windows.FirstOrDefault()?.Page;

    /// <summary>What the screen shows: labels, buttons, image buttons, web views and the open popup.</summary>
    public async Task<string> ScreenAsync()
    {
        var (lines, webViews) = await AndroidPlatform.Ui.Invoke(() =>
        {
            var text = new List<string> { $"page {Page?.GetType().Name}" };
            var views = new List<(string, ChromiumWebViewHandler)>();
            foreach (var e in Shown())
            {
                switch (e)
                {
                    case Label l when !string.IsNullOrEmpty(l.Text): text.Add($"  label  {l.Text}"); break;
                    case Button b: text.Add($"  button {b.Text}"); break;
                    case ImageButton i:
                        var tint = i.Behaviors.OfType<IconTintColorBehavior>().FirstOrDefault()?.TintColor;
                        text.Add($"  image  {Image(i)}{(tint == null ? "" : " " + tint.ToArgbHex())}");
                        break;
                    case ProgressBar p: text.Add($"  progress {p.Progress:0.00}"); break;
                    case WebView w when w.Handler is ChromiumWebViewHandler h:
                        text.Add("  web    ");
                        views.Add(($"  web    {w.GetType().Name}", h));
                        break;
                }
            }
            return (text, views);
        });
        var i = 0;
        var screen = new StringBuilder();
        foreach (var line in lines)
        {
            if (line == "  web    ")
            {
                var (name, handler) = webViews[i++];
                string title;
                try { title = await handler.TitleAsync(); } catch { title = ""; }
                screen.AppendLine($"{name} {handler.Url} \"{title}\"");
            }
            else screen.AppendLine(line);
        }
        lock (AndroidPlatform.Alerts)
            foreach (var (alert, _) in AndroidPlatform.Alerts)
                screen.AppendLine($"alert {alert.Title}: {alert.Message}\n  button {alert.Accept}\n  button {alert.Cancel}");
        lock (Android.App.AlertDialog.Shown)
            foreach (var dialog in Android.App.AlertDialog.Shown)
                screen.AppendLine($"dialog {dialog.Message}{string.Concat(dialog.Buttons.Select(b => "\n  button " + b.Text))}");
        foreach (var popup in Popup.Opened)
        {
            screen.AppendLine($"popup {popup.GetType().Name}");
            foreach (var e in AndroidPlatform.Descendants(popup).Where(AndroidPlatform.IsShown))
                if (e is Label l) screen.AppendLine($"  label  {l.Text}");
                else if (e is Button b) screen.AppendLine($"  button {b.Text}");
        }
        return screen.ToString();
    }

    IEnumerable<Element> Shown() =>
        Page == null ? [] : AndroidPlatform.Descendants(Page).Where(AndroidPlatform.IsShown);

    static string Image(ImageButton i) => (i.Source as FileImageSource)?.File;

    /// <summary>Taps the topmost visible button, image button or tappable element with that text, name or image.</summary>
    public Task<bool> TapAsync(string what) => AndroidPlatform.Ui.Invoke(() =>
    {
        lock (AndroidPlatform.Alerts)
            if (AndroidPlatform.Alerts.LastOrDefault() is { Alert: not null } open)
            {
                if (what != open.Alert.Accept && what != open.Alert.Cancel) return false;
                open.Answer.TrySetResult(what == open.Alert.Accept);
                return true;
            }
        Android.App.AlertDialog dialog;
        lock (Android.App.AlertDialog.Shown) dialog = Android.App.AlertDialog.Shown.LastOrDefault();
        if (dialog != null) return dialog.Tap(what);
        var popup = Popup.Opened.LastOrDefault();
        var candidates = popup != null
            ? AndroidPlatform.Descendants(popup).Where(AndroidPlatform.IsShown)
            : Shown();
        bool Matches(Element e) =>
            e.StyleId == what
            || e is Button b && b.Text == what
            || e is ImageButton i && (Image(i) == what || Path.GetFileNameWithoutExtension(Image(i) ?? "") == what)
            || e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
                && AndroidPlatform.Descendants(v).OfType<Label>().Any(l => l.Text == what);
        // The last match in tree order counts as topmost, with no hit-testing by position as a
        // real touch would have.
        var target = candidates.LastOrDefault(Matches);
        switch (target)
        {
            // Pressed, Released and Clicked in this order play a whole press and release on the
            // button.
            case IButton button:
                button.Pressed();
                button.Released();
                button.Clicked();
                return true;
            case View view:
                // SendTapped is not public in MAUI, so reflection runs each recognizer's tap
                // handling (its Tapped event and command) as a real touch would.
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(tap, [view, null]);
                return true;
            default:
                return false;
        }
    });

    /// <summary>Clicks the element that the selector finds in the topmost visible web view.</summary>
    public async Task ClickAsync(string selector)
    {
        var webView = await AndroidPlatform.Ui.Invoke(AndroidPlatform.TopWebView);
        await webView.ClickAsync(selector);
    }

    /// <summary>The hardware back button.</summary>
    public Task<bool> BackAsync() => AndroidPlatform.Ui.Invoke(() => Page.SendBackButtonPressed());

    /// <summary>A VIEW intent to the running activity, as a tapped link.</summary>
    public Task OpenAsync(string uri) => AndroidPlatform.Ui.Invoke(() =>
        Activity.PerformNewIntent(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri))));

    /// <summary>Stops the activity (the app saves what it keeps on sleep) and the browser.</summary>
    public async Task QuitAsync()
    {
        await AndroidPlatform.Ui.Invoke(() => Activity.PerformStop());
        await Task.Delay(500);
        await ChromiumBrowser.CloseAsync();
    }
}
