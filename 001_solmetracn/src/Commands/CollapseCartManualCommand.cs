/*
 * Collapses the manual cart panel into its bottom button by clearing the panel flag and setting
 * the button flag.
 */
using System.Windows.Input;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands
{
    public class CollapseCartManualCommand : ICommand
    {
        private readonly WebViewPageViewModel _viewModel; // ←类型强制校验


        public CollapseCartManualCommand(WebViewPageViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event EventHandler? CanExecuteChanged;

        public bool CanExecute(object? parameter) => true;

        public async void Execute(object? parameter)
        {
            // A non-null parameter that is not WebNavigatedEventArgs makes this cast throw before
            // either flag changes.
            var args = (WebNavigatedEventArgs)parameter;
            _viewModel.ShowCartManualPannel = false;
            _viewModel.ShowCartManualBottomButton = true;

        }
    }
}
