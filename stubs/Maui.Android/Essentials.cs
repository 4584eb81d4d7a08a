// Stand-in for what Android gives MAUI Essentials at run time: preferences kept in a file of the
// device's data folder, a clipboard, a launcher that prints what it opens, screenshots of the web
// view, the device info of an Android phone and the main thread.
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

namespace MauiAndroidHost
{
    sealed class FilePreferences(string file) : IPreferences
    {
        readonly object gate = new();
        Dictionary<string, JsonElement> values = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
            : new();

        static string Key(string key, string sharedName) => string.IsNullOrEmpty(sharedName) ? key : sharedName + "/" + key;

        public bool ContainsKey(string key, string sharedName = null) { lock (gate) return values.ContainsKey(Key(key, sharedName)); }
        public void Remove(string key, string sharedName = null) { lock (gate) { values.Remove(Key(key, sharedName)); Save(); } }
        /// <summary>
        /// Clear ignores sharedName and empties every key of every shared name, unlike MAUI
        /// Preferences, which clears only the named store.
        /// </summary>
        public void Clear(string sharedName = null) { lock (gate) { values.Clear(); Save(); } }

        public void Set<T>(string key, T value, string sharedName = null)
        {
            lock (gate) { values[Key(key, sharedName)] = JsonSerializer.SerializeToElement(value); Save(); }
        }

        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            lock (gate) return values.TryGetValue(Key(key, sharedName), out var v) ? v.Deserialize<T>() : defaultValue;
        }

        void Save() => File.WriteAllText(file, JsonSerializer.Serialize(values));
    }

    sealed class MemoryClipboard : IClipboard
    {
        string text;
        public bool HasText => !string.IsNullOrEmpty(text);
        public event EventHandler<EventArgs> ClipboardContentChanged;
        public Task<string> GetTextAsync() => Task.FromResult(text);
        public Task SetTextAsync(string value)
        {
            text = value;
            Console.WriteLine($"[clipboard] {value}");
            ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }
    }

    sealed class PrintingLauncher : ILauncher
    {
        /// <summary>
        /// Always true in this stub, while MAUI on Android asks the package manager whether some
        /// activity can handle the URI.
        /// </summary>
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
        public Task<bool> OpenAsync(Uri uri) { Console.WriteLine($"[launcher] open {uri.OriginalString}"); return Task.FromResult(true); }
        public Task<bool> OpenAsync(OpenFileRequest request) { Console.WriteLine($"[launcher] open {request.File?.FullPath}"); return Task.FromResult(true); }
        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    }

    sealed class WebViewScreenshot(Func<Task<byte[]>> capture) : IScreenshot
    {
        public bool IsCaptureSupported => true;
        public async Task<IScreenshotResult> CaptureAsync() => new Result(await capture());

        sealed class Result(byte[] png) : IScreenshotResult
        {
            public int Width => png.Length > 24 ? (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19] : 0;
            public int Height => png.Length > 24 ? (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23] : 0;
            /// <summary>
            /// Format and quality are ignored, so the captured PNG bytes come back even when JPEG
            /// is asked for, unlike MAUI, which encodes to the requested format.
            /// </summary>
            public Task<Stream> OpenReadAsync(ScreenshotFormat format = ScreenshotFormat.Png, int quality = 100) =>
                Task.FromResult<Stream>(new MemoryStream(png, false));
            public Task CopyToAsync(Stream destination, ScreenshotFormat format = ScreenshotFormat.Png, int quality = 100) =>
                destination.WriteAsync(png).AsTask();
        }
    }

    sealed class PhoneDeviceInfo : IDeviceInfo
    {
        public string Model => "Pixel 8";
        public string Manufacturer => "Google";
        public string Name => "device";
        public string VersionString => "14";
        public Version Version => new(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }
}
