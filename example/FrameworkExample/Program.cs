/*
 * Starts a WPF application whose Startup handler builds a window holding an empty grid, fills the
 * static app info, and configures the framework with Setup and Data folders beside the executable.
 * The handler adds an extra config tab, lets the framework build its screen into the grid and then
 * shows the window. Run starts the message loop.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using FrameworkClasses.Common;
using FrameworkClasses.Common.FrameworkConstants;
using XUtils.Infos;

namespace FrameworkExample
{
    /// <summary>
    /// The shortest program on the framework: a window, the framework with the program's config
    /// and data, started inside the application's message loop.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application application = new Application();
            application.Startup += (sender, e) =>
            {
                Grid grid = new Grid();
                Window window = new Window() { Content = grid, Width = 1200, Height = 800 };

                // Name the config resources AppConfigs/.../ConfigModuleExample01CZ.xml and ConfigTasksExample01.xml.
                InfoAppStatic.Info.Base.AppNameShort = "Example";
                InfoAppStatic.Info.Base.AppIdent = "01";

                // The executable's folder, so Setup and Data sit beside the program.
                string programDir = AppDomain.CurrentDomain.BaseDirectory;
                // The executing assembly is this example, which holds the config resources and
                // task classes.
                FrameworkCommon framework = new FrameworkCommon()
                {
                    WinMain = window,
                    AppConfigMain = new AppConfigMain() { appFilesSetupPath = Path.Combine(programDir, "Setup"), appFilesDataPath = Path.Combine(programDir, "Data") },
                    ProgAppAssembly = Assembly.GetExecutingAssembly(),
                    ExtraButtons = EnumExtraMainButtons.GBMsg | EnumExtraMainButtons.GBFullScr,
                    ExtraItems = EnumExtraItems.Battery,
                };
                // Added before Init, so it is in place when the framework builds its screen.
                framework.ConfigNextTabs.Tabs.Add(new TabItem() { Header = "Příklad", Content = new TextBlock() { Text = "Další nastavení programu.", Margin = new Thickness(10) } });
                // The window already holds the grid, so the framework's screen shows once Show
                // runs.
                framework.Init(grid);

                window.Show();
            };
            // Blocks until the application shuts down.
            application.Run();
        }
    }
}
