/*
 * Bindable state for a custom alert page: width, message and button text, each raising change
 * notifications through SetProperty; width starts at 200 and the button text has a default label.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace solmetra.cn.Controls
{
    public class CustomAlertPageViewModel : ObservableObject
    {
        private double _width = 200;
        private string _message;
        private string _buttonText = "确定";

        public double Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetProperty(ref _buttonText, value);
        }
    }
}
