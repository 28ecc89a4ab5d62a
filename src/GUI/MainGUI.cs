using System.Windows.Controls;

namespace FrameworkClasses.GUI
{
    /// <summary>
    /// The parts of the main screen that the framework works with.
    /// </summary>
    public class MainGUI
    {
        public UCPanelTotal panelTotal;
        public Grid GridRoot;
        public UCPanelMain panelMain;
        public UCPanelTaskControl panelTaskControl;
        public Grid panelTaskSpaceGrid;
    }
}
