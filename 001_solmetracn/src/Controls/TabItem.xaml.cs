/*
 * Shows a single tab. Bindable properties hold its title, icon, colours, visibility, a command and
 * that command's parameter, and change callbacks push these into the named label and image.
 * SetSelected records IsSelected and recolours the label and icon from SelectedColor or
 * UnselectedColor. It plays a short scale pulse once an AfterPageAppearMessage has set
 * AlreadyLoaded, and it can run SelectedChangeCommand with SelectedCommandParameter. The colour
 * callbacks read IsSelected, so changing a colour only repaints when it belongs to the tab's
 * current state.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace solmetra.cn.Controls;

public partial class TabItem : ContentView
{
    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set
        {
            SetValue(TitleProperty, value);
        }
    }

    public bool Visable
    {
        get => (bool)GetValue(VisableProperty);
        set
        {
            SetValue(VisableProperty, value);
        }
    }

    /// <summary>
    /// CustomTabBar.SetSelectedItem compares this case-insensitively with navigation routes, and
    /// SetSelected passes it to SelectedChangeCommand.
    /// </summary>
    public string SelectedCommandParameter
    {
        get => (string)GetValue(SelectedCommandParameterProperty);
        set
        {
            SetValue(SelectedCommandParameterProperty, value);
        }
    }
    public string IconSource
    {
        get => (string)(GetValue(IconSourceProperty));
        set
        {
            SetValue(IconSourceProperty, value);
        }
    }

    /// <summary>
    /// Written by SetSelected and by the colour callbacks to mirror the current state colour; its
    /// property has no change callback of its own here.
    /// </summary>
    public Color IconColor
    {
        get => (Color)GetValue(IconColorProperty);
        set
        {
            SetValue(IconColorProperty, value);
        }
    }

    public Color SelectedColor
    {
        get => (Color)GetValue(SelectedColorProperty);
        set
        {
            SetValue(SelectedColorProperty, value);
        }
    }


    public Color UnselectedColor
    {
        get => (Color)GetValue(UnselectedColorProperty);
        set
        {
            SetValue(UnselectedColorProperty, value);
        }
    }

    public ICommand SelectedChangeCommand
    {
        get => (ICommand)GetValue(SelectedChangeCommandProperty);
        set
        {
            SetValue(SelectedChangeCommandProperty, value);
        }
    }


    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), 
            typeof(TabItem), defaultValue: null, defaultBindingMode: BindingMode.OneWay, propertyChanged: OnTitleChanged);

    public static readonly BindableProperty IconSourceProperty =
        BindableProperty.Create(nameof(IconSource), typeof(string), typeof(TabItem), defaultValue: null,  defaultBindingMode: BindingMode.OneWay, 
            propertyChanged: OnIconChanged);

    /// <summary>
    /// Red by default; a change repaints only while the tab is selected.
    /// </summary>
    public static readonly BindableProperty SelectedColorProperty =
        BindableProperty.Create(nameof(SelectedColor), typeof(Color), typeof(TabItem),  defaultValue: Color.FromRgb(243, 49, 49),
            defaultBindingMode: BindingMode.OneWay, propertyChanged: OnSelectedColorChanged);

    /// <summary>
    /// Gray by default; a change repaints only while the tab is not selected.
    /// </summary>
    public static readonly BindableProperty UnselectedColorProperty =
        BindableProperty.Create(nameof(UnselectedColor), typeof(Color), typeof(TabItem),  defaultValue: Colors.Gray,
            defaultBindingMode: BindingMode.OneWay,propertyChanged: OnUnselectedColorChanged);

    public static readonly BindableProperty SelectedChangeCommandProperty =
        BindableProperty.Create(nameof(SelectedChangeCommand), typeof(ICommand), typeof(TabItem), defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty IconColorProperty =
        BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(TabItem), defaultValue: Colors.Gray,
            defaultBindingMode: BindingMode.OneWay);

    public static readonly BindableProperty SelectedCommandParameterProperty =
        BindableProperty.Create(nameof(SelectedCommandParameter), typeof(string), typeof(TabItem), 
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);
    /// <summary>
    /// True by default; CustomTabBar lays out only the tabs whose value is true when it rebuilds.
    /// </summary>
    public static readonly BindableProperty VisableProperty =
        BindableProperty.Create(nameof(Visable), typeof(bool), typeof(TabItem), true,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnVisableChanged);

    /// <summary>
    /// Set by SetSelected; the colour callbacks follow it.
    /// </summary>
    public bool IsSelected { get; set; }

    /// <summary>
    /// Stays false until the first AfterPageAppearMessage, so tabs selected during initial setup
    /// are not animated.
    /// </summary>
    public bool AlreadyLoaded = false;
    public TabItem()
    {
        InitializeComponent();
        // The default messenger holds this recipient weakly, so the registration alone does not
        // keep the tab alive.
        WeakReferenceMessenger.Default.Register<AfterPageAppearMessage>(this, async (r, m) =>
        { 
            AlreadyLoaded = true; 
            
        });
    }
    private static void OnTitleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var d = (TabItem)bindable;
        d.lblTitle.Text = (string)newValue;
    }

    private static void OnVisableChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var d = (TabItem)bindable;
        d.Visable = (bool)newValue;
    }

    private static void OnIconChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var d = (TabItem)bindable;
        // The string is turned into an ImageSource by MAUI's implicit conversion from string.
        d.Icon.Source = (string)newValue;
    }

    private static void OnSelectedColorChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var d = (TabItem)bindable;
        // Example: while a tab is unselected, setting SelectedColor to blue changes nothing on
        // screen until SetSelected(true) reads the new value.
        if (d.IsSelected)
        {
            d.lblTitle.TextColor = (Color)newValue;
            d.imageColor.TintColor = (Color)newValue;
            d.IconColor = (Color)newValue;
        }
    }

    private static void OnUnselectedColorChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var d = (TabItem)bindable;
        if (!d.IsSelected)
        {
            d.lblTitle.TextColor = (Color)newValue;
            d.IconColor = (Color)newValue;
            d.imageColor.TintColor = (Color)newValue;
        }
    }

    public async void SetSelected(bool isSelected,bool executeCommand=true)
    {
        IsSelected = isSelected;
        // The label, the image tint and IconColor all get the same choice, so the three stay in
        // step.
        lblTitle.TextColor = isSelected ? SelectedColor : UnselectedColor;
        IconColor = isSelected ? SelectedColor : UnselectedColor;
        imageColor.TintColor = isSelected ? SelectedColor : UnselectedColor;

        // Two 30 ms steps scale the icon up to 1.3 and back to 1; they are awaited in order so the
        // icon ends at normal size.
        if (isSelected&&AlreadyLoaded)
        {
            await Icon.ScaleTo(1.3, length: 30,Easing.CubicInOut);
            await Icon.ScaleTo(1, length: 30, Easing.CubicInOut);
        }
       
        // Because the method awaits the pulse first, the command runs after the animation. It runs
        // only when the tab is being selected, executeCommand is true (the default, used by taps)
        // and the command accepts the parameter; navigation-driven selection passes false.
        if (executeCommand&&isSelected && SelectedChangeCommand is not null && SelectedChangeCommand.CanExecute(SelectedCommandParameter))
        {
            SelectedChangeCommand.Execute(SelectedCommandParameter);
        }
    }
}
