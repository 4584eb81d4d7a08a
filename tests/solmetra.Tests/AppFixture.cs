using System.Diagnostics;
using System.Net.Sockets;
using Device;
using MauiAndroidHost;
using Xunit;

namespace solmetra.Tests;

/// <summary>
/// Starts the site stand-in (on its own loopback address, port 80) and the app on the device once:
/// the app is one per process, as on a phone. The first screen is kept for the launch test.
/// </summary>
public sealed class AppFixture : IAsyncLifetime
{
    // The site's host is a name, as the app's <host>://page= links need; port 80, as its url has none.
    public const string Site = "http://localhost";
    public const string Api = "http://localhost:8190";
    public const string Shop = "http://127.0.0.3:8191";

    static AppFixture()
    {
        Environment.SetEnvironmentVariable("APP_WEB_URL", Site);
        Environment.SetEnvironmentVariable("APP_API_ADDRESS", Api);
    }

    Process site;
    public Phone Phone { get; private set; }
    public string FirstScreen { get; private set; }
    public List<string> Output { get; } = new();
    readonly OutputTap tap = new();

    public async Task InitializeAsync()
    {
        var start = new ProcessStartInfo("dotnet", [Built("site")]) { RedirectStandardOutput = true };
        start.Environment["SITE_URL"] = Site;
        start.Environment["API_URL"] = Api;
        start.Environment["SHOP_URL"] = Shop;
        site = Process.Start(start);
        for (var i = 0; i < 300 && !Listening(8190); i++) await Task.Delay(100);

        Console.SetOut(tap);
        var data = Directory.CreateTempSubdirectory("device-").FullName;
        Phone = await Phone.StartAsync(data);
        await Until(async () => (await Phone.ScreenAsync()).Contains("海淘首页"));
        FirstScreen = await Phone.ScreenAsync();
    }

    /// <summary>The built program of a stand-in project under stubs/.</summary>
    public static string Built(string project)
    {
        var root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "solmetra.sln"))) root = Path.GetDirectoryName(root);
        return Directory.GetFiles(Path.Combine(root, "stubs", project, "bin"), project + ".dll", SearchOption.AllDirectories).First();
    }

    static bool Listening(int port)
    {
        try { using var c = new TcpClient("localhost", port); return true; } catch { return false; }
    }

    /// <summary>What the device printed (toasts, push, share, launcher) since the last call.</summary>
    public string TakeOutput() => tap.Take();

    public static async Task Until(Func<Task<bool>> condition, int ms = 15000)
    {
        var watch = Stopwatch.StartNew();
        while (!await condition())
        {
            if (watch.ElapsedMilliseconds > ms) throw new TimeoutException("condition not met");
            await Task.Delay(100);
        }
    }

    public async Task DisposeAsync()
    {
        await ChromiumBrowser.CloseAsync();
        site?.Kill();
    }

    sealed class OutputTap : TextWriter
    {
        readonly TextWriter original = Console.Out;
        readonly System.Text.StringBuilder text = new();
        public override System.Text.Encoding Encoding => original.Encoding;
        public override void Write(char value) { lock (text) text.Append(value); original.Write(value); }
        public override void Write(string value) { lock (text) text.Append(value); original.Write(value); }
        public override void WriteLine(string value) => Write(value + "\n");
        public string Take() { lock (text) { var s = text.ToString(); text.Clear(); return s; } }
    }
}

[CollectionDefinition("app")]
public sealed class AppCollection : ICollectionFixture<AppFixture> { }
