using System.Windows.Controls;

namespace FrameworkClasses.GUI
{
    /// <summary>
    /// The main screen: main panel (row 0), task control panel (row 1) and task space (row 2).
    /// </summary>
    public partial class UCPanelTotal : UserControl
    {
        public UCPanelTotal()
        {
            InitializeComponent();
        }
    }
}
