/*
 * Fills the panel's button stack from a share service and sends taps to commands that the hosting
 * page supplies through the two bindable properties. SetShareItems must run after construction,
 * because InitializeComponent creates the stack. Each call clears the stack and rebuilds it, so
 * calling it again after an app is installed or removed does not duplicate buttons.
 */
using solmetra.cn.Share;

namespace solmetra.cn.Controls;

/// <summary>
/// The share panel: one item per installed platform plus copy-link; an item runs ShareItemCommand
/// with its platform name, and close runs CloseCommand.
/// </summary>
public partial class SharePannel : ContentView
{
    public static readonly BindableProperty CloseCommandProperty =
        BindableProperty.Create(nameof(CloseCommand), typeof(ICommand), typeof(SharePannel));

    public static readonly BindableProperty ShareItemCommandProperty =
        BindableProperty.Create(nameof(ShareItemCommand), typeof(ICommand), typeof(SharePannel));

    private static readonly (string Name, string Title)[] Platforms =
        [("wechat", "微信"), ("wechat_friends", "朋友圈"), ("sina", "微博"), ("qq", "QQ"), ("douyin", "抖音")];

    public SharePannel()
    {
        InitializeComponent();
    }

    public ICommand CloseCommand
    {
        get => (ICommand)GetValue(CloseCommandProperty);
        set => SetValue(CloseCommandProperty, value);
    }

    public ICommand ShareItemCommand
    {
        get => (ICommand)GetValue(ShareItemCommandProperty);
        set => SetValue(ShareItemCommandProperty, value);
    }

    public void SetShareItems(IUmengShareService shareService)
    {
        shareItems.Children.Clear();
        // WeChat Moments is shared through the WeChat app.
        foreach (var (name, title) in Platforms.Where(p => shareService.IsInstall(p.Name == "wechat_friends" ? "wechat" : p.Name)))
        {
            shareItems.Children.Add(NewItem(name, title));
        }
        shareItems.Children.Add(NewItem("link", "复制链接"));
    }

    private Button NewItem(string name, string title)
    {
        var item = new Button { Text = title, CommandParameter = name, Margin = 5 };
        // The button binds to ShareItemCommand instead of copying its current value, so a command
        // set after the items are built still reaches them. For example, a tap on the ("qq", "QQ")
        // item executes ShareItemCommand with "qq".
        item.SetBinding(Button.CommandProperty, new Binding(nameof(ShareItemCommand), source: this));
        return item;
    }

    private void OnCloseClicked(object sender, EventArgs e)
    {
        // If no CloseCommand is bound, a tap on close does nothing.
        CloseCommand?.Execute(null);
    }
}
