/*
 * A loading popup bound to the supplied view model, whose button closes it and returns false as
 * the popup result.
 */
using CommunityToolkit.Maui.Views;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Controls;

public partial class CustomLoading : Popup
{
    public CustomLoading(CustomLoadingViewModel loadingViewModel)
    {
        InitializeComponent();
        BindingContext = loadingViewModel;
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        Close(false);
    }
}
