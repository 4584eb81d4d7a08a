/*
 * Asks the API service to remove a store from favorites and reports the result in a short toast.
 * Because no store is passed to RemoveStoreFavorite, the service itself decides which store is
 * affected.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using solmetra.cn.Controls;
using solmetra.cn.services;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class RemoveStoreFavoriteCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;
    private readonly IAPIService _apiService;
    private readonly IPopupService popupService;

    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this

    public RemoveStoreFavoriteCommand(WebViewPageViewModel viewModel, IAPIService webClient, IPopupService popupService)
    {
        _viewModel = viewModel;
        _apiService = webClient;
        this.popupService = popupService;
    }
    
    public bool CanExecute(object? parameter)
    {
        return true;
    }

    /// <summary>
    /// async void means the command binding never observes the awaited API call. The outcome
    /// reaches the user only through the toast.
    /// </summary>
    public async void Execute(object? parameter)
    {

        bool success = await _apiService.RemoveStoreFavorite();

        string message = "";
        if (success)
        {
            message = "取消收藏成功";
        }
        else
        {
            message = "取消收藏失败";
        }

        // The toast shows success or failure text depending on the returned boolean, and it is
        // shown without being awaited.
        _ = Toast.Make(message, ToastDuration.Short, 16).Show();
    }
}
