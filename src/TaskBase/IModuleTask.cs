using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using FrameworkClasses.Common;
using FrameworkClasses.Common.FrameworkConstants;
using FrameworkClasses.ModuleBase;

namespace FrameworkClasses.TaskBase
{
    /// <summary>
    /// A task of the program. The framework creates it by reflection, hands it its parameters, its
    /// label and the task space, and passes on the user's input.
    /// </summary>
    public interface IModuleTask
    {
        IFrameworkTask Framework { set; }

        void StartUpParams(TaskEntry taskEntry);

        void TaskMainAction(EnumAppAction appAction);

        /// <summary>
        /// The items of the task space, top to bottom.
        /// </summary>
        Dictionary<int, TaskGUIItem> TaskGUIItems { get; }

        TextBlock MainLabel { set; }

        Grid GridTaskGlobal { set; }

        /// <summary>
        /// Control button titles of row 0 or 1; "XXXXX" is a spacer and "@Name" a label.
        /// </summary>
        string[] ControlButtonsToGUI(int row);

        void TaskButton(string title);

        void TaskKey(EnumKeyAction keyAction, Key key);

        void TaskSizeChange(EnumSizeChange sizeChange);

        void TaskDropFile(FileInfo[] files);

        void TaskGridMousePosition(EnumMouseAction mouseAction, int column, int row, int number);

        void TaskCanvasMousePosition(EnumMouseAction mouseAction, Point point, int number);

        void TaskCanvasMouseWheel(EnumMouseAction mouseAction, int delta, int number);
    }

    /// <summary>
    /// One item of the task space. The framework creates the grid, canvas or 3D view named by
    /// guiItem and stores it here; an item of none of them shows its own control.
    /// </summary>
    public class TaskGUIItem
    {
        /// <summary>
        /// Row height in pixels; int.MaxValue takes the rest of the space.
        /// </summary>
        public int height = int.MaxValue;
        public EnumGUIItem guiItem;
        public Grid grid;
        public Canvas canvas;
        public Viewport3D viewport3D;
        public UIElement control;
        public int number;
    }
}
