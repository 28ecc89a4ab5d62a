using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace FrameworkClasses.GUI
{
    /// <summary>
    /// The task control panel: the task's info text, the battery and two rows of control buttons.
    /// </summary>
    public partial class UCPanelTaskControl : UserControl
    {
        public delegate void DelegateMouseDownAndUp(TimeSpan time);

        /// <summary>
        /// Raised when a press on the panel, outside its buttons, is released, with the time it
        /// lasted.
        /// </summary>
        public event DelegateMouseDownAndUp OnMouseDownAndUp;

        private DateTime? mouseDownTime;

        public UCPanelTaskControl()
        {
            InitializeComponent();
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            mouseDownTime = DateTime.Now;
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (mouseDownTime != null && OnMouseDownAndUp != null) OnMouseDownAndUp(DateTime.Now - mouseDownTime.Value);
            mouseDownTime = null;
        }
    }
}
