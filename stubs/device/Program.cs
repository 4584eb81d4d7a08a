// The device example's command line: options, then one command a line from standard input.
using Android.Content.PM;
using Com.Umeng.Socialize;
using Device;

var data = Path.Combine(Path.GetTempPath(), "solmetra-device");
string link = null;
var fresh = false;
for (var i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--data": data = args[++i]; break;
        case "--fresh": fresh = true; break;
        case "--link": link = args[++i]; break;
        case "--installed":
            foreach (var package in args[++i].Split(',', StringSplitOptions.RemoveEmptyEntries))
                PackageManager.InstalledPackages.Add(package);
            break;
        case "--account":
            var (platform, account) = (args[++i].Split('=')[0], args[i].Split('=', 2)[1].Split(':', 2));
            UMShareAPI.SignedInAccounts[platform] = (account[0], account[1]);
            break;
        default:
            Console.Error.WriteLine("usage: device [--data DIR] [--fresh] [--link URI] [--installed PKG,..] [--account PLATFORM=UID:NAME]");
            return 2;
    }
}
if (fresh && Directory.Exists(data)) Directory.Delete(data, true);

MauiAndroidHost.AndroidPlatform.Start(data);
MauiAndroidHost.AndroidPlatform.Ui.Crashed += e =>
{
    Console.Error.WriteLine($"[crash] {e}");
    Environment.Exit(1);
};
var phone = await Phone.StartAsync(data, link);
Console.WriteLine("[device] started");

string line;
while ((line = Console.ReadLine()) != null)
{
    var (command, argument) = (line.Split(' ', 2)[0], line.Contains(' ') ? line.Split(' ', 2)[1] : "");
    try
    {
        switch (command)
        {
            case "": break;
            case "screen": Console.Write(await phone.ScreenAsync()); break;
            case "tap": Console.WriteLine(await phone.TapAsync(argument) ? $"[device] tapped {argument}" : $"[device] nothing to tap: {argument}"); break;
            case "click": await phone.ClickAsync(argument); Console.WriteLine($"[device] clicked {argument}"); break;
            case "back": await phone.BackAsync(); break;
            case "open": await phone.OpenAsync(argument); break;
            case "wait": await Task.Delay(int.Parse(argument)); break;
            case "quit": await phone.QuitAsync(); return 0;
            default: Console.WriteLine($"[device] unknown command: {command}"); break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine($"[device] {command} failed: {e.Message}");
    }
}
await phone.QuitAsync();
return 0;
