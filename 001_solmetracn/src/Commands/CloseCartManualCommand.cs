/*
 * Closes the manual cart view completely by clearing both the panel flag and the bottom-button
 * flag.
 */
using System.Windows.Input;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands
{
    public class CloseCartManualCommand : ICommand
    {
        private readonly WebViewPageViewModel _viewModel; // ←类型强制校验


        public CloseCartManualCommand(WebViewPageViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event EventHandler? CanExecuteChanged;

        public bool CanExecute(object? parameter) => true;

        public async void Execute(object? parameter)
        {
            // A non-null parameter of any other type makes this cast throw before either flag
            // changes.
            var args = (WebNavigatedEventArgs)parameter;
            _viewModel.ShowCartManualPannel = false;
            _viewModel.ShowCartManualBottomButton = false;

        }
    }
}
