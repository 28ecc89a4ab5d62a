// Replacement for the maker's XUtils library (not served by any registry): the charge of the
// machine's battery.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using UserControl = System.Windows.Controls.UserControl;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using PowerLineStatus = System.Windows.Forms.PowerLineStatus;
using ProgressBar = System.Windows.Controls.ProgressBar;

namespace XUtils.Battery
{
    /// <summary>
    /// Shows the charge as a bar with a text.
    /// </summary>
    public class UCBattery : UserControl
    {
        private readonly ProgressBar progressBar = new ProgressBar() { Minimum = 0, Maximum = 100 };
        private readonly TextBlock textBlock = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, FontWeight = FontWeights.Bold };

        public UCBattery()
        {
            Grid grid = new Grid() { MinWidth = 60, MinHeight = 20 };
            grid.Children.Add(progressBar);
            grid.Children.Add(textBlock);
            Content = grid;
        }

        /// <summary>
        /// Shows status: the percent (with "AC" when on power), or just "AC" without a battery.
        /// </summary>
        internal void ShowStatus(PowerStatus status)
        {
            bool online = status.PowerLineStatus == PowerLineStatus.Online;
            float percent = status.BatteryLifePercent;
            if ((status.BatteryChargeStatus & BatteryChargeStatus.NoSystemBattery) != 0 || percent < 0 || percent > 1)
            {
                progressBar.Value = online ? 100 : 0;
                textBlock.Text = online ? "AC" : "?";
                return;
            }

            progressBar.Value = percent * 100;
            textBlock.Text = Math.Round(percent * 100) + " %" + (online ? " AC" : string.Empty);
        }
    }

    public static class Battery01
    {
        private static UCBattery controlBattery;
        private static DispatcherTimer timer;

        /// <summary>
        /// The control to fill; setting it fills it at once and then every 30 s.
        /// </summary>
        public static UCBattery ControlBattery
        {
            get { return controlBattery; }
            set
            {
                controlBattery = value;
                if (controlBattery == null)
                {
                    if (timer != null) timer.Stop();
                    return;
                }

                if (timer == null)
                {
                    timer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(30) };
                    timer.Tick += (sender, e) => Update();
                }
                timer.Start();
                Update();
            }
        }

        private static void Update()
        {
            if (controlBattery != null) controlBattery.ShowStatus(SystemInformation.PowerStatus);
        }
    }
}
