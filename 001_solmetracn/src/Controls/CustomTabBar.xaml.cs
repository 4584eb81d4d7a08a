/*
 * Builds a bottom tab bar from the TabItem children placed in Items. Each visible item gets an
 * equal-width grid column and a tap handler that moves the highlight. Navigation messages also
 * move the highlight through SetSelectedItem, without re-running the tab's command.
 * _selectedTabItem is the one piece of state that the tap handlers, TabsChange and SetSelectedItem
 * all read and write.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using solmetra.cn.services;

namespace solmetra.cn.Controls;

[ContentProperty(nameof(Items))]
public partial class CustomTabBar : ContentView
{
    /// <summary>
    /// Null until TabsChange selects the first visible tab; after that it holds the tab that is
    /// currently highlighted.
    /// </summary>
    private TabItem _selectedTabItem;

    public ObservableCollection<TabItem> Items { get; set; } =
        [];

    public CustomTabBar()
    {
        InitializeComponent();
        Items.CollectionChanged += Items_CollectionChanged;
        // The message value is a navigation route, and matching it goes through SetSelectedItem
        // rather than a tap.
        WeakReferenceMessenger.Default.Register<OnNavigatingMessage>(this, async (r,m) => {
            SetSelectedItem(m.Value);
        });
    }

    public void RequestTasChange()
    {
        // Unsubscribing first means later edits to Items no longer rebuild the bar; the bar is
        // then rebuilt one more time here.
        Items.CollectionChanged -= Items_CollectionChanged;
        TabsChange();
    }

    private void TabsChange()
    {
        // Both columns and children are cleared so each rebuild starts empty and repeated calls
        // don't stack extra columns.
        TabBarContainer.ColumnDefinitions.Clear();
        TabBarContainer.Children.Clear();
        var _tabs = Items.Where(r=>r.Visable).ToList();
        for (int i = 0; i < _tabs.Count; i++)
        {
            var tabItem = _tabs[i];
            // Old recognizers are removed so a tab does not collect one more tap handler on every
            // rebuild.
            tabItem.GestureRecognizers.Clear();
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                if (_selectedTabItem is not null)
                    _selectedTabItem.SetSelected(false);

                _selectedTabItem = tabItem;
                tabItem.SetSelected(true);
            };
            tabItem.GestureRecognizers.Add(tap);
            // Only the first visible tab is picked when nothing is selected yet. For example,
            // three visible tabs give three star columns of a third of the width each, with the
            // first one highlighted.
            if (_selectedTabItem is null)
            {
                tabItem.SetSelected(true);
                _selectedTabItem = tabItem;
            }

            TabBarContainer.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star)
            });

            // Children.Count before the add equals i, so tab i is placed in column i.
            Grid.SetColumn(tabItem, TabBarContainer.Children.Count);
            TabBarContainer.Children.Add(tabItem);
        }

    }

    private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => TabsChange();

    public TabItem SelectedTabItem => _selectedTabItem;

    public void SetSelectedItem(string tabURl)
    {
        // Only trailing slashes and surrounding spaces are removed, so "//main/" becomes "//main"
        // before it is compared.
        tabURl = tabURl.TrimEnd('/').Trim();
        // Returns early unless some tab's parameter matches and that tab's title differs from the
        // current selection, so navigating to the tab that is already selected changes nothing.
        if (!Items.Any(r => r.SelectedCommandParameter.Equals(tabURl,StringComparison.CurrentCultureIgnoreCase)&&r.Title!=SelectedTabItem.Title))
            return;

        foreach (var d in Items)
        {
            if (d.SelectedCommandParameter.Trim().Equals(tabURl, StringComparison.CurrentCultureIgnoreCase))
            {
                // Passing false skips SelectedChangeCommand, since the navigation has already
                // happened; every other tab is deselected the same way.
                d.SetSelected(true,false);
                _selectedTabItem = d;
            }
            else
            {
                d.SetSelected(false,false);
            }
        }
    }
}
