/*
 * Acknowledges a product-listing request by opening the CustomAlertPageViewModel popup with a
 * fixed confirmation message; this code sends no request of its own.
 */
using CommunityToolkit.Maui.Core;
using solmetra.cn.Controls;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class RequestProductCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;
    private readonly IPopupService popupService;

    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this

    public RequestProductCommand(WebViewPageViewModel viewModel, IPopupService popupService)
    {
        _viewModel = viewModel;
        this.popupService = popupService;
    }

    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public async void Execute(object? parameter)
    {

        // The callback sets Message on the popup's view model before the popup is displayed.
        popupService.ShowPopup<CustomAlertPageViewModel>((viewModel) =>
        {
            viewModel.Message = "商品上架申请已收到";
        });
    }
}
