// Replacement for the maker's XUtils library (not served by any registry): a simple modeless
// dialog of tabs.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace XUtils.DialogsSimple
{
    /// <summary>
    /// Tabs that the program adds for its own settings.
    /// </summary>
    public class TabControlItemgInfosStore
    {
        public List<TabItem> Tabs { get; } = new List<TabItem>();

        public bool IsTabs
        {
            get { return Tabs.Count > 0; }
        }
    }

    /// <summary>
    /// Shows given tabs in a modeless window with an OK button.
    /// </summary>
    public class DlgSimpleTabsUtils
    {
        public delegate void DelegateDlgClosed(bool? dialogResult);

        /// <summary>
        /// Raised when the window closes: true after OK, null otherwise.
        /// </summary>
        public event DelegateDlgClosed OnDlgClosed;

        public double WidthDlg { get; set; } = 600;
        public double HeightDlg { get; set; } = 400;
        public Window Owner { get; set; }
        public WindowStartupLocation StartupLocation { get; set; } = WindowStartupLocation.CenterOwner;
        public string Header { get; set; }

        public void Show(List<TabItem> tabs)
        {
            TabControl tabControl = new TabControl();
            foreach (TabItem tab in tabs)
            {
                // The same tabs are shown again by a new dialog, so each leaves its old TabControl.
                ItemsControl oldOwner = ItemsControl.ItemsControlFromItemContainer(tab) ?? tab.Parent as ItemsControl;
                if (oldOwner != null) oldOwner.Items.Remove(tab);
                tabControl.Items.Add(tab);
            }
            if (tabControl.Items.Count > 0) tabControl.SelectedIndex = 0;

            Button buttonOk = new Button() { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 6, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };

            Grid grid = new Grid() { Margin = new Thickness(4) };
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(tabControl);
            grid.Children.Add(buttonOk);
            Grid.SetRow(buttonOk, 1);

            Window window = new Window()
            {
                Title = Header,
                Width = WidthDlg,
                Height = HeightDlg,
                WindowStartupLocation = StartupLocation,
                Content = grid,
            };
            if (Owner != null) window.Owner = Owner;

            // A modeless window has no DialogResult, so the result is kept here.
            bool? result = null;
            buttonOk.Click += (sender, e) =>
            {
                result = true;
                window.Close();
            };
            window.Closed += (sender, e) => OnDlgClosed?.Invoke(result);

            window.Show();
        }
    }
}
