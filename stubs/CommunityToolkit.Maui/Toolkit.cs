// Stand-in for CommunityToolkit.Maui (not served by NuGet here): toasts printed on the device,
// popups kept in an open list that the device shows, the popup service and the icon tint behaviour.
using System.ComponentModel;
using Microsoft.Extensions.DependencyInjection;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui
{
    using CommunityToolkit.Maui.Core;
    using CommunityToolkit.Maui.Views;

    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder)
        {
            // Only the popup service is registered here; the real extension also sets up the
            // toolkit's handlers and services.
            builder.Services.AddSingleton<IPopupService, PopupService>();
            return builder;
        }

        public static IServiceCollection AddTransientPopup<TPopup, TViewModel>(this IServiceCollection services)
            where TPopup : Popup where TViewModel : class, INotifyPropertyChanged
        {
            PopupService.Register(typeof(TViewModel), typeof(TPopup));
            services.AddTransient<TPopup>();
            services.AddTransient<TViewModel>();
            return services;
        }
    }
}

namespace CommunityToolkit.Maui.Core
{
    using CommunityToolkit.Maui.Views;

    public enum ToastDuration { Short, Long }

    public interface IToast
    {
        string Text { get; }
        Task Show(CancellationToken token = default);
    }

    public interface IPopupService
    {
        void ShowPopup<TViewModel>(Action<TViewModel> onPresenting) where TViewModel : INotifyPropertyChanged;
    }

    /// <summary>Creates the popup registered for a view model from the app's services and opens it.</summary>
    public class PopupService(IServiceProvider services) : IPopupService
    {
        static readonly Dictionary<Type, Type> popups = new();
        internal static void Register(Type viewModel, Type popup) => popups[viewModel] = popup;

        public void ShowPopup<TViewModel>(Action<TViewModel> onPresenting) where TViewModel : INotifyPropertyChanged
        {
            if (!popups.TryGetValue(typeof(TViewModel), out var type))
                throw new InvalidOperationException($"No popup registered for {typeof(TViewModel).Name}");
            var popup = (Popup)services.GetRequiredService(type);
            onPresenting((TViewModel)popup.BindingContext);
            popup.Open();
        }
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    using CommunityToolkit.Maui.Core;

    public class Toast : IToast
    {
        public string Text { get; private init; }
        public ToastDuration Duration { get; private init; }

        /// <summary>
        /// textSize is ignored here, and Show only prints the text instead of displaying a toast on
        /// screen.
        /// </summary>
        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) =>
            new Toast { Text = message, Duration = duration };

        public Task Show(CancellationToken token = default)
        {
            Console.WriteLine($"[toast] {Text}");
            return Task.CompletedTask;
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    /// <summary>A popup: opened over the page (the device lists the open ones) until it is closed.</summary>
    public class Popup : ContentView
    {
        static readonly List<Popup> open = new();
        TaskCompletionSource<object> closed = new();

        public static IReadOnlyList<Popup> Opened { get { lock (open) return open.ToArray(); } }

        public Task<object> Closed => closed.Task;

        public void Open()
        {
            lock (open) open.Add(this);
            Console.WriteLine($"[popup] {GetType().Name}");
        }

        public void Close(object result = null)
        {
            lock (open) open.Remove(this);
            Console.WriteLine($"[popup] {GetType().Name} closed");
            closed.TrySetResult(result);
        }
    }
}

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>Tints an image's icon; here it keeps the colour, which the device shows.</summary>
    public class IconTintColorBehavior : Behavior<View>
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(IconTintColorBehavior));

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }
    }
}
