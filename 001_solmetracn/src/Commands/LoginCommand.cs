/*
 * Starts a login through the share service and passes the command parameter through as the login
 * type.
 */
using System.Windows.Input;
using solmetra.cn.Share;
using solmetra.cn.ViewModels;

namespace solmetra.cn.Commands
{
    public class LoginCommand : ICommand
    {
        private readonly WebViewPageViewModel _viewModel; // ←类型强制校验
        private readonly IUmengShareService shareService;


        public event EventHandler? CanExecuteChanged;

        public LoginCommand(WebViewPageViewModel viewModel, IUmengShareService shareService)
        {
            _viewModel = viewModel;
            this.shareService = shareService;

        }
        public bool CanExecute(object? parameter) => true;

        public async void Execute(object? parameter)
        {
            // The parameter must be a string or null; any other type makes the cast throw, and
            // null reaches Login unchanged.
            var loginType = (string)parameter;
            shareService.Login(loginType);

        }

    }
}
