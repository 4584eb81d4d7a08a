/*
 * Bindable state for a loading popup: a width that starts at 230, whether its animation plays, and
 * a message. Each setter raises change notification only when the new value differs.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace solmetra.cn.ViewModels
{
    public class CustomLoadingViewModel : ObservableObject
    {
        private double _width = 230;
        private bool _isAnimationPlaying;
        private string _message;

        public double Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        public bool IsAnimationPlaying
        {
            get => _isAnimationPlaying;
            set => SetProperty(ref _isAnimationPlaying, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }
    }
}
