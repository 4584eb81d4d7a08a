// Stand-in for Android's system WebView behind MAUI's WebView: Debian's Chromium driven through
// PuppeteerSharp, one page (in its own window) per web view, with Android's navigation hooks.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Maui.Handlers;
using PuppeteerSharp;
using IBrowser = PuppeteerSharp.IBrowser;

namespace MauiAndroidHost
{
    /// <summary>The one browser that every web view of the device shares.</summary>
    public static class ChromiumBrowser
    {
        static Task<IBrowser> browser;
        static readonly object gate = new();

        public static Task<IBrowser> GetAsync()
        {
            lock (gate)
                return browser ??= Puppeteer.LaunchAsync(new LaunchOptions
                {
                    ExecutablePath = Environment.GetEnvironmentVariable("CHROMIUM_PATH") ?? "/usr/bin/chromium",
                    Headless = true,
                    Pipe = true,
                    Args =
                    [
                        "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run",
                        "--disable-background-networking", "--disable-component-update", "--disable-sync",
                        "--user-data-dir=" + Profile(),
                        "--disable-features=BackForwardCache",
                    ],
                });
        }

        /// <summary>The web view's data (cookies too) stays in the app's data folder, as on a phone.</summary>
        static string Profile()
        {
            if (AndroidPlatform.DataFolder == null) return Directory.CreateTempSubdirectory("chromium-").FullName;
            var folder = Path.Combine(AndroidPlatform.DataFolder, "webview");
            // Android's WebView keeps cookies without an expiry date until the app removes them;
            // Chromium keeps them across a restart when it restores its last session (its tabs are dropped:
            // the app opens its own pages).
            var profile = Directory.CreateDirectory(Path.Combine(folder, "Default")).FullName;
            var sessions = Path.Combine(profile, "Sessions");
            if (Directory.Exists(sessions)) Directory.Delete(sessions, true);
            var file = Path.Combine(profile, "Preferences");
            var preferences = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) : new JsonObject();
            (preferences["session"] ??= new JsonObject())["restore_on_startup"] = 1;
            File.WriteAllText(file, preferences.ToJsonString());
            return folder;
        }

        public static async Task CloseAsync()
        {
            Task<IBrowser> running;
            lock (gate) { running = browser; browser = null; }
            if (running != null) await (await running).CloseAsync();
        }
    }

    /// <summary>The platform view: Android's web view, shown by one Chromium page, in the activity in front.</summary>
    public sealed class ChromiumView : Android.Webkit.WebView
    {
        internal ChromiumView(Task<IPage> page) { Page = page; Context = Microsoft.Maui.ApplicationModel.PlatformExtensions.Current; }
        public Task<IPage> Page { get; }
    }

    public class ChromiumWebViewHandler : WebViewHandler, IWebViewDelegate
    {
        // Every navigation the page starts (link, script, target=_blank, window.open, custom scheme)
        // is held in the page and reported, so that the app decides while the page it leaves is still
        // there, as Android's shouldOverrideUrlLoading does. Web urls the app allows are then loaded.
        const string NavigationScript = """
            (() => {
              const web = /^(https?|about|data|blob|javascript):/i;
              const report = u => { try { window.__appNavigate(String(u)); } catch (e) { } };
              const go = u => { const url = new URL(u, location.href).href; if (web.test(url)) location.href = url; else report(url); };
              if (window.navigation) navigation.addEventListener('navigate', e => {
                const u = e.destination.url;
                if (!e.cancelable || e.destination.sameDocument || e.formData || e.downloadRequest != null) return;
                if (web.test(u) && !/^https?:/i.test(u)) return;
                e.preventDefault(); report(u);
              });
              document.addEventListener('click', e => {
                const a = e.target instanceof Element ? e.target.closest('a[href]') : null;
                if (!a || e.defaultPrevented || a.target !== '_blank') return;
                e.preventDefault(); go(a.href);
              });
              window.open = u => { if (u) go(u); return null; };
            })();
            """;

        static readonly JsonSerializerOptions RawJson = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static readonly new IPropertyMapper<IWebView, IWebViewHandler> Mapper =
            new PropertyMapper<IWebView, IWebViewHandler>(WebViewHandler.Mapper)
            {
                [nameof(IWebView.Source)] = (h, v) => v.Source?.Load((ChromiumWebViewHandler)h),
                [nameof(IWebView.UserAgent)] = (h, v) => ((ChromiumWebViewHandler)h).Run(p => p.SetUserAgentAsync(v.UserAgent ?? "")),
            };

        public static readonly new CommandMapper<IWebView, IWebViewHandler> CommandMapper =
            new(WebViewHandler.CommandMapper)
            {
                [nameof(IWebView.EvaluateJavaScriptAsync)] = (h, v, a) => ((ChromiumWebViewHandler)h).Evaluate((EvaluateJavaScriptAsyncRequest)a),
                [nameof(IWebView.Eval)] = (h, v, a) => ((ChromiumWebViewHandler)h).Now(p => p.Client.SendAsync("Runtime.evaluate", new { expression = (string)a })),
                [nameof(IWebView.GoBack)] = (h, v, a) => ((ChromiumWebViewHandler)h).Run(p => ((ChromiumWebViewHandler)h).GoHistory(p, -1)),
                [nameof(IWebView.GoForward)] = (h, v, a) => ((ChromiumWebViewHandler)h).Run(p => ((ChromiumWebViewHandler)h).GoHistory(p, 1)),
                [nameof(IWebView.Reload)] = (h, v, a) => ((ChromiumWebViewHandler)h).Run(p =>
                {
                    ((ChromiumWebViewHandler)h).Allow(p.Url);
                    return Start(p.Client.SendAsync("Page.reload"));
                }),
            };

        readonly UiThread ui;
        readonly List<Task> evaluations = new();
        readonly List<string> allowed = new();
        Task queue = Task.CompletedTask;

        public ChromiumWebViewHandler(UiThread ui) : base(Mapper, CommandMapper) { this.ui = ui; }

        public ChromiumView View => (ChromiumView)PlatformView;

        /// <summary>The url the page shows now.</summary>
        public string Url => View.Page.IsCompletedSuccessfully ? View.Page.Result.Url : null;

        protected override object CreatePlatformView() => new ChromiumView(OpenPageAsync(VirtualView?.UserAgent));

        async Task<IPage> OpenPageAsync(string userAgent)
        {
            var browser = await ChromiumBrowser.GetAsync();
            var page = await browser.NewPageAsync(new CreatePageOptions { Type = CreatePageType.Window });
            await page.SetViewportAsync(new ViewPortOptions { Width = 412, Height = 820 });
            if (!string.IsNullOrEmpty(userAgent)) await page.SetUserAgentAsync(userAgent);
            page.Dialog += (s, e) => ui.Post(() => OnDialog(page, e.Dialog));
            page.Load += (s, e) => ui.Post(() =>
            {
                VirtualView?.Navigated(WebNavigationEvent.NewPage, page.Url, WebNavigationResult.Success);
                _ = UpdateCanGoBack(page);
            });
            page.FrameNavigated += (s, e) => { if (e.Frame == page.MainFrame) _ = UpdateCanGoBack(page); };
            await page.ExposeFunctionAsync<string, bool>("__appNavigate", url =>
            {
                _ = DecideAsync(page, url);
                return true;
            });
            await page.EvaluateExpressionOnNewDocumentAsync(NavigationScript);
            page.Client.MessageReceived += (s, e) =>
            {
                if (e.MessageID == "Fetch.requestPaused") _ = OnRequestPausedAsync(page, e.MessageData);
            };
            await page.Client.SendAsync("Fetch.enable", new
            {
                patterns = new object[]
                {
                    new { urlPattern = "*", resourceType = "Document", requestStage = "Request" },
                    new { urlPattern = "*", resourceType = "Document", requestStage = "Response" },
                },
            });
            return page;
        }

        /// <summary>
        /// A page's alert or confirm goes to the app's chrome client, as Android's WebView does; where
        /// there is none, or it doesn't handle the dialog, the dialog is printed and accepted.
        /// </summary>
        void OnDialog(IPage page, Dialog dialog)
        {
            var result = new Android.Webkit.JsResult(ok => Now(_ => ok ? dialog.Accept() : dialog.Dismiss()));
            var client = View.WebChromeClient;
            var handled = dialog.DialogType switch
            {
                DialogType.Alert => client?.OnJsAlert(View, page.Url, dialog.Message, result),
                DialogType.Confirm => client?.OnJsConfirm(View, page.Url, dialog.Message, result),
                _ => null,
            };
            if (handled == true) return;
            Console.WriteLine($"[dialog] {dialog.Message}");
            result.Confirm();
        }

        /// <summary>A navigation the page started: the app decides, then an allowed web url loads.</summary>
        async Task DecideAsync(IPage page, string url)
        {
            if (await ui.Invoke(() => VirtualView?.Navigating(WebNavigationEvent.NewPage, url) ?? true)) return;
            if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase)) await LoadAsync(page, url);
        }

        /// <summary>Loads the url once the scripts the app ran on the page it leaves have answered.</summary>
        async Task LoadAsync(IPage page, string url)
        {
            Task[] pending;
            lock (evaluations) pending = evaluations.ToArray();
            await Task.WhenAny(Task.WhenAll(pending), Task.Delay(3000));
            Allow(url);
            await Start(page.Client.SendAsync("Page.navigate", new { url }));
        }

        void Allow(string url)
        {
            lock (allowed) allowed.Add(Key(url));
        }

        /// <summary>The url as the browser requests it: no fragment, normalised.</summary>
        static string Key(string url) =>
            Uri.TryCreate(url.Split('#')[0], UriKind.Absolute, out var uri) ? uri.AbsoluteUri : url;

        /// <summary>
        /// Main-frame loads that no decision was asked for yet (redirects, form posts, reloads from
        /// scripts) ask the app here; the ones it allowed already go on.
        /// </summary>
        async Task OnRequestPausedAsync(IPage page, JsonElement e)
        {
            var requestId = e.GetProperty("requestId").GetString();
            var url = e.GetProperty("request").GetProperty("url").GetString();
            string target = null;
            if (e.GetProperty("frameId").GetString() != page.MainFrame?.Id)
                target = null;
            else if (!e.TryGetProperty("responseStatusCode", out var status))
            {
                lock (allowed) target = allowed.Remove(Key(url)) ? null : url;
            }
            else if (status.GetInt32() is >= 300 and < 400 && Location(e) is string location)
                target = new Uri(new Uri(url), location).AbsoluteUri;
            var cancel = target != null && await ui.Invoke(() => VirtualView?.Navigating(WebNavigationEvent.NewPage, target) ?? false);
            Now(p => cancel
                ? p.Client.SendAsync("Fetch.failRequest", new { requestId, errorReason = "Aborted" })
                : p.Client.SendAsync("Fetch.continueRequest", new { requestId }));
        }

        static string Location(JsonElement e) =>
            e.TryGetProperty("responseHeaders", out var headers)
                ? headers.EnumerateArray().Where(h => h.GetProperty("name").GetString().Equals("location", StringComparison.OrdinalIgnoreCase))
                    .Select(h => h.GetProperty("value").GetString()).FirstOrDefault()
                : null;

        async Task UpdateCanGoBack(IPage page)
        {
            try
            {
                var history = await page.Client.SendAsync("Page.getNavigationHistory");
                var canGoBack = history?.GetProperty("currentIndex").GetInt32() > 0;
                ui.Post(() => { if (VirtualView != null) VirtualView.CanGoBack = canGoBack; });
            }
            catch (PuppeteerException)
            {
            }
        }

        async Task GoHistory(IPage page, int step)
        {
            var history = (await page.Client.SendAsync("Page.getNavigationHistory")).Value;
            var index = history.GetProperty("currentIndex").GetInt32() + step;
            var entries = history.GetProperty("entries");
            if (index < 0 || index >= entries.GetArrayLength()) return;
            Allow(entries[index].GetProperty("url").GetString());
            await Start(page.Client.SendAsync("Page.navigateToHistoryEntry", new { entryId = entries[index].GetProperty("id").GetInt32() }));
        }

        /// <summary>Runs the operation on the page, after the ones asked for before it.</summary>
        void Run(Func<IPage, Task> operation)
        {
            var page = View.Page;
            lock (this) queue = queue.ContinueWith(_ => Attempt(page, operation)).Unwrap();
        }

        /// <summary>Runs the operation on the page at once (once the page exists), beside the queued ones.</summary>
        void Now(Func<IPage, Task> operation) => _ = Attempt(View.Page, operation);

        static async Task Attempt(Task<IPage> page, Func<IPage, Task> operation)
        {
            try { await operation(await page); }
            catch (Exception e) { Console.Error.WriteLine($"[webview] {e.Message}"); }
        }

        void Evaluate(EvaluateJavaScriptAsyncRequest request)
        {
            var done = request.Task;
            lock (evaluations) evaluations.Add(done);
            done.ContinueWith(t => { lock (evaluations) evaluations.Remove(t); });
            Now(page => EvaluateAsync(page, request));
        }

        /// <summary>Android's evaluateJavascript: the result as raw JSON, "null" for undefined or an error.</summary>
        static async Task EvaluateAsync(IPage page, EvaluateJavaScriptAsyncRequest request)
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    var value = await page.MainFrame.EvaluateExpressionAsync<JsonElement>(request.Script);
                    request.SetResult(value.ValueKind == JsonValueKind.Undefined ? "null" : JsonSerializer.Serialize(value, RawJson));
                    return;
                }
                catch (PuppeteerException e) when (attempt < 200 && e.Message.Contains("context was destroyed"))
                {
                    // A navigation in flight has no context to run in yet: wait it out.
                    await Task.Delay(50);
                }
                catch (Exception e) when (page.IsClosed || e.Message.Contains(" closed", StringComparison.OrdinalIgnoreCase))
                {
                    // A closed web view answers no more scripts.
                    return;
                }
                catch (Exception)
                {
                    request.SetResult("null");
                    return;
                }
            }
        }

        /// <summary>MAUI's LoadUrl on Android: the app is asked first, then the url loads.</summary>
        void IWebViewDelegate.LoadUrl(string url)
        {
            if (VirtualView?.Navigating(WebNavigationEvent.NewPage, url) == true) return;
            Run(p => LoadAsync(p, url));
        }

        /// <summary>Starts a navigation without waiting for it: it goes on once the app has decided on it.</summary>
        static Task Start(Task navigation)
        {
            navigation.ContinueWith(t => Console.Error.WriteLine($"[webview] {t.Exception?.InnerException?.Message}"), TaskContinuationOptions.OnlyOnFaulted);
            return Task.CompletedTask;
        }

        void IWebViewDelegate.LoadHtml(string html, string baseUrl) =>
            Run(p => p.SetContentAsync(string.IsNullOrEmpty(baseUrl) ? html ?? "" : $"<base href=\"{baseUrl}\">{html}"));

        /// <summary>The device's click on the first element the selector finds, as a tap on it.</summary>
        public async Task ClickAsync(string selector)
        {
            var page = await View.Page;
            var dialogOpened = new TaskCompletionSource<bool>();
            void OnDialogOpened(object sender, DialogEventArgs e) => dialogOpened.TrySetResult(true);
            page.Dialog += OnDialogOpened;
            var click = page.EvaluateFunctionAsync<bool>("""
                s => {
                  const e = document.querySelector(s);
                  if (!e) return false;
                  e.scrollIntoView({ block: 'center' });
                  e.click();
                  return true;
                }
                """, selector);
            // A click that opens a page dialog ends when the dialog is answered: the device goes on meanwhile.
            var first = await Task.WhenAny(click, dialogOpened.Task);
            page.Dialog -= OnDialogOpened;
            if (first == click && !await click) throw new InvalidOperationException($"No node found for selector: {selector}");
        }

        public async Task<byte[]> ScreenshotAsync() => await (await View.Page).ScreenshotDataAsync();

        /// <summary>The page's title, from the browser's history (an open page dialog pauses the page's script).</summary>
        public async Task<string> TitleAsync()
        {
            var history = (await (await View.Page).Client.SendAsync("Page.getNavigationHistory")).Value;
            return history.GetProperty("entries")[history.GetProperty("currentIndex").GetInt32()].GetProperty("title").GetString();
        }
    }
}
