/*
 * A popup that uses the given view model as its binding context; its button closes it with result
 * false.
 */
using CommunityToolkit.Maui.Views;

namespace solmetra.cn.Controls;

public partial class CustomAlertPage : Popup
{
    public CustomAlertPage(CustomAlertPageViewModel customAlertPageViewModel)
    {
        InitializeComponent();
        BindingContext = customAlertPageViewModel;
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        Close(false);
    }
}
