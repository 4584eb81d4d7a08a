/*
 * A product-link input: one button pastes clipboard text into the entry, and the other checks the
 * link and passes it to the bound RequestProductCommand.
 */
using System.Windows.Input;

namespace solmetra.cn.Controls;

public partial class RequireProduct : ContentView
{
    /// <summary>
    /// It is bindable so a page can supply the command in XAML; it is null by default, and then a
    /// valid link is simply not submitted.
    /// </summary>
    public static BindableProperty RequestProductCommandProperty =
        BindableProperty.Create(nameof(RequestProductCommand), typeof(ICommand), 
            typeof(RequireProduct), defaultValue: null, 
            defaultBindingMode: BindingMode.OneWay);

    public RequireProduct()
    {
        InitializeComponent();
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        if (Clipboard.HasText)
        {
            var link = await Clipboard.GetTextAsync();
            txtRequestProductLink.Text = link;
        }
    }

    public ICommand RequestProductCommand
    {
        get => (ICommand)GetValue(RequestProductCommandProperty);
        set
        {
            SetValue(RequestProductCommandProperty, value);
        }
    }

    private async void Button_Clicked_1(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(txtRequestProductLink.Text))
        {
            await App.Current.MainPage.DisplayAlert("错误", "请输入商品链接", "确定");
            return;
        }
        if (new[] { "https", "http" }.All(r => !txtRequestProductLink.Text.Trim().ToLower().StartsWith(r)))
        {
            await App.Current.MainPage.DisplayAlert("错误", "商品链接应当已https或者http开头", "确定");
            return;
        }
        if (RequestProductCommand is not null && RequestProductCommand.CanExecute(txtRequestProductLink.Text))
        {
            RequestProductCommand?.Execute(txtRequestProductLink.Text);
            // The entry is cleared only when the command has actually run.
            txtRequestProductLink.Text = "";
        }
    }
}
