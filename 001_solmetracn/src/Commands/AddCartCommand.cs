/*
 * Submits an add-to-cart request through the API service and reports the outcome to the user.
 * Before the request it sends a CheckManualCartWebViewLogin message. If HTMberId is still empty,
 * it loads the id from the web view so the id is set before AddToCart runs. A loading popup covers
 * the request and closes once the result returns. The result's first item selects the success
 * path, which also sets ShowAddCartSuccessPopup.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using System.Windows.Input;
using solmetra.cn.services;
using solmetra.cn.Share;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands
{
    public class AddCartCommand : ICommand
    {
        private readonly WebViewPageViewModel _viewModel; // ←类型强制校验
        private readonly IAPIService _webClient;
        private readonly IPopupService popupService;

        public event EventHandler? CanExecuteChanged;

        public AddCartCommand(WebViewPageViewModel viewModel, IAPIService webClient, IPopupService popupService)
        {   
            _viewModel = viewModel;
            _webClient = webClient;
            this.popupService = popupService;

        }
        /// <summary>
        /// Always executable, and nothing in this class raises CanExecuteChanged.
        /// </summary>
        public bool CanExecute(object? parameter) => true;

        public async void Execute(object? parameter)
        {
            WeakReferenceMessenger.Default.Send(new CheckManualCartWebViewLogin("")); 
            if (string.IsNullOrEmpty(_viewModel.HTMberId))
            {
                _viewModel.HTMberId = await _viewModel.HtWebView.GetMembnerIdFromFile();
            }
            var popup = new CustomLoadingViewModel()
            {
                Width = 230,
                Message = "正在提交商品上架申请，\n系统处理中，请稍等。",
                IsAnimationPlaying = true
            };

            _viewModel.ShowPoup(popup);
            var result = await _webClient.AddToCart();
            _viewModel.ClosePopup();
            var toastMessage = "提交商品上架申请成功";
            if (result.Item1)
            {
                _viewModel.ShowAddCartSuccessPopup = true;
                toastMessage = "提交商品上架申请成功";
                Toast.Make(toastMessage, ToastDuration.Short, 16).Show();
            }
            else
            {
                // While the manual cart panel is open, no failure toast is shown; otherwise a
                // non-empty error text from the service replaces the default failure message.
                if (!_viewModel.ShowCartManualPannel)
                {
                    toastMessage = "提交商品上架申请失败,请稍后重试";
                    if (!string.IsNullOrEmpty(result.Item2))
                    {
                        toastMessage = result.Item2;
                    }
                    Toast.Make(toastMessage, ToastDuration.Short, 16).Show();
                }
            }



        }

    }
}
