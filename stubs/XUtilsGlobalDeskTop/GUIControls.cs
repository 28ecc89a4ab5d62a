// Replacement for the maker's XUtils library (not served by any registry): a numeric input.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace XUtils.GUIControls
{
    /// <summary>
    /// A text box with up and down buttons holding one number, read as int or as double.
    /// </summary>
    public class NumericUpDown : UserControl
    {
        private readonly TextBox textBox = new TextBox() { VerticalContentAlignment = VerticalAlignment.Center };
        private double value;
        private bool textUpdating;

        public NumericUpDown()
        {
            RepeatButton buttonUp = new RepeatButton() { Content = "▲", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            RepeatButton buttonDown = new RepeatButton() { Content = "▼", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            buttonUp.Click += (sender, e) => ValueDouble = value + 1;
            buttonDown.Click += (sender, e) => ValueDouble = value - 1;

            UniformGrid buttons = new UniformGrid() { Rows = 2, Columns = 1 };
            buttons.Children.Add(buttonUp);
            buttons.Children.Add(buttonDown);

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            grid.Children.Add(textBox);
            grid.Children.Add(buttons);
            Grid.SetColumn(buttons, 1);
            Content = grid;

            textBox.TextChanged += (sender, e) =>
            {
                if (!textUpdating && TryParse(textBox.Text, out double parsed)) value = parsed;
            };
            // Text that did not parse is replaced by the value when the box is left.
            textBox.LostFocus += (sender, e) => ShowValue();

            ShowValue();
        }

        public int ValueInt
        {
            get { return (int)System.Math.Round(value); }
            set { ValueDouble = value; }
        }

        public double ValueDouble
        {
            get { return value; }
            set
            {
                this.value = value;
                ShowValue();
            }
        }

        private void ShowValue()
        {
            textUpdating = true;
            textBox.Text = value.ToString(CultureInfo.CurrentCulture);
            textUpdating = false;
        }

        /// <summary>
        /// Parses in the current culture, else with '.' as the decimal point.
        /// </summary>
        private static bool TryParse(string text, out double result)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out result)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }
    }
}
