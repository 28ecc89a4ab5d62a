/*
 * Lets the user put red marks on the task's only canvas with a left click, remove them all with
 * the "Clear" control button, and see their number on the task label. The framework fills the
 * canvas item declared in TaskGUIItems and sets MainLabel, then passes on clicks and button
 * titles. The label count is read straight from the canvas children, so the count and the marks
 * cannot drift apart. MainLabel and the canvas must both be in place before the Init action,
 * because ShowCount reads them both.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using FrameworkClasses.Common;
using FrameworkClasses.Common.FrameworkConstants;
using FrameworkClasses.ModuleBase;
using FrameworkClasses.TaskBase;

namespace FrameworkExample
{
    /// <summary>
    /// The example's task: a click on the canvas draws a mark, the button "Clear" removes them all,
    /// and the task label counts them.
    /// </summary>
    public class MarksTask : IModuleTask
    {
        /// <summary>
        /// FrmTaskConfig.moduleItems is filled from these entries; one default entry gives this
        /// class a single task.
        /// </summary>
        public static TaskEntry[] TaskEntries = new TaskEntry[] { new TaskEntry() };
        /// <summary>
        /// Also the text table ident that ShowCount looks its label text up in.
        /// </summary>
        public static string TaskInternalName = "MarksTask";

        private TextBlock mainLabel;

        public IFrameworkTask Framework { private get; set; }

        /// <summary>
        /// Key 0 is the only item, and Canvas asks the framework to create a canvas into its canvas
        /// field.
        /// </summary>
        public Dictionary<int, TaskGUIItem> TaskGUIItems { get; } = new Dictionary<int, TaskGUIItem>() { { 0, new TaskGUIItem() { guiItem = EnumGUIItem.Canvas } } };

        public TextBlock MainLabel { set { mainLabel = value; } }

        public Grid GridTaskGlobal { private get; set; }

        /// <summary>
        /// Null until the framework has filled item 0.
        /// </summary>
        private Canvas Canvas => TaskGUIItems[0].canvas;

        public void StartUpParams(TaskEntry taskEntry)
        {
        }

        public void TaskMainAction(EnumAppAction appAction)
        {
            // Created and Close are ignored; only Init prepares the canvas and the first count.
            if (appAction != EnumAppAction.Init) return;
            // A canvas without a background gets no mouse input.
            Canvas.Background = Brushes.Transparent;
            ShowCount();
        }

        public string[] ControlButtonsToGUI(int row)
        {
            // Row 1 gets no buttons; the "Clear" title arrives in TaskButton.
            return row == 0 ? new string[] { "Back", "Info", "FullScr", "Clear" } : null;
        }

        public void TaskButton(string title)
        {
            if (title != "Clear") return;
            // Every child goes, so the label then shows 0.
            Canvas.Children.Clear();
            ShowCount();
        }

        public void TaskCanvasMousePosition(EnumMouseAction mouseAction, Point point, int number)
        {
            // Release, move and wheel actions add nothing.
            if (mouseAction != EnumMouseAction.LeftDown) return;
            Ellipse mark = new Ellipse() { Width = 20, Height = 20, Fill = Brushes.Red };
            // Half the 20 px size centres the mark: a click at (100, 50) puts its corner at (90,
            // 40).
            Canvas.SetLeft(mark, point.X - 10);
            Canvas.SetTop(mark, point.Y - 10);
            Canvas.Children.Add(mark);
            ShowCount();
        }

        private void ShowCount()
        {
            // Any other child added to the canvas would be counted as a mark too.
            mainLabel.Text = FrameworkCommon.GetText("Marks", TaskInternalName) + ": " + Canvas.Children.Count;
        }

        public void TaskKey(EnumKeyAction keyAction, Key key) { }

        public void TaskSizeChange(EnumSizeChange sizeChange) { }

        public void TaskDropFile(FileInfo[] files) { }

        public void TaskGridMousePosition(EnumMouseAction mouseAction, int column, int row, int number) { }

        public void TaskCanvasMouseWheel(EnumMouseAction mouseAction, int delta, int number) { }
    }
}
