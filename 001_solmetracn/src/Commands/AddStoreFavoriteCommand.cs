/*
 * Adds the current store to the user's favorites through the API service and shows a short toast
 * that reports success or failure.
 */
using System.Windows.Input;
using solmetra.cn;
using solmetra.cn.Controls;
using solmetra.cn.Models;
using solmetra.cn.services;
using solmetra.cn.ViewModels;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Alerts;

namespace solmetra.cn.Commands
{
    public class AddStoreFavoriteCommand : ICommand
    {
        private readonly WebViewPageViewModel _viewModel; // ←类型强制校验
        private readonly IAPIService _apiService;
        private readonly IPopupService popupService;




        public event EventHandler? CanExecuteChanged;

        public AddStoreFavoriteCommand(WebViewPageViewModel viewModel,  IAPIService apiService, IPopupService popupService)
        {
            _viewModel = viewModel;
            _apiService = apiService;
            this.popupService = popupService;

        }
        /// <summary>
        /// Always executable, and nothing in this class raises CanExecuteChanged.
        /// </summary>
        public bool CanExecute(object? parameter) => true;

        /// <summary>
        /// This is async void, so the caller does not await it, and the try/catch here is the only
        /// place that handles errors from the request.
        /// </summary>
        public async void Execute(object? parameter)
        {
            // Any exception, from the request or the result toast, ends in the failure toast.
            try
            {
                // AddStoreFavorite yields a bool: true selects the success text and false the
                // failure text.
                var result = await _apiService.AddStoreFavorite();
                var toastMessage = "";
                if (result)
                {
                    toastMessage = "收藏成功";
                }
                else
                {
                    toastMessage = "收藏失败";
                }
                await Toast.Make(toastMessage, ToastDuration.Short, 16).Show();
            }
            catch (Exception ex)
            {
                await Toast.Make("收藏失败", ToastDuration.Short, 16).Show();
            }
        }

    }
}
