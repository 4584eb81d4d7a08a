/*
 * Closes the share panel and restores the bottom product action unless the page itself opened the
 * panel. It then clears IsWelsalixShare, so the next share starts as a product share.
 */
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands;

public class SharePannelCloseCommand : ICommand
{
    private readonly WebViewPageViewModel _viewModel;

    public event EventHandler? CanExecuteChanged; //interface requirement, we don't have to impliment this
    public SharePannelCloseCommand(WebViewPageViewModel viewModel)
    {
        _viewModel = viewModel;

    }
    
    public bool CanExecute(object? parameter)
    {
        return true;
    }

    public async void Execute(object? parameter)
    {
        _viewModel.ShowSharePannel = false;
        if(!_viewModel.IsWelsalixShare)
        {
            _viewModel.IsShowBottomAdditionalAction = true;
        }
        _viewModel.IsWelsalixShare = false;
    }
}
