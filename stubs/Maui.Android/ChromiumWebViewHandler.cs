// Stand-in for Android's system WebView behind MAUI's WebView: Debian's Chromium driven through
// PuppeteerSharp, one page (in its own window) per web view, with Android's navigation hooks.
using System.Text.Encodings.Web;
using System.Text.Json;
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
                        "--user-data-dir=" + Directory.CreateTempSubdirectory("chromium-").FullName,
                        "--disable-features=BackForwardCache",
                    ],
                });
        }

        public static async Task CloseAsync()
        {
            Task<IBrowser> running;
            lock (gate) { running = browser; browser = null; }
            if (running != null) await (await running).CloseAsync();
        }
    }

    /// <summary>The platform view: one Chromium page.</summary>
    public sealed class ChromiumView
    {
        internal ChromiumView(Task<IPage> page) { Page = page; }
        public Task<IPage> Page { get; }
    }

    public class ChromiumWebViewHandler : WebViewHandler, IWebViewDelegate
    {
        // Cancels every navigation to a non-web url (custom schemes) in the page and reports it, and
        // opens target=_blank links and window.open in the same view, as Android's WebView does.
        const string NavigationScript = """
            (() => {
              const web = /^(https?|about|data|blob|javascript):/i;
              const report = u => { try { window.__appNavigate(String(u)); } catch (e) { } };
              const go = u => { const url = new URL(u, location.href).href; if (web.test(url)) location.href = url; else report(url); };
              if (window.navigation) navigation.addEventListener('navigate', e => {
                const u = e.destination.url;
                if (!web.test(u) && e.cancelable) { e.preventDefault(); report(u); }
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
                [nameof(IWebView.Cookies)] = (h, v) =>
                {
                    if (v.Cookies == null) ((ChromiumWebViewHandler)h).Run(p => p.Client.SendAsync("Network.clearBrowserCookies"));
                },
            };

        public static readonly new CommandMapper<IWebView, IWebViewHandler> CommandMapper =
            new(WebViewHandler.CommandMapper)
            {
                [nameof(IWebView.EvaluateJavaScriptAsync)] = (h, v, a) => ((ChromiumWebViewHandler)h).Evaluate((EvaluateJavaScriptAsyncRequest)a),
                [nameof(IWebView.Eval)] = (h, v, a) => ((ChromiumWebViewHandler)h).Run(p => p.Client.SendAsync("Runtime.evaluate", new { expression = (string)a })),
                [nameof(IWebView.GoBack)] = (h, v, a) => ((ChromiumWebViewHandler)h).Run(p => ((ChromiumWebViewHandler)h).GoHistory(p, -1)),
                [nameof(IWebView.GoForward)] = (h, v, a) => ((ChromiumWebViewHandler)h).Run(p => ((ChromiumWebViewHandler)h).GoHistory(p, 1)),
                [nameof(IWebView.Reload)] = (h, v, a) => ((ChromiumWebViewHandler)h).Run(p => p.Client.SendAsync("Page.reload", null, false)),
            };

        readonly UiThread ui;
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
            page.Dialog += async (s, e) =>
            {
                Console.WriteLine($"[dialog] {e.Dialog.Message}");
                await e.Dialog.Accept();
            };
            page.Load += (s, e) => ui.Post(() =>
            {
                VirtualView?.Navigated(WebNavigationEvent.NewPage, page.Url, WebNavigationResult.Success);
                _ = UpdateCanGoBack(page);
            });
            page.FrameNavigated += (s, e) => { if (e.Frame == page.MainFrame) _ = UpdateCanGoBack(page); };
            await page.ExposeFunctionAsync<string, bool>("__appNavigate", url =>
            {
                ui.Post(() => VirtualView?.Navigating(WebNavigationEvent.NewPage, url));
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

        /// <summary>Android's shouldOverrideUrlLoading: every main-frame http(s) load asks the app first.</summary>
        async Task OnRequestPausedAsync(IPage page, JsonElement e)
        {
            var requestId = e.GetProperty("requestId").GetString();
            try
            {
                var url = e.GetProperty("request").GetProperty("url").GetString();
                var cancel = false;
                if (e.GetProperty("frameId").GetString() == page.MainFrame?.Id)
                {
                    if (!e.TryGetProperty("responseStatusCode", out var status))
                        cancel = await ui.Invoke(() => VirtualView?.Navigating(WebNavigationEvent.NewPage, url) ?? false);
                    else if (status.GetInt32() is >= 300 and < 400 && Location(e) is string location)
                        cancel = await ui.Invoke(() => VirtualView?.Navigating(WebNavigationEvent.NewPage, new Uri(new Uri(url), location).AbsoluteUri) ?? false);
                }
                if (cancel)
                    await page.Client.SendAsync("Fetch.failRequest", new { requestId, errorReason = "Aborted" });
                else
                    await page.Client.SendAsync("Fetch.continueRequest", new { requestId });
            }
            catch (Exception ex) when (ex is PuppeteerException or ObjectDisposedException)
            {
            }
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
            if (index >= 0 && index < entries.GetArrayLength())
                await page.Client.SendAsync("Page.navigateToHistoryEntry", new { entryId = entries[index].GetProperty("id").GetInt32() }, false);
        }

        /// <summary>Runs the operation on the page, after the ones asked for before it.</summary>
        void Run(Func<IPage, Task> operation)
        {
            var page = View.Page;
            lock (this)
                queue = queue.ContinueWith(async _ =>
                {
                    try { await operation(await page); }
                    catch (Exception e) { Console.Error.WriteLine($"[webview] {e.Message}"); }
                }).Unwrap();
        }

        /// <summary>Android's evaluateJavascript: the result as raw JSON, "null" for undefined or an error.</summary>
        void Evaluate(EvaluateJavaScriptAsyncRequest request) => Run(async page =>
        {
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    var answer = (await page.Client.SendAsync("Runtime.evaluate", new { expression = request.Script, returnByValue = true })).Value;
                    var result = answer.GetProperty("result");
                    request.SetResult(answer.TryGetProperty("exceptionDetails", out _) || !result.TryGetProperty("value", out var value)
                        ? "null"
                        : JsonSerializer.Serialize(value, RawJson));
                    return;
                }
                catch (PuppeteerException) when (attempt < 100)
                {
                    // A navigation in flight has no context to run in yet: wait it out.
                    await Task.Delay(100);
                }
                catch (Exception)
                {
                    request.SetResult("null");
                    return;
                }
            }
        });

        void IWebViewDelegate.LoadUrl(string url) =>
            Run(p => p.Client.SendAsync("Page.navigate", new { url }, false));

        void IWebViewDelegate.LoadHtml(string html, string baseUrl) =>
            Run(p => p.SetContentAsync(string.IsNullOrEmpty(baseUrl) ? html ?? "" : $"<base href=\"{baseUrl}\">{html}"));

        /// <summary>The device's click: a real mouse click on the first element the selector finds.</summary>
        public async Task ClickAsync(string selector) => await (await View.Page).ClickAsync(selector);

        public async Task<byte[]> ScreenshotAsync() => await (await View.Page).ScreenshotDataAsync();

        public async Task<string> TitleAsync() => await (await View.Page).GetTitleAsync();
    }
}
