/*
 * Drives the app's custom controls and pages on the UI thread of the running app: a tab bar built
 * from items, a product-link form, a loading popup, the app shell's tabs, and a car-manual page's
 * back handling. Controls are created inside OnUi, then read directly or found through
 * AndroidPlatform.Descendants. Private framework methods are invoked by reflection to raise taps
 * and shell navigation that nothing else raises here. The tests wait on screen text or URLs rather
 * than fixed delays.
 */
using System.Reflection;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Messaging;
using MauiAndroidHost;
using Microsoft.Extensions.DependencyInjection;
using solmetra.cn;
using solmetra.cn.Controls;
using solmetra.cn.services;
using solmetra.cn.ViewModels;
using Xunit;

namespace solmetra.Tests;

public partial class Jobs
{
    /// <summary>
    /// Resolved on each access from the running application, so the tests use the same container as
    /// the app.
    /// </summary>
    static IServiceProvider Services => MauiApplication.Current.Services;

    /// <summary>
    /// Single throws unless exactly one Button under root has this text; the click is raised
    /// through IButton, with no platform touch, so callers run it inside OnUi.
    /// </summary>
    static void Press(Element root, string text) =>
        ((IButton)AndroidPlatform.Descendants(root).OfType<Button>().Single(b => b.Text == text)).Clicked();

    [Fact]
    public async Task Job16_a_custom_tab_bar_builds_its_tabs_and_follows_navigation()
    {
        var opened = new List<string>();
        var bar = await OnUi(() =>
        {
            var tabs = new CustomTabBar();
            var open = new Command<string>(opened.Add);
            // Four items share one command and each passes its own URL; the item with Visable
            // false should get no cell.
            foreach (var (title, url) in new[] { ("首页", Site), ("购物车", Site + "/cart"), ("隐藏", Site + "/x"), ("我的", Site + "/mypage") })
                tabs.Items.Add(new TabItem { Title = title, SelectedCommandParameter = url, SelectedChangeCommand = open, Visable = title != "隐藏" });
            return tabs;
        });
        // Three cells, not four: the hidden item is left out of the grid.
        Assert.Equal(3, ((Grid)bar.Content).Children.Count);
        Assert.Equal("首页", bar.SelectedTabItem.Title);

        var cart = bar.Items[1];
        Assert.Single(cart.GestureRecognizers);
        // SendTapped is not public, so reflection raises the tap as a finger would, with the item
        // as sender.
        await OnUi(() => typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(cart.GestureRecognizers.OfType<TapGestureRecognizer>().First(), [cart, null]));
        Assert.Equal("购物车", bar.SelectedTabItem.Title);
        Assert.Equal(cart.SelectedColor, cart.IconColor);

        // Navigation messages select the tab by URL; the trailing slash on /mypage/ still matches.
        await OnUi(() => WeakReferenceMessenger.Default.Send(new OnNavigatingMessage(Site + "/mypage/")));
        Assert.Equal("我的", bar.SelectedTabItem.Title);
        // Site is recorded before the cart URL, so the command ran for the first item before any
        // tap, while the navigation message changed the selection without running the command.
        Assert.Equal([Site, Site + "/cart"], opened);
    }

    [Fact]
    public async Task Job16_b_require_product_checks_the_link_before_running_its_command()
    {
        // Stays null unless the form passes validation and runs its command.
        string requested = null;
        var form = await OnUi(() => new RequireProduct { RequestProductCommand = new Command<string>(l => requested = l) });
        var link = AndroidPlatform.Descendants(form).OfType<Entry>().Single();
        // An empty link and a non-http scheme each raise their own alert, which is dismissed
        // before the next try.
        foreach (var (text, message) in new[] { ("", "请输入商品链接"), ("ftp://shop/p1", "商品链接应当已https或者http开头") })
        {
            await OnUi(() => { link.Text = text; Press(form, "提交"); });
            await UntilScreen($"alert 错误: {message}");
            await Tap("确定");
        }
        await Clipboard.SetTextAsync(Shop + "/shop2/product/1");
        await OnUi(() => Press(form, "粘贴"));
        Assert.Equal(Shop + "/shop2/product/1", link.Text);
        await OnUi(() => Press(form, "提交"));
        Assert.Equal(Shop + "/shop2/product/1", requested);
        // After handing the link to the command, submit clears the entry.
        Assert.Equal("", link.Text);
    }

    [Fact]
    public async Task Job16_c_custom_loading_popup_shows_its_message_and_closes()
    {
        await OnUi(() => Services.GetRequiredService<IPopupService>().ShowPopup<CustomLoadingViewModel>(m => m.Message = "加载中"));
        var popup = Assert.IsType<CustomLoading>(Popup.Opened.Last());
        Assert.Contains("label  加载中", await Screen());
        await Tap("关闭");
        // The close button ends the popup with result false and removes it from the open list.
        Assert.Equal(false, await popup.Closed);
        Assert.Empty(Popup.Opened);
        Assert.True(new GifImage().IsAnimationPlaying);
    }

    /// <summary>A second main view model and page, for the screens that take one (as their callers would make).</summary>
    async Task<WebViewPageViewModel> SecondViewModel() => await OnUi(() => ActivatorUtilities.CreateInstance<WebViewPageViewModel>(Services));


    /// <summary>Selects the tab, and the shell tells of its navigation, as it does once a platform has switched.</summary>
    static Task SelectTab(Shell shell, string title) => OnUi(() =>
    {
        shell.Items[0].CurrentItem = shell.Items[0].Items.Single(t => t.Title == title);
        // SendNavigated is not public; the route is "//" plus the tab title, with
        // ShellSectionChanged as its source.
        typeof(Shell).GetMethod("SendNavigated", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(shell, [new ShellNavigatedEventArgs(null, new ShellNavigationState("//" + title), ShellNavigationSource.ShellSectionChanged)]);
    });

    [Fact]
    public async Task Job16_y_app_shell_tabs_send_their_url_and_the_upload_tab_requests_a_product()
    {
        await Home();
        var second = await SecondViewModel();
        var shell = await OnUi(() => new AppShell(new WebViewPage(second, Services.GetRequiredService<solmetra.cn.Push.IPushService>(), Services.GetRequiredService<solmetra.cn.Share.IUmengShareService>())));
        // Tab URLs reach this view model, whose web view UntilUrl reads.
        Services.GetRequiredService<IAPIService>().SetViewModel(Vm);
        await SelectTab(shell, "购物车");
        await UntilUrl(Site + "/cart");

        await SelectTab(shell, "上架申请");
        await Tap("上传商品");
        await UntilScreen("popup CustomAlertPage");
        Assert.Contains("label  商品上架申请已收到", await Screen());
        await Tap("确定");
        Assert.Empty(Popup.Opened);
        await SelectTab(shell, "首页");
    }

    [Fact]
    public async Task Job16_z_car_manual_back_steps_back_off_site_and_asks_before_exiting_on_site()
    {
        // Kept so the window page and the API service's view model can be restored at the end.
        var main = Page;
        var second = await SecondViewModel();
        var car = await OnUi(() => new CarManual(second, Services.GetRequiredService<IWebApiClient>()));
        await OnUi(() => Application.Current.Windows[0].Page = car);
        await AppFixture.Until(async () => (await Screen()).Contains($"HTWebView {Site}/?appstartup=1 \"海淘首页\""));
        // On the site's start page, back is handled and asks before exiting; cancel keeps the app
        // running.
        Assert.True(await App.Phone.BackAsync());
        await UntilScreen("alert 询问: 确定退出程序?");
        await Tap("取消");

        await OnUi(() => car.GoToURL(Shop + "/shop2/"));
        await UntilScreen($"HTWebView {Shop}/shop2/ ");
        await OnUi(() => car.GoToURL(Shop + "/shop2/product/1"));
        await UntilScreen($"HTWebView {Shop}/shop2/product/1 ");
        var web = AndroidPlatform.Descendants(car).OfType<WebView>().Single();
        // Without recorded history, the back button would have nothing to step back to.
        await AppFixture.Until(() => Task.FromResult(web.CanGoBack));
        var back = AndroidPlatform.Descendants(car).OfType<ImageButton>().First(b => ((FileImageSource)b.Source).File == "back.png");
        await OnUi(() => ((IButton)back).Clicked());
        await UntilScreen($"HTWebView {Shop}/shop2/ ");
        // Off site, system back goes to the site's start page rather than through history.
        Assert.True(await App.Phone.BackAsync());
        await UntilScreen($"HTWebView {Site}/?appstartup=1 ");
        Services.GetRequiredService<IAPIService>().SetViewModel((WebViewPageViewModel)main.BindingContext);
        await OnUi(() => Application.Current.Windows[0].Page = main);
    }
}
