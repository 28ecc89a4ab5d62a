using System;
using System.Windows;
using System.Windows.Controls;
using FrameworkClasses.Common.FrameworkConstants;

namespace FrameworkClasses.GUI
{
    /// <summary>
    /// The main panel: the info text and the main buttons.
    /// </summary>
    public partial class UCPanelMain : UserControl
    {
        public delegate void DelegateButtonClickEnum(MainControlButton mainControlButton);
        public delegate void DelegateButtonExtraClick(string tag);

        public event DelegateButtonClickEnum OnButtonClickEnum;
        public event DelegateButtonExtraClick OnButtonExtraClick;

        public UCPanelMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Click of every main button: a Tag that names a MainControlButton raises
        /// OnButtonClickEnum, any other Tag raises OnButtonExtraClick.
        /// </summary>
        public void OnButtonClick(object sender, RoutedEventArgs e)
        {
            string tag = (string)((Button)sender).Tag;
            MainControlButton mainControlButton;
            if (Enum.TryParse(tag, out mainControlButton))
            {
                if (OnButtonClickEnum != null) OnButtonClickEnum(mainControlButton);
            }
            else
            {
                if (OnButtonExtraClick != null) OnButtonExtraClick(tag);
            }
        }
    }
}
