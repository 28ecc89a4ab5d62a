namespace FrameworkClasses.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Media.Media3D;
    using System.Windows.Interop;
    using FrameworkClasses.ModuleBase;
    using FrameworkClasses.GUI;
    using XUtils.Others;
    using XUtils.Infos;
    using XUtils.Resources;
    using XUtils.Collections;
    using XUtils.Language;
    using XUtils.Xml;
    using XUtils.Setup;
    using XUtils.FileStorage;
    using XUtils.Graphics;
    using XUtils.Delegates;
    using XUtils.DialogsSimple;
    using XUtils.DirsAndFiles;
    using XUtils.Profile;
    using XUtils.Security;
    using UniversalStorageV4.AppExt;
    using XUtils.Battery;
    using FrameworkClasses.TaskBase;
    using Brushes = XUtils.Graphics.Brushes;
    using Path = System.IO.Path;

    /// <summary>
    /// Acts as the host that modules receive through their Framework property and call back through
    /// AskAction, GetText, the path helpers, the server helpers and ControlButtonsState. WinMain,
    /// AppConfigMain and ProgAppAssembly must be set before Init, because Init and the loaders
    /// after it dereference them.
    /// </summary>
    public class FrameworkCommon : IFrameworkTask
    {
        #region Variables
        /// <summary>
        /// Captured once, when the object is created, and not refreshed afterwards; the group
        /// screen shows this date, and DateTimeActual returns it.
        /// </summary>
        public DateTime dateTimeActual = DateTime.Now;
        public static bool ShowDebugMsgs = false;

        #region Access internal variables - properties
        public Window WinMain { get; set; }

        public ConfigMain ConfigMain { get; set; } = null;

        public AppConfigMain AppConfigMain { get; set; } = null;

        public FrmModuleTasksConfig TasksInModule { get; set; } = null;

        public IModulesMain Modules { get; set; } = null;

        /// <summary>
        /// True only while a task is running and its module instance exists in the cache. Every
        /// forwarded event checks this first, so events that arrive on the group screen or after a
        /// failed start are dropped.
        /// </summary>
        protected bool IsModuleCorrect
        {
            get
            {
                if (moduleActual == null) return false;
                try
                {
                    // A missing key or a null cache entry both count as "no module": any exception
                    // from the lookup lands in the catch and gives false.
                    return Modules.IModulesAndTasks[moduleActual.taskType] != null;
                }
                catch
                {
                    return false;
                }
            }
        }

        public FrameworkConstants.EnumExtraItems ExtraItems { get; set; }

        /// <summary>
        /// A flag set; InitNext adds one global button for each member that is fully set here,
        /// skipping None.
        /// </summary>
        public FrameworkConstants.EnumExtraMainButtons ExtraButtons;

        public Assembly ProgAppAssembly { get; set; }

        public EnumFrameworkParams FrameworkParams { get; set; }
        #endregion
        #region GUI variables
        private GraphicsTheme graphicsTheme = null;

        protected const int MainPanelButtonWidth = 200;
        protected const int MainPanelButtonHeight = 100;
        protected const int MainPanelRefButtonWidth = 500;
        protected const int MainPanelRefButtonHeight = 50;
        #endregion

        /// <summary>
        /// Tabs for the secondary configuration dialog. IsTabs decides whether the GBCfgNext button
        /// is visible and whether ConfigNextShow opens the dialog or only shows a message.
        /// </summary>
        public TabControlItemgInfosStore ConfigNextTabs = new TabControlItemgInfosStore();

        /// <summary>
        /// The task entry of the running task, or null on the group screen. StartTaskWithParams
        /// sets it; Back and a failed start clear it.
        /// </summary>
        protected TaskEntry moduleActual;
        private Grid mainControl;

        /// <summary>
        /// Left and right margin of the block header texts in the task list.
        /// </summary>
        private Thickness polozkyMargin = new Thickness(20, 0, 20, 0);
        /// <summary>
        /// The task control buttons of the running task. TaskControlButtons rebuilds the list and
        /// ControlButtonsState finds buttons in it by Name.
        /// </summary>
        List<Button> actualControlButtons = new List<Button>();
        #endregion

        /// <summary>
        /// The default module container can be replaced through the Modules setter any time before
        /// AppStart calls Modules.Init.
        /// </summary>
        public FrameworkCommon()
        {
            Modules = new ModuleMainBase();
        }

        #region MainMethods
        /// <summary>
        /// Order matters here: the profile directory and the window handlers are set up first, the
        /// language and the local data storage next, because GetMainConfigFile builds file names
        /// from the language and loads texts through ServerAppDataFiles.
        /// </summary>
        public void Init(Grid mainControl)
        {
            // Input starts enabled; the mouse and touch handlers of task screens forward events
            // only while InputEnable is true.
            InputEnable = true;

            InitGUI();

            this.mainControl = mainControl;
            mainControl.Margin = new Thickness(3);

            // Profiles live under the setup path, resolved relative to the current program
            // directory.
            ProfileStatic.Profiles.Init(WinMain, SpecialDirs.GetDirectoryFullPath(SpecialDirs.EnumLocationType.ProgCurrentDirectory, AppConfigMain.appFilesSetupPath));

            // Restores the saved window position once the window is loaded, and saves it again in
            // Closing, so the position survives restarts.
            WinMain.Loaded += (sender, e) =>
            {
                FrameworkStatic.SetupApp.Items.WindowPosition.SetValues(WinMain);
            };

            WinMain.Closing += (sender, e) =>
            {
                FrameworkStatic.SetupApp.Items.WindowPosition.GetValues(WinMain);
                FrameworkStatic.SetupApp.Save();

                // OnAppClose is raised after the setup is saved, so its subscribers see the stored
                // state.
                if (OnAppClose != null) OnAppClose();
            };


            // The language is fixed here, before any file name is built, so every name passed
            // through GetFileNameWithLanguageAndExtension gets "CZ" before its extension, e.g.
            // "ConfigModule" becomes "ConfigModuleCZ.xml".
            AppConfigMain.appLanguageActual = "CZ";

            #region AppDataFiles
            // All text, theme and block text files are later read through this local storage,
            // rooted at the application data path.
            ServerAppDataFiles = new FileStorageLocal(AppConfigMain.appFilesDataPath) { Pswd = "<STORAGE_PASSWORD>" };
            #endregion
            ServerInit();

            // Continues the start-up chain; GetMainConfigFile calls LoadFrameworkAndModuleFiles,
            // which goes on asynchronously.
            GetMainConfigFile();
        }

        private void GetMainConfigFile()
        {
            ConfigMain = ResourceHelper.GetXmlFileAsClass<ConfigMain>("AppConfigs/ConfigModule/" + GetFileNameWithLanguageAndExtension("ConfigModule" + InfoAppStatic.Info.Base.AppNameShort + InfoAppStatic.Info.Base.AppIdent, EnumExtensionType.XML), ProgAppAssembly.FullName.Substring(0, ProgAppAssembly.FullName.IndexOf(',')));
            // The application info is filled from the loaded configuration only after AppNameShort
            // and AppIdent have been used to find that configuration, so those two must already be
            // set before Init.
            InfoAppStatic.Info.From(ConfigMain.App);

            // Copies the configured author entries into the shared author list that the
            // ###AppAutors### placeholder is later built from.
            foreach(InfoAuthor item in ConfigMain.Autors)
            {
                InfoAuthorsStatic.Infos.Add(item);
            }

            LoadFrameworkAndModuleFiles();
        }

        /// <summary>
        /// Runs as async void, so nothing waits for it. After the first await, the rest of the
        /// start-up chain runs later on the dispatcher, and any exception there is not returned to
        /// Init.
        /// </summary>
        private async void LoadFrameworkAndModuleFiles()
        {
            // The task tree configuration has no language suffix, only ".xml"; its sections,
            // groups, blocks and items drive TextFileForTasks and both selection screens.
            TasksInModule = ResourceHelper.GetXmlFileAsClass<FrmModuleTasksConfig>("AppConfigs/ConfigTasks/ConfigTasks" + InfoAppStatic.Info.Base.AppNameShort + InfoAppStatic.Info.Base.AppIdent + ".xml", ProgAppAssembly.FullName.Substring(0, ProgAppAssembly.FullName.IndexOf(',')));

            // The file order is fixed: index 0 holds the framework texts, index 1 the module
            // texts, and index 2 the theme when one is configured. The reads below depend on that
            // order.
            List<string> filesToLoad = new List<string>() { GetFileNameWithLanguageAndExtension(ConfigMain.frameworkTextsFile, EnumExtensionType.TXT) };
            filesToLoad.Add(GetFileNameWithLanguageAndExtension(ConfigMain.moduleTextsFile, EnumExtensionType.TXT));
            if (!string.IsNullOrWhiteSpace(ConfigMain.graphicsThemeDirAndFile)) filesToLoad.Add(ConfigMain.graphicsThemeDirAndFile);
            // Resolves symbolic names such as "CommonText:Main.txt" into relative paths before
            // loading (see GetDataPathFileSymb).
            for (int index = 0; index < filesToLoad.Count; index++) filesToLoad[index] = GetDataPathFileSymb(filesToLoad[index]);

            string[] loadFiles = await ServerAppDataFiles.LoadFilesAsText(filesToLoad.ToArray());
            int ii = 0;
            // Framework texts are stored under the ident "FW" and module texts under "AP"; GetText
            // falls back to these two idents in that order.
            LanguagesTexts.texts.Add("FW", loadFiles[ii++]);
            if (!string.IsNullOrWhiteSpace(ConfigMain.moduleTextsFile)) LanguagesTexts.texts.Add("AP", loadFiles[ii]);
            // The index moves past the module text slot in every case, because that file was
            // always put into the list, so the theme is still read from index 2.
            ii++;

            if (!string.IsNullOrWhiteSpace(ConfigMain.graphicsThemeDirAndFile))
            {
                graphicsTheme = XmlSerialization.XmlStringToClass<GraphicsTheme>(loadFiles[ii++]);
            }
            // A missing or unreadable theme falls back to a default GraphicsTheme, so the brush
            // lookups in InitNext and on the selection screens always have an object to call.
            if (graphicsTheme == null) graphicsTheme = new GraphicsTheme();
            graphicsTheme.Init();


            // Collects one text file per task class that exposes a TaskInternalName field; the
            // result is null when there are none.
            List<KeyAndValue<string, string>> extFiles = TextFileForTasks("AP", TasksInModule, ProgAppAssembly, Assembly.GetExecutingAssembly());
            InitModuleTasksTexts(extFiles);
        }

        /// <summary>
        /// Loads the extra text files and the per-task text files, then continues with the setup.
        /// Like its caller it is async void, so the chain goes on after its awaits.
        /// </summary>
        private async void InitModuleTasksTexts(List<KeyAndValue<string, string>> extFiles)
        {
            string moduleTexts = null;

            if (ConfigMain.othersTexts != null && ConfigMain.othersTexts.Count > 0)
            {
                foreach (XUtils.Classes.KeyValuePair item in ConfigMain.othersTexts)
                {
                    // Overwrites the configured value with the resolved path, so the configuration
                    // item holds the resolved form from here on; the language and ".txt" are added
                    // afterwards, e.g. "CommonText:Other" becomes "50Commons\Texts\OtherCZ.txt".
                    item.value = GetDataPathFileSymb(item.value);
                    // Files are loaded one by one, each awaited before the next, and each is
                    // stored under its configured key.
                    moduleTexts = await ServerAppDataFiles.LoadFileAsText(string.Empty, GetFileNameWithLanguageAndExtension(item.value, EnumExtensionType.TXT));
                    LanguagesTexts.texts.Add(item.key, moduleTexts);
                }
            }

            if (extFiles != null)
            {
                System.Collections.Generic.List<string> filesToLoad = new List<string>();
                // All is used only to walk the list: the lambda always returns true, so every
                // entry gets a file name with the language and ".txt" added.
                extFiles.All(item => { filesToLoad.Add(GetFileNameWithLanguageAndExtension(item.Value, EnumExtensionType.TXT)); return true; });
                for (int ii = 0; ii < filesToLoad.Count; ii++) filesToLoad[ii] = GetDataPathFileSymb(filesToLoad[ii]);
                // Loads all task text files in one call; the results come back in request order,
                // so index ii matches extFiles[ii].
                string[] loadFiles = await ServerAppDataFiles.LoadFilesAsText(filesToLoad.ToArray());

                // Each text is stored under the task's internal name, which the task screens pass
                // to GetText as textIdent.
                for (int ii = 0; ii < filesToLoad.Count; ii++)
                {
                    LanguagesTexts.texts.Add(extFiles[ii].Key, loadFiles[ii]);
                }
            }
            // Runs only after every text is loaded, so the setup and the GUI built after it can
            // already look up texts.
            LoadAppAndUserSetup();
        }


        private void LoadAppAndUserSetup()
        {
            // Points the shared setup at "<setup path>\<profile
            // dir>\<AppNameShort><AppIdent>\AppMain" (see GetSetupPathFile) before loading it.
            FrameworkStatic.SetupPath(GetSetupPathFile(FrameworkConstants.EnumSetupPathType.AppSetupMain, EnumPathParams.None, null));
            FrameworkStatic.SetupLoad();

            InitNext();
        }

        /// <summary>
        /// Builds the root panel, finds its named parts, and wires every forwarding handler; the
        /// panel is added to mainControl last, and its Loaded event continues start-up with
        /// AppUserStatusCheck.
        /// </summary>
        private void InitNext()
        {
            #region AppMainControl

            mainControl.KeyDown += (sender, e) =>
            {
            };


            // The GUI parts are looked up by name below and in the Loaded handler, so the names
            // "PanelTotal", "GridRoot", "PanelMain", "PanelTaskControl" and "PanelTaskSpaceGrid"
            // must match the controls.
            mainGUI = new MainGUI() { panelTotal = new UCPanelTotal() { Name = "PanelTotal" } };
            Application.Current.MainWindow.Title = InfoAppStatic.Info.Desc.Full;

            // Theme brushes and row heights are applied when the panel has loaded; row 0 holds the
            // main info panel and row 1 the task control panel, collapsed to 0 until a task runs.
            mainGUI.panelTotal.Loaded += (sender, e) =>
            {
                mainGUI.panelMain.BrushMainInfoText.Background = graphicsTheme.GetBrush("BrushMainInfoText");
                mainGUI.panelMain.BrushMainControlButtons.Background = graphicsTheme.GetBrush("BrushMainControlButtons");
                mainGUI.panelTaskControl.PanelTaskControlGridFirst.Background = graphicsTheme.GetBrush("BrushTaskInfoText");
                mainGUI.panelTaskControl.BrushTaskButtonsFirst.Background = graphicsTheme.GetBrush("BrushTaskControlButtonsFirst");
                mainGUI.panelTaskControl.BrushTaskButtonsSecond.Background = graphicsTheme.GetBrush("BrushTaskControlButtonsSecond");
                mainGUI.GridRoot.RowDefinitions[0].Height = new GridLength(50);
                mainGUI.panelTaskSpaceGrid.Background = graphicsTheme.GetBrush("BrushTasks");
                mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(0);


                // Continues the start-up chain; it runs every time this panel raises Loaded.
                AppUserStatusCheck();
            };


            mainGUI.panelTotal.Unloaded += (sender, e) =>
            {
            };

            // Keys reach the module only while a task is running; Back clears moduleActual, so on
            // the group selection screen IsModuleCorrect is false.
            mainGUI.panelTotal.KeyDown += (sender, e) =>
            {
                if (IsModuleCorrect) Modules.IModulesAndTasks[moduleActual.taskType].TaskKey(FrameworkConstants.EnumKeyAction.Down, e.Key);
            };

            mainGUI.panelTotal.KeyUp += (sender, e) =>
            {
                if (IsModuleCorrect) Modules.IModulesAndTasks[moduleActual.taskType].TaskKey(FrameworkConstants.EnumKeyAction.Up, e.Key);
            };


            // Replaces the GridRoot reference with the named element found inside panelTotal;
            // every later row height change goes through this reference.
            mainGUI.GridRoot = GUIComponents.FindVisualChildByName<Grid>(mainGUI.panelTotal, "GridRoot");

            mainGUI.panelMain = (UCPanelMain)GUIComponents.FindVisualChildByName<UserControl>(mainGUI.panelTotal, "PanelMain");
            mainGUI.panelTaskControl = GUIComponents.FindVisualChildByName<UCPanelTaskControl>(mainGUI.panelTotal, "PanelTaskControl");
            mainGUI.panelTaskSpaceGrid = GUIComponents.FindVisualChildByName<Grid>(mainGUI.panelTotal, "PanelTaskSpaceGrid");
            // Shows the battery control only when the Battery flag is set, giving its column a
            // star width of 10.
            if (ExtraItems.HasFlag(FrameworkConstants.EnumExtraItems.Battery))
            {
                Battery01.ControlBattery = mainGUI.panelTaskControl.ucbBattery;
                mainGUI.panelTaskControl.PanelTaskControlGridFirst.ColumnDefinitions[1].Width = new GridLength(10, GridUnitType.Star);
            }

            // Resizes of the task space are forwarded as TaskSpace, resizes of the whole root grid
            // further down as App, so a module can tell the two apart.
            mainGUI.panelTaskSpaceGrid.SizeChanged += (sender, e) =>
            {
                if (IsModuleCorrect) Modules.IModulesAndTasks[moduleActual.taskType].TaskSizeChange(FrameworkConstants.EnumSizeChange.TaskSpace);
            };

            if (ExtraButtons != FrameworkConstants.EnumExtraMainButtons.None)
            {
                // Extra buttons are inserted from index 4 of GlobalButtons onward, in enum order,
                // so GlobalButtons must already hold at least four children or Insert throws.
                int iX = 4;
                foreach (FrameworkConstants.EnumExtraMainButtons value in Enum.GetValues(typeof(FrameworkConstants.EnumExtraMainButtons)))
                {
                    // A member is used only when all of its bits are set in ExtraButtons; None is
                    // skipped because (x & 0) == 0 would always match.
                    if (value == FrameworkConstants.EnumExtraMainButtons.None || (ExtraButtons & value) != value) continue;
                    Button buttonTask = new Button()
                    {
                        Content = "  " + GetText("FW" + value.ToString(), "FW") + "  ",
                        Tag = value.ToString(),
                        Height=30,
                        FontSize=20,
                        Margin = new Thickness(2, 0, 2, 0),
                    };

                    // The button text comes from the "FW" texts under "FW" plus the member name,
                    // and the Tag holds the member name for panelMain.OnButtonClick.
                    mainGUI.panelMain.GlobalButtons.Children.Insert(iX++, buttonTask);

                    buttonTask.Click += mainGUI.panelMain.OnButtonClick;
                }
            }

            // A press on the task control panel held longer than one second toggles the compact
            // layout of Uspora.
            mainGUI.panelTaskControl.OnMouseDownAndUp += (time) =>
            {
                if (time > TimeSpan.FromMilliseconds(1000)) Uspora(!uspora);
            };
            
            mainGUI.GridRoot.SizeChanged += (sender, e) =>
            {
                if (IsModuleCorrect) Modules.IModulesAndTasks[moduleActual.taskType].TaskSizeChange(FrameworkConstants.EnumSizeChange.App);
            };
            #endregion 

            // Dispatches the fixed main panel buttons; values not listed do nothing.
            mainGUI.panelMain.OnButtonClickEnum += panelMainButton =>
            {
                switch (panelMainButton)
                {
                    case FrameworkConstants.MainControlButton.GBInfo:
                        ShowManual(GetFileNameWithLanguageAndExtension(ConfigMain.manualName, EnumExtensionType.PDF));
                        break;

                    case FrameworkConstants.MainControlButton.GBCfgBasic:
                        // Every user gets user code, monitor, next config and info pages; the two
                        // checks below add pages by user type.
                        FrameworkConstants.EnumConfigEnable cfgEnable = FrameworkConstants.EnumConfigEnable.UserCode | FrameworkConstants.EnumConfigEnable.Monitor | FrameworkConstants.EnumConfigEnable.NextConfig | FrameworkConstants.EnumConfigEnable.Info;
                        // The >= test relies on the order of the user type values: UserMajor and
                        // every type after it get the user info page.
                        if (InfoUserStatic.Info.UserType >= UserIdentAndPsw.EnumUserType.UserMajor) cfgEnable |= FrameworkConstants.EnumConfigEnable.UserInfo;
                        if (InfoUserStatic.Info.UserType == UserIdentAndPsw.EnumUserType.Devel) cfgEnable |= FrameworkConstants.EnumConfigEnable.DevelopCode;
                        ConfigBasicShow(cfgEnable);
                        break;

                    case FrameworkConstants.MainControlButton.GBCfgNext:
                        ConfigNextShow();
                        break;

                    case FrameworkConstants.MainControlButton.GBProfile:
                        ProfileStatic.Profiles.SelectAndAppRestart(WinMain);
                        break;

                    case FrameworkConstants.MainControlButton.GBMsg:
                        ConfigBasicShow(FrameworkConstants.EnumConfigEnable.Message);
                        break;

                    case FrameworkConstants.MainControlButton.GBFullScr:
                        FullScreen();
                        break;
                }
            };

            mainGUI.panelMain.OnButtonExtraClick += extraButton =>
            {
            };

            // Files dropped on the task space are passed to the running module as FileInfo
            // objects; a drop that carries no file list makes the cast or the length read throw,
            // and the empty catch drops it silently.
            mainGUI.panelTaskSpaceGrid.Drop += (sender, e) =>
            {
                if (IsModuleCorrect)
                {
                    FileInfo[] fileInfos = null;
                    try
                    {
                        string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, true);
                        fileInfos = new FileInfo[files.Length];
                        for (int ii = 0; ii < files.Length; ii++) fileInfos[ii] = new FileInfo(files[ii]);
                        Modules.IModulesAndTasks[moduleActual.taskType].TaskDropFile(fileInfos);
                    }
                    catch { }
                }
            };

            // Adding the panel to the tree raises its Loaded event, which applies the theme and
            // calls AppUserStatusCheck.
            mainControl.Children.Add(mainGUI.panelTotal);
        }

        protected void InitGUI()
        {
        }
        #endregion

        #region WorkMethodes
        /// <summary>
        /// Runs when the root panel loads and again after the basic configuration dialog is
        /// accepted with the user code page enabled; it ends by restarting the app flow through
        /// AppStart.
        /// </summary>
        private async void AppUserStatusCheck()
        {
            // The activation check keeps its files in the same directory as the application setup.
            AppActivationUtils.SetupDirectory = FrameworkStatic.SetupApp.InPath;

            if (!string.IsNullOrWhiteSpace(InfoUserStatic.Info.Ident)) InfoUserStatic.Info.Ident = "0000000011";
            AppActivationUtils.OnActivatonEvent += (value) => OnActivationEvent(value);

            // The check runs before AppStart, so the user state it produces is in place when the
            // group screen is built.
            AppActivationUtils.Check();

            AppStart(true);
        }

        private void OnActivationEvent(AppActivationUtils.EnumActivationEvent action)
        {
        }
        #region Action
        /// <summary>
        /// Sets up the universal storage, initialises the modules, and shows the group screen; it
        /// is reached from AppUserStatusCheck.
        /// </summary>
        private void AppStart(bool fromAppStart = false)
        {
            Application.Current.MainWindow.Title = InfoAppStatic.Info.Desc.Full;
            // The storage setup follows the active profile's extra directory; its default data
            // path is "USData" one level above the program directory.
            UniStoreSimple.PathSetup = ProfileStatic.Profiles.ProfileActualExtDir;
            UniStoreSimple.PathDataDefault = SpecialDirs.GetDirectoryFullPath(SpecialDirs.EnumLocationType.ProgCurrentDirectory, "..", "USData");
            UniStoreSimple.Init();
            UniStoreSimple.Storage.Owner = WinMain;

            #region InitModules
            // Clearing the last group makes the group screen fall back to the first group of the
            // first section.
            frmGroupLast = null;
            // Modules are initialised with this object as their host before any task button
            // exists.
            if (Modules != null) Modules.Init(this);
            #endregion

            PanelMainGroupSelection();
        }

        /// <summary>
        /// True when the ServerCommunEnable bit is set in the configured server settings.
        /// </summary>
        public bool ServerCommunEnabled => (ConfigMain.settingsServer & FrameworkConstants.EnumCommunWithServer.ServerCommunEnable) != 0;

        /// <summary>
        /// Always false as written.
        /// </summary>
        public bool UserDataSend => false;

        public SupVisionInfo SupVisionInfo => FrameworkStatic.SetupInfo.Items;

        /// <summary>
        /// Looks up the text keyed "FWUserType" plus the name of the current user type, e.g.
        /// "FWUserTypeDevel".
        /// </summary>
        public string UserTypeStr => GetText("FWUserType" + InfoUserStatic.Info.UserType.ToString(), "FW");

        public DateTime DateTimeActual { get { return dateTimeActual; } }

        public bool InputEnable { get; set; }

        /// <summary>
        /// Lets a module ask the host to act. UpDateTaskControlButtons rebuilds the control buttons
        /// of the running task and sets row 1 to the returned height; it needs a running task,
        /// because TaskControlButtons reads the module of moduleActual.
        /// </summary>
        public void AskAction(EnumFrameworkAskAction askAction)
        {
            switch (askAction)
            {
                case EnumFrameworkAskAction.UpDateTaskControlButtons:
                    int iHeight = TaskControlButtons(moduleActual);
                    mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(iHeight);
                    break;
            }
        }

        /// <summary>
        /// None means no page to show, so nothing opens. Otherwise the dialog is modal; only the
        /// setups of the enabled pages are saved, and only when it closes with OK.
        /// </summary>
        private void ConfigBasicShow(FrameworkConstants.EnumConfigEnable configEnable)
        {
            if (configEnable == FrameworkConstants.EnumConfigEnable.None) return;
            FrameworkClasses.GUI.DlgFrameworkConfig dlg = new DlgFrameworkConfig();
            // Attached before ShowDialog so that it is in place when the modal dialog closes.
            dlg.Closed += (sender, e) =>
            {
                if (dlg.DialogResult == true)
                {
                    if ((configEnable & FrameworkConstants.EnumConfigEnable.UserInfo) == FrameworkConstants.EnumConfigEnable.UserInfo) FrameworkStatic.SetupInfo.Save();
                    if ((configEnable & FrameworkConstants.EnumConfigEnable.Monitor)  == FrameworkConstants.EnumConfigEnable.Monitor) FrameworkStatic.SetupMonitor.Save();
                    
                    if ((configEnable & FrameworkConstants.EnumConfigEnable.UserCode) == FrameworkConstants.EnumConfigEnable.UserCode)
                    {
                        // Queued on the dispatcher so that the user check runs after the dialog
                        // has fully closed; it re-runs the activation check and AppStart, which
                        // rebuilds the group screen.
                        mainControl.Dispatcher.BeginInvoke(new Action(() => { AppUserStatusCheck(); }));                        
                    }
                }
            };

            dlg.Framework = this;
            dlg.ConfigEnable = configEnable;
            dlg.Owner = WinMain;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            dlg.ShowDialog();
        }

        /// <summary>
        /// Raised when the secondary configuration dialog closes, whatever its result.
        /// </summary>
        public DelegatesUniversal.DelegateUniversalVoidToVoid OnConfigNextChanged;

        /// <summary>
        /// Raised from the window Closing handler after the window position and setup are saved.
        /// </summary>
        public DelegatesUniversal.DelegateUniversalVoidToVoid OnAppClose;

        DlgSimpleTabsUtils configNextDlg = null;

        /// <summary>
        /// Opens the secondary configuration tabs without blocking (Show, not ShowDialog) when any
        /// are registered; otherwise it shows the "FWNoConfig" text.
        /// </summary>
        protected void ConfigNextShow()
        {
            if (!ConfigNextTabs.IsTabs)
            {
                MessageBox.Show(GetText("FWNoConfig"), "Konfigurace aplikace", MessageBoxButton.OK);
            }
            else
            {
                // The dialog is 600 by 600, centred on the main window, with a header of short
                // name, version and " - Konfigurace".
                configNextDlg = new DlgSimpleTabsUtils()
                {
                    WidthDlg = 600,
                    HeightDlg = 600,
                    Owner = WinMain,
                    StartupLocation = WindowStartupLocation.CenterOwner,
                    Header = InfoAppStatic.Info.Base.AppNameShort + " " + InfoAppStatic.Info.Base.ProgVer + " - Konfigurace",
                };
                configNextDlg.OnDlgClosed += value =>
                {
                    if (OnConfigNextChanged != null) OnConfigNextChanged();
                };
                configNextDlg.Show(ConfigNextTabs.Tabs);
            }
        }

        /// <summary>
        /// Builds one line per author item of a task, looked up as the item name plus the author
        /// type, e.g. "AuthorNameTask" for autorType Task, with taskIdent as text ident. GetText
        /// returns a bracketed key instead of null, so every one of the five items adds a line,
        /// even when no text is found.
        /// </summary>
        public string GetAuthorItems(string taskIdent, FrameworkConstants.EnumAutorType autorType)
        {
            string[] items = new string[] { "AuthorName", "AuthorDate", "AuthorVers", "AuthorCont", "AuthorDesc" };
            string authTasksInfo = string.Empty;
            foreach (string item in items)
            {
                string authorText = GetText(item + autorType.ToString(), taskIdent);
                if (authorText != null) authTasksInfo += authorText + "\n";
            }
            return authTasksInfo;
        }
        #endregion
        #endregion
        #region Screens and tasks
        /// <summary>
        /// True while the compact task control layout is shown.
        /// </summary>
        bool uspora = false;
        /// <summary>
        /// Switches the task control panel between the compact and the normal layout, then forces
        /// layout and tells a running module that the task space changed size.
        /// </summary>
        public void Uspora(bool usporaYes = false)
        {
            // Calling with the current state does nothing, so repeated calls cause no extra layout
            // passes.
            if (usporaYes == uspora) return;
            uspora = usporaYes;

            // The compact layout shrinks row 1 to 20 pixels and the info label to size 15 at 20
            // pixels high.
            if (uspora)
            {
                mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(20);
                mainGUI.panelTaskControl.InfoLabel.FontSize = 15;
                mainGUI.panelTaskControl.InfoLabel.Height = 20;
            }
            else
            {
                // The normal heights match TaskControlButtons: 45 + 35 = 80 with one button row,
                // and 45 + 35 + 35 = 115 when the second row holds buttons.
                if (mainGUI.panelTaskControl.StackPanelButtons2.Children.Count == 0)
                {
                    mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(80);
                }
                else
                {
                    mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(115);
                }
                mainGUI.panelTaskControl.InfoLabel.FontSize = 26;
                mainGUI.panelTaskControl.InfoLabel.Height = double.NaN;
            }

            // Forces a layout pass now so that the module reads the new sizes when it handles
            // TaskSizeChange.
            mainGUI.GridRoot.InvalidateArrange();
            mainGUI.GridRoot.UpdateLayout();

            if (IsModuleCorrect) Modules.IModulesAndTasks[moduleActual.taskType].TaskSizeChange(FrameworkConstants.EnumSizeChange.TaskSpace);
        }

        /// <summary>
        /// Walks sections, groups and blocks, and for each FrmTaskConfig reads the class's
        /// TaskInternalName field through FrameworkUtils.InvokeDynamic. It pairs that name with the
        /// configured text file, e.g. ("Paint", "ProgText:Paint"). It returns null instead of an
        /// empty list when nothing was found.
        /// </summary>
        private List<KeyAndValue<string, string>> TextFileForTasks(string ident, FrmModuleTasksConfig frmModuleTasksConfig, Assembly assembly = null, Assembly assemblyFrm = null)
        {
            List<KeyAndValue<string, string>> keyValuePairsList = new List<KeyAndValue<string, string>>();
            foreach (FrmSection frmSection in TasksInModule.sections)
            {
                foreach (FrmGroup frmGroup in frmSection.groups)
                {
                    foreach (FrmBlock frmBlock in frmGroup.blocks)
                    {
                        if (frmBlock.tasks != null)
                        {
                            foreach (FrmItemBase frmitem in frmBlock.tasks)
                            {
                                if (frmitem is FrmTaskConfig)
                                {
                                    FrmTaskConfig frmTaskConfig = (FrmTaskConfig)frmitem;
                                    // Class names that start with "FrameworkClasses" are looked up
                                    // in the framework assembly, and all others in the application
                                    // assembly.
                                    var value = FrameworkUtils.InvokeDynamic(frmTaskConfig.Class.StartsWith("FrameworkClasses") ? assemblyFrm : assembly, frmTaskConfig.Class, "TaskInternalName", BindingFlags.GetField);
                                    if (value != null)
                                    {
                                        keyValuePairsList.Add(new KeyAndValue<string, string>() { Key = (string)value, Value = frmTaskConfig.Texts });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return (keyValuePairsList != null && keyValuePairsList.Count > 0) ? keyValuePairsList : null;
        }

        /// <summary>
        /// Root GUI parts found in InitNext; every screen change works on these references.
        /// </summary>
        protected MainGUI mainGUI;

        /// <summary>
        /// The group last clicked; Back and a failed task start return to it.
        /// </summary>
        protected FrmGroup frmGroupLast = null;
        // Counts the builds of the task panel; a build that a later one replaced stops.
        private int taskSelectionBuild = 0;
        /// <summary>
        /// Rebuilds the group screen: groups on the left, grouped by section, and the tasks of the
        /// selected group on the right. frmGroupIn, when given, becomes the selected group.
        /// </summary>
        protected void PanelMainGroupSelection(FrmGroup frmGroupIn = null)
        {
            // The main info row is 95 pixels high on this screen, and the task control row is
            // hidden.
            mainGUI.GridRoot.RowDefinitions[0].Height = new GridLength(95);
            mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(0);
            // Shows the next configuration button only when tabs exist, and the profile button
            // only when profiles are enabled in the setup.
            mainGUI.panelMain.GBCfgNext.Visibility = ConfigNextTabs.IsTabs ? Visibility.Visible : Visibility.Collapsed;
            mainGUI.panelMain.GBProfile.Visibility = FrameworkStatic.SetupApp.Items.ProfileEnable ? Visibility.Visible : Visibility.Collapsed;
            // The short application description is used, or the modules' dialog text when it is
            // blank, followed by the construction date, e.g. "Desc (05.03.2024)".
            mainGUI.panelMain.InfoLabel.Text = ((!string.IsNullOrWhiteSpace(InfoAppStatic.Info.Desc.Short)) ? InfoAppStatic.Info.Desc.Short : Modules.DialogText) + " (" + dateTimeActual.ToString("dd'.'MM'.'yyyy") + ")";

            // Removes whatever a task or the last group screen left in the task space before the
            // two columns are laid out again.
            mainGUI.panelTaskSpaceGrid.Children.Clear();
            mainGUI.panelTaskSpaceGrid.ColumnDefinitions.Clear();
            mainGUI.panelTaskSpaceGrid.RowDefinitions.Clear();

            // The left column has a fixed width of 220 pixels for the group buttons; the right
            // column takes the rest.
            mainGUI.panelTaskSpaceGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(220) });
            mainGUI.panelTaskSpaceGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Star) });
            mainGUI.panelTaskSpaceGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(10, GridUnitType.Star) });
            mainGUI.panelTaskSpaceGrid.UpdateLayout();
            mainGUI.panelTaskSpaceGrid.Background = Brushes.GetSolidColorBrush(Colors.White);

            // Each column gets its own vertical scroll viewer, so long group or task lists scroll
            // independently.
            ScrollViewer scrollViewerButtons = new ScrollViewer() { MinHeight = 100, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Margin = new Thickness(0, 0, 3, 0) };
            mainGUI.panelTaskSpaceGrid.Children.Add(scrollViewerButtons);
            Grid.SetRow(scrollViewerButtons, 0);
            Grid.SetColumn(scrollViewerButtons, 0);
            StackPanel stackPanelButtons = new StackPanel() { Orientation = Orientation.Vertical, FlowDirection = FlowDirection.LeftToRight };
            scrollViewerButtons.Content = stackPanelButtons;
            scrollViewerButtons.Background = graphicsTheme.GetBrush("BrushGroups");

            ScrollViewer scrollViewerTasks = new ScrollViewer() { MinHeight = 100, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            mainGUI.panelTaskSpaceGrid.Children.Add(scrollViewerTasks);
            Grid.SetRow(scrollViewerTasks, 0);
            Grid.SetColumn(scrollViewerTasks, 1);
            StackPanel stackPanelTasks = new StackPanel() { Orientation = Orientation.Vertical, FlowDirection = FlowDirection.LeftToRight, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
            scrollViewerTasks.Content = stackPanelTasks;
            scrollViewerTasks.Background = graphicsTheme.GetBrush("BrushTasks");

            bool groupYes = false;
            // Needs a "ButStlGroups" style in panelMain's resources; the cast throws if the key
            // holds anything but a Style.
            Style buttonGroupStyle = (Style)mainGUI.panelMain.Resources["ButStlGroups"];
            foreach (FrmSection frmSection in TasksInModule.sections)
            {
                StackPanel stackPanelSection = new StackPanel() { Orientation = Orientation.Vertical, FlowDirection = FlowDirection.LeftToRight, VerticalAlignment = VerticalAlignment.Stretch, HorizontalAlignment = HorizontalAlignment.Stretch };
                string headerText = GetText(frmSection.Name, "AP");
                stackPanelButtons.Children.Add(new GroupBox() { Content = stackPanelSection, Header = headerText, Margin = new Thickness(2), FontSize = 22, FontWeight = FontWeights.Bold, BorderBrush = Brushes.GetSolidColorBrush(Colors.Black) });

                foreach (FrmGroup frmGroup in frmSection.groups)
                {
                    // A group that is both disabled and hidden is left out. A disabled group that
                    // is not hidden is shown greyed (see below), and an enabled group is shown
                    // whatever its Hide flag says.
                    if (!frmGroup.Enable && frmGroup.Hide) continue;
                    Button buttonGroupMain = new Button()
                    {
                        Content = GetText(frmGroup.Name, "AP"),
                        Height = 40,
                        MinWidth = 100,
                        Margin = new Thickness(3, 2, 3, 2),
                        Tag = frmGroup,
                        Style = buttonGroupStyle,
                    };

                    stackPanelSection.Children.Add(buttonGroupMain);

                    // The handler reads the group from the button's Tag, so the closure does not
                    // depend on the loop variable.
                    buttonGroupMain.Click += (sender, e) =>
                    {
                        frmGroupLast = (FrmGroup)((Button)sender).Tag;
                        PanelMainTaskSelection(stackPanelButtons, stackPanelTasks, frmGroupLast);
                    };

                    // Records that at least one group button exists; without one, the selection
                    // below falls back to the first group.
                    groupYes = true;
                    if (!frmGroup.Enable && !frmGroup.Hide) buttonGroupMain.IsEnabled = false;
                }
            }
            // The chosen group wins over the one remembered. With neither, or with no group button
            // shown, the first group of the first section is used, which throws when the
            // configuration has no section or group.
            if (frmGroupIn != null) frmGroupLast = frmGroupIn;
            if (frmGroupLast == null || !groupYes) frmGroupLast = TasksInModule.sections[0].groups[0];
            PanelMainTaskSelection(stackPanelButtons, stackPanelTasks, frmGroupLast);
        }

        /// <summary>
        /// Fills the task panel for one group, block by block. A block may hold text items loaded
        /// from files, task buttons, and reference buttons that open manuals. When no item is
        /// added, a "no module" message is shown instead.
        /// </summary>
        protected async void PanelMainTaskSelection(StackPanel stackPanelButtons, StackPanel stackPanel, FrmGroup frmGroupIn)
        {
            Assembly assemblyFramework = Assembly.GetExecutingAssembly();
            // Each call takes a new build number; the check after the file load compares against
            // it.
            int build = ++taskSelectionBuild;

            Style buttonTaskStyle = (Style)mainGUI.panelMain.Resources["ButStlTask"];

            // The selected group is marked red: the group buttons sit in the GroupBox of their
            // section, each with its FrmGroup as Tag.
            foreach (Button button in stackPanelButtons.Children.OfType<GroupBox>().SelectMany(groupBox => ((StackPanel)groupBox.Content).Children.OfType<Button>()))
            {
                button.Foreground = Brushes.GetSolidColorBrush(button.Tag == frmGroupIn ? Colors.Red : Colors.Black);
            }

            // Becomes true when any item is shown; a text item counts only when its content
            // loaded.
            bool taskYes = false;

            stackPanel.Children.Clear();
            stackPanel.Background = new SolidColorBrush(Colors.Transparent);

            // A null group falls back to the first group of the first section.
            FrmGroup frmGroupActual = frmGroupIn;
            if (frmGroupActual == null) frmGroupActual = TasksInModule.sections[0].groups[0];

            StackPanel stackPanelBlock = stackPanel;

            bool blockYes = false;
            foreach (FrmBlock frmBlock in frmGroupActual.blocks)
            {
                // Unlike groups, a block is skipped when it is disabled or hidden; either flag
                // alone is enough.
                if (!frmBlock.Enable || frmBlock.Hide) continue;

                // The block name, looked up in the "AP" texts, is shown as a centred bold header
                // in the block's own colour and font size.
                if (!string.IsNullOrWhiteSpace(frmBlock.Name))
                {
                    TextBlock textBlock = new TextBlock()
                    {
                        Text = GetText(frmBlock.Name, "AP"),
                        FontSize = frmBlock.FontSize,
                        Margin = polozkyMargin,
                        Foreground = new SolidColorBrush(frmBlock.color),
                        FontWeight = FontWeights.Bold,
                        TextWrapping = TextWrapping.Wrap,
                        TextAlignment = TextAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        Padding = new Thickness(5)
                    };
                    stackPanel.Children.Add(textBlock);
                }

                // Each block gets its own horizontal row, which the task and reference buttons of
                // that block go into; text items go into the outer list.
                stackPanelBlock = new StackPanel() { Orientation = Orientation.Horizontal, FlowDirection = FlowDirection.LeftToRight, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };
                stackPanel.Children.Add(stackPanelBlock);

                if (frmBlock.tasks != null && frmBlock.tasks.Count != 0)
                {
                    // A 10-pixel spacer goes between the header row and the items of a non-empty
                    // block.
                    stackPanel.Children.Add(new TextBlock() { Height = 10 });
                    blockYes = true;
                    foreach (FrmItemBase frmitem in frmBlock.tasks)
                    {
                        if (frmitem is FrmTextConfig)
                        {
                            FrmTextConfig frmTextConfig = (FrmTextConfig)frmitem;

                            // The box is added before the await, so its place in the list stays
                            // right even though its content arrives later.
                            RichTextBox richTextBox = new RichTextBox() { IsReadOnly = true, Background = new SolidColorBrush(Colors.Transparent), BorderBrush = null };
                            stackPanel.Children.Add(richTextBox);

                            string fileName = GetDataPathFileSymb(frmTextConfig.File);
                            // Awaiting here returns control to the dispatcher, so later items are
                            // added after this await completes; a build that a later group click
                            // has replaced in between stops here.
                            string content = await ServerAppDataFiles.LoadFileAsText("", fileName);
                            if (build != taskSelectionBuild) return;

                            #region Content convert
                            // The content is rewritten only when it contains a placeholder;
                            // otherwise it is loaded as it came.
                            bool ph1 = content.Contains("###AppTextFull###");
                            bool ph2 = content.Contains("###AppAutors###");
                            StringBuilder stringBuilder = null;

                            if (ph1 || ph2)
                            {
                                stringBuilder = new StringBuilder(content);
                                #region Text poznamky k profilu
                                // All application placeholders are replaced only when
                                // ###AppTextFull### is present, so a file that holds, say, only
                                // ###AppTextShort### keeps that marker as text.
                                if (ph1)
                                {
                                    stringBuilder.Replace("###AppTextFull###", InfoAppStatic.Info.Desc.Full);
                                    stringBuilder.Replace("###AppTextShort###", InfoAppStatic.Info.Desc.Short);
                                    stringBuilder.Replace("###AppNameVer###", InfoAppStatic.Info.Base.AppNameShort + " " + InfoAppStatic.Info.Base.AppIdent + " / " + InfoAppStatic.Info.Base.ProgVer + " / " + InfoAppStatic.Info.Base.System + " / " + InfoAppStatic.Info.Base.Language);
                                    // The inserted "<LineBreak />" pieces are XAML elements,
                                    // because the content is loaded as XAML below; empty values
                                    // remove the line entirely.
                                    stringBuilder.Replace("###ProfileName###", FrameworkStatic.SetupApp.Items.ProfileEnable ? "Profil: " + ProfileStatic.Profiles.ProfileActual.ToString() + "<LineBreak />" : string.Empty);
                                    stringBuilder.Replace("###TargetArea###", !string.IsNullOrWhiteSpace(InfoUserStatic.Info.TargetArea) ? "Oblast: " + InfoUserStatic.Info.TargetArea + "<LineBreak />" : string.Empty);
                                    stringBuilder.Replace("###TargetLoc###", !string.IsNullOrWhiteSpace(InfoUserStatic.Info.TargetLocation) ? "Zaměření: " + InfoUserStatic.Info.TargetLocation + "<LineBreak />" : string.Empty);
                                    // When any code-and-password setting is configured, the user
                                    // placeholders are removed; otherwise they show the user type,
                                    // the ident or an activation hint, and the validity date.
                                    if (ConfigMain.settingsCodeAndPsw != 0)
                                    {
                                        stringBuilder.Replace("###UserType###", string.Empty);
                                        stringBuilder.Replace("###UserIdent###", string.Empty);
                                        stringBuilder.Replace("###UserValidTo###", string.Empty);
                                    }
                                    else
                                    {
                                        stringBuilder.Replace("###UserType###", "Typ uživatele: " + UserTypeStr);
                                        stringBuilder.Replace("###UserIdent###", InfoUserStatic.Info.UserType == UserIdentAndPsw.EnumUserType.None ? "<LineBreak/>(Aktivujte aplikace v 'Základní nastavení')" : "<LineBreak/>Kód uživatele: " + InfoUserStatic.Info.Ident);
                                        stringBuilder.Replace("###UserValidTo###", InfoUserStatic.Info.UserType == UserIdentAndPsw.EnumUserType.None ? string.Empty : "<LineBreak/>Platnost do: " + UserIdentAndPsw.ValidTimeTo(UserIdentAndPsw.GetOnlyValidItems(InfoUserStatic.Info.Psw, false, true)).Value.ToString("dd'.'MM'.'yyyy"));
                                    }
                                    stringBuilder.Replace("###AppTextDesc###", InfoAppStatic.Info.Desc.Info);

                                    string tasksInfo = string.Empty;
                                    // Joins the configured task lines with line breaks, but with
                                    // none after the last, e.g. ["A", "B"] becomes "A<LineBreak
                                    // />B".
                                    for (int ii = 0; ii < ConfigMain.appTextTasks.Count; ii++)
                                    {
                                        tasksInfo += ConfigMain.appTextTasks[ii];
                                        if (ii < ConfigMain.appTextTasks.Count - 1) tasksInfo += "<LineBreak />";
                                    }
                                    stringBuilder.Replace("###AppTextTasks###", tasksInfo);
                                }
                                #endregion
                                #region Text autoru
                                // Builds one centred paragraph from every author entry: an
                                // optional green header, info, name and contact on one line, then
                                // address and note, each followed by a line break.
                                if (ph2)
                                {
                                    StringBuilder allAutors = new StringBuilder();
                                    allAutors.Append("<Paragraph FontSize=\"20\" TextAlignment=\"Center\" FontWeight=\"Bold\" Margin=\"0\">");
                                    foreach (InfoAuthor autor in InfoAuthorsStatic.Infos)
                                    {
                                        if (!string.IsNullOrWhiteSpace(autor.Header))
                                        {
                                            allAutors.Append("<LineBreak />");
                                            allAutors.Append("<Span FontSize=\"25\" Foreground=\"Green\" FontWeight=\"ExtraBold\">");
                                            allAutors.Append("--- ").Append(autor.Header).Append(" ---");
                                            allAutors.Append("</Span>");
                                            allAutors.Append("<LineBreak />");
                                        }
                                        if (!string.IsNullOrWhiteSpace(autor.Info))
                                        {
                                            allAutors.Append(autor.Info).Append("<LineBreak />");
                                        }
                                        if (!string.IsNullOrWhiteSpace(autor.Name) || !string.IsNullOrWhiteSpace(autor.Contact))
                                        {
                                            if (!string.IsNullOrWhiteSpace(autor.Name))
                                            {
                                                allAutors.Append("<Span FontSize=\"23\" FontWeight=\"ExtraBold\">");
                                                allAutors.Append(autor.Name);
                                                allAutors.Append("</Span> ");
                                            }
                                            if (!string.IsNullOrWhiteSpace(autor.Contact))
                                            {
                                                allAutors.Append(autor.Contact);
                                            }
                                            allAutors.Append("<LineBreak />");
                                        }
                                        if (!string.IsNullOrWhiteSpace(autor.Address))
                                        {
                                            allAutors.Append(autor.Address).Append("<LineBreak />");
                                        }
                                        if (!string.IsNullOrWhiteSpace(autor.Note))
                                        {
                                            allAutors.Append(autor.Note).Append("<LineBreak />");
                                        }
                                    }
                                    allAutors.Append("</Paragraph>");
                                    stringBuilder.Replace("###AppAutors###", allAutors.ToString());
                                }
                                #endregion
                            }
                            #endregion

                            try
                            {
                                TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);

                                // The text is encoded as UTF-8 and loaded as XAML, so the file
                                // must hold valid flow document content; parsing errors land in
                                // the catch and are shown in a message box.
                                MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes((ph1 || ph2) ? stringBuilder.ToString() : content));
                                textRange.Load(ms, DataFormats.Xaml);
                                taskYes = true;
                            }
                            catch (Exception exc)
                            {
                                System.Windows.MessageBox.Show(exc.ToString());
                            }
                        }

                        // A task item counts as shown even when it is hidden, because taskYes is
                        // set before the hide check.
                        if (frmitem is FrmTaskConfig)
                        {
                            taskYes = true;
                            FrmTaskConfig frmTaskConfig = (FrmTaskConfig)frmitem;
                            // Disabled and hidden tasks are skipped; disabled tasks that are not
                            // hidden are shown greyed further down.
                            if (!frmTaskConfig.Enable && frmTaskConfig.Hide) continue;

                            // The task entry is the first one whose subTask equals the configured
                            // SubTask; First throws when there is none.
                            TaskEntry moduleItem = frmTaskConfig.moduleItems.OfType<TaskEntry>().First(item => item.subTask == frmTaskConfig.SubTask);

                            Button buttonTask = new Button()
                            {
                                VerticalAlignment = VerticalAlignment.Center,
                                Width = MainPanelButtonWidth,
                                Height = MainPanelButtonHeight,
                                FontSize = 50,
                                FontWeight = FontWeights.Bold,
                                Tag = moduleItem,
                                Padding = new Thickness(2, 2, 5, 5),
                                Style = buttonTaskStyle,
                            };


                            // Images are embedded PNG resources; without a picture name the
                            // "0Images/None" image is used, taken from the application assembly
                            // for non-framework tasks and from the framework assembly otherwise.
                            string imageSource = "0Images/None";
                            if (!string.IsNullOrEmpty(moduleItem.pictureName)) imageSource = moduleItem.pictureName;

                            System.Reflection.Assembly assembly = moduleItem.notFramework ? ProgAppAssembly : assemblyFramework;
                            StackPanel stackPanelTaskContent = new StackPanel() { Orientation = Orientation.Vertical, FlowDirection = FlowDirection.LeftToRight, VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left};
                            // The content panel is 7 pixels smaller than the 200 by 100 button,
                            // i.e. 193 by 93, so it fits inside the button padding.
                            stackPanelTaskContent.Width = buttonTask.Width - 7;
                            stackPanelTaskContent.Height = buttonTask.Height - 7;

                            stackPanelTaskContent.Children.Add(new Image() { Source = ResourceHelper.GetBitmapImage(imageSource + ".png", assembly: assembly), Stretch = Stretch.Uniform, Height = 63, VerticalAlignment = VerticalAlignment.Stretch });
                            stackPanelTaskContent.Children.Add(new TextBlock() { Text = GetText("TitleShort", moduleItem.taskName, moduleItem.subTask), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Bottom, FontSize = 20 });
                            
                            buttonTask.Content = stackPanelTaskContent;

                            if (!string.IsNullOrWhiteSpace(moduleItem.taskName)) ToolTipService.SetToolTip(buttonTask, GetText("Title", moduleItem.taskName, moduleItem.subTask));

                            stackPanelBlock.Children.Add(buttonTask);

                            // The task starts on every click; when server communication is enabled
                            // and the code-and-password requirement is not set, a message box is
                            // shown first.
                            buttonTask.Click += (sender, e) =>
                            {
                                if (((ConfigMain.settingsServer & FrameworkConstants.EnumCommunWithServer.ServerCommunEnable) != 0) && !ConfigMain.settingsCodeAndPsw.HasFlag(FrameworkConstants.EnumSettingCodeAndPsw.CodeAndPswRequire))
                                {
                                    MessageBox.Show(GetText("FWCodeErrTxt"), GetText("FWCodeErrHdr"), MessageBoxButton.OK);
                                }
                                StartTaskWithParams((TaskEntry)((Button)sender).Tag);
                            };

                            // blockYes is already true for every item of a non-empty block, so
                            // each task button is followed by a 10-pixel Line spacer.
                            if (blockYes) stackPanelBlock.Children.Add(
                                  new Line()
                                  {
                                      Stroke = Brushes.GetSolidColorBrush(Colors.Black),
                                      StrokeThickness = 10,
                                      Width = 10,
                                  });
                            if (!frmTaskConfig.Enable && !frmTaskConfig.Hide) buttonTask.IsEnabled = false;
                        }

                        // Reference items are 500 by 50 buttons whose text is scaled by a Viewbox;
                        // a click opens the item's file as a PDF manual with the language suffix.
                        if (frmitem is FrmRefConfig)
                        {
                            FrmRefConfig frmrefConfig = (FrmRefConfig)frmitem;

                            Button buttonRefItem = new Button()
                            {
                                VerticalAlignment = VerticalAlignment.Center,
                                Width = MainPanelRefButtonWidth,
                                Height = MainPanelRefButtonHeight,
                                Padding = new Thickness(2, 0, 2, 0),
                                Margin = new Thickness(1),
                                Tag = frmrefConfig
                            };

                            buttonRefItem.Content = new Viewbox() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Child = new TextBlock() { Text = GetText(frmrefConfig.Text, "AP"), FontWeight = FontWeights.Bold } };
                            
                            stackPanelBlock.Children.Add(buttonRefItem);

                            buttonRefItem.Click += (sender, e) =>
                            {
                                FrmRefConfig frmRefConfig = (FrmRefConfig)((Button)sender).Tag;
                                ShowManual(GetFileNameWithLanguageAndExtension(frmRefConfig.File, EnumExtensionType.PDF));
                            };

                            taskYes = true;
                        }
                    }
                }
            }
            // Shows the "FWNoModuleInGroup" text when the group added no item, such as when it has
            // no enabled block.
            if (!taskYes)
            {
                TextBlock textBlock = new TextBlock() { Text = GetText("FWNoModuleInGroup"), TextWrapping = TextWrapping.Wrap, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, FontSize = 40, FontWeight = FontWeights.Bold, TextAlignment = TextAlignment.Center };
                stackPanel.Children.Add(textBlock);
            }
        }

        /// <summary>
        /// Starts a task: it clears the task space, creates the module instance on first use,
        /// builds the control buttons and one row per TaskGUIItem, then hands the label and grid to
        /// the module and sends it Init. It returns true when the task is on screen.
        /// </summary>
        protected bool StartTaskWithParams(TaskEntry oneItem)
        {
            // BeginInit and EndInit wrap the rebuild. When the module cannot be created, the
            // start ends with false after EndInit, back on the group selection.
            mainGUI.GridRoot.BeginInit();
            // Tasks flagged defaultBackground get the theme's task brush; others get plain white.
            mainGUI.panelTaskSpaceGrid.Background = oneItem.defaultBackground ? graphicsTheme.GetBrush("BrushTasks") : Brushes.GetSolidColorBrush(Colors.White);

            moduleActual = oneItem;

            // The main info row is hidden and the control row gets a provisional 135 pixels, which
            // is replaced by the height TaskControlButtons returns.
            mainGUI.GridRoot.RowDefinitions[0].Height = new GridLength(0);
            mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(135);

            try
            {
                // Clears the task space of the group screen or the last task; any exception is
                // swallowed, and the single star column is added afterwards in every case.
                if (mainGUI != null && mainGUI.panelTaskSpaceGrid != null && mainGUI.panelTaskSpaceGrid.Children.Count > 0)
                {
                    while (mainGUI.panelTaskSpaceGrid.Children.Count > 0) mainGUI.panelTaskSpaceGrid.Children.RemoveAt(0);
                }
                mainGUI.panelTaskSpaceGrid.ColumnDefinitions.Clear();
                mainGUI.panelTaskSpaceGrid.RowDefinitions.Clear();
            }
            catch { }

            mainGUI.panelTaskSpaceGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Star) });

            // A null placeholder is added first, so that the indexer below finds the key on a
            // first start.
            if (!Modules.IModulesAndTasks.ContainsKey(moduleActual.taskType)) Modules.IModulesAndTasks.Add(moduleActual.taskType, null);
            if (Modules.IModulesAndTasks[moduleActual.taskType] == null)
            {
                if (oneItem.notFramework)
                {
                    try
                    {
                        // CreateInstance needs a public parameterless constructor. It gives null
                        // when the type is not in the assembly, and any exception it throws is
                        // shown; both cases are caught by the null check below.
                        Modules.IModulesAndTasks[moduleActual.taskType] = (IModuleTask)ProgAppAssembly.CreateInstance(moduleActual.taskType.FullName);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ToString());
                    }
                }
                else
                {
                    try
                    {
                        Modules.IModulesAndTasks[moduleActual.taskType] = (IModuleTask)Assembly.GetExecutingAssembly().CreateInstance(moduleActual.taskType.FullName);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ToString());
                    }
                }
                // On failure the row heights set above stay changed until PanelMainGroupSelection
                // sets them back on the last group.
                if (Modules.IModulesAndTasks[moduleActual.taskType] == null)
                {
                    moduleActual = null;
                    mainGUI.GridRoot.EndInit();
                    PanelMainGroupSelection(frmGroupLast);
                    return false;
                }
                // Only a newly created module gets the host reference, its parameters and the
                // Created action; a cached instance skips this block and keeps its state from the
                // previous start.
                Modules.IModulesAndTasks[moduleActual.taskType].Framework = this;
                Modules.IModulesAndTasks[moduleActual.taskType].StartUpParams(oneItem);
                Modules.IModulesAndTasks[moduleActual.taskType].TaskMainAction(FrameworkConstants.EnumAppAction.Created);
            }
            // StartUpParams is sent on every start, so a new instance receives it twice: once
            // before Created and once here.
            Modules.IModulesAndTasks[moduleActual.taskType].StartUpParams(oneItem);
            // Row 1 takes the height of the control buttons: 45 with no button row, 80 with one,
            // 115 with two.
            int iHeight = TaskControlButtons(oneItem);
            mainGUI.GridRoot.RowDefinitions[1].Height = new GridLength(iHeight);
            #region Module task GUI
            // i counts grid rows, not items: each item after the first takes one more row for a
            // 10-pixel separator. Item heights of 100, int.MaxValue and 50 give rows of 100 px,
            // 10, star, 10 and 50 px at indexes 0 to 4.
            int i = 0;
            foreach (TaskGUIItem taskGUIItem in Modules.IModulesAndTasks[moduleActual.taskType].TaskGUIItems.Values)
            {
                if (i > 0)
                {
                    mainGUI.panelTaskSpaceGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(10, GridUnitType.Pixel) });
                    GridSplitter splGridCan = new GridSplitter() { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Center, Background = new SolidColorBrush(Colors.Black), Height = 1, IsEnabled = false };
                    mainGUI.panelTaskSpaceGrid.Children.Add(splGridCan);
                    Grid.SetRow(splGridCan, i);
                    i++;
                }

                // int.MaxValue stands for "fill the rest", so that row gets a star height; any
                // other value is a fixed height in pixels.
                mainGUI.panelTaskSpaceGrid.RowDefinitions.Add(new RowDefinition() { Height = taskGUIItem.height == int.MaxValue ? new GridLength(10, GridUnitType.Star) : new GridLength(taskGUIItem.height, GridUnitType.Pixel) });

                // The GUI kind is tested in order Grid, Canvas, ViewPort3D, so an item with
                // several flags is built as the first kind it matches; an item with none of them
                // adds its own control.
                if ((taskGUIItem.guiItem & EnumGUIItem.Grid) != 0)
                {
                    Grid taskGrid = new Grid() { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch, Tag = taskGUIItem };
                    Border taskGridBorder = new Border() { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch, Child = taskGrid };
                    mainGUI.panelTaskSpaceGrid.Children.Add(taskGridBorder);
                    Grid.SetRow(taskGridBorder, i);

                    taskGridBorder.SizeChanged += (sender, e) =>
                    {
                        Modules.IModulesAndTasks[moduleActual.taskType].TaskSizeChange(FrameworkConstants.EnumSizeChange.TaskBorder);
                    };

                    taskGUIItem.grid = taskGrid;

                    // The column and row of the clicked element are reported, together with the
                    // item number; Grid.GetColumn and GetRow give 0 for an element without those
                    // values set.
                    taskGrid.MouseLeftButtonDown += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskGridMousePosition(FrameworkConstants.EnumMouseAction.LeftDown, Grid.GetColumn((FrameworkElement)e.OriginalSource), Grid.GetRow((FrameworkElement)e.OriginalSource), ((TaskGUIItem)(((Grid)sender).Tag)).number); };

                    taskGrid.SizeChanged += (sender, e) =>
                    {
                        Modules.IModulesAndTasks[moduleActual.taskType].TaskSizeChange(FrameworkConstants.EnumSizeChange.TaskGrid);
                    };
                }
                else if ((taskGUIItem.guiItem & EnumGUIItem.Canvas) != 0)
                {
                    Canvas canvasTask = new Canvas() { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch, Tag = taskGUIItem };
                    if (taskGUIItem.grid != null) taskGUIItem.grid.Children.Add(canvasTask);
                    mainGUI.panelTaskSpaceGrid.Children.Add(canvasTask);
                    Grid.SetRow(canvasTask, i);

                    // The module reaches the canvas through its TaskGUIItem, and Back clears the
                    // canvas children through the same reference.
                    taskGUIItem.canvas = canvasTask;

                    canvasTask.SizeChanged += (sender, e) =>
                    {
                        Modules.IModulesAndTasks[moduleActual.taskType].TaskSizeChange(FrameworkConstants.EnumSizeChange.TaskCanvas);
                    };

                    // A touch raises TouchDown and then a promoted mouse down; touchYes makes this
                    // handler skip that one mouse down, so the module gets a single LeftDown per
                    // touch.
                    canvasTask.MouseLeftButtonDown += (sender, e) =>
                    {
                        if (touchYes)
                        {
                            touchYes = false;
                            return;
                        }
                        if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.LeftDown, e.GetPosition(canvasTask), ((TaskGUIItem)(((Canvas)sender).Tag)).number);
                        // Leaves the event unhandled so that it keeps bubbling to parent elements.
                        e.Handled = false;
                    };
                    
                    canvasTask.MouseLeftButtonUp += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.LeftUp, e.GetPosition(canvasTask), ((TaskGUIItem)(((Canvas)sender).Tag)).number); };
                    
                    canvasTask.MouseMove += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.Move, e.GetPosition(canvasTask), ((TaskGUIItem)(((Canvas)sender).Tag)).number); };

                    canvasTask.MouseRightButtonDown += (sender, e) =>
                    {
                        if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.RightDown, e.GetPosition(canvasTask), ((TaskGUIItem)(((Canvas)sender).Tag)).number);
                        e.Handled = false;
                    };

                    canvasTask.MouseRightButtonUp += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.RightUp, e.GetPosition(canvasTask), ((TaskGUIItem)(((Canvas)sender).Tag)).number); };

                    canvasTask.MouseWheel += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMouseWheel(FrameworkConstants.EnumMouseAction.Wheel, e.Delta, ((TaskGUIItem)(((Canvas)sender).Tag)).number); };
                    
                    // Touch is reported as left-button down and up at the touch point. Handled is
                    // set so that the touch does not bubble further, and touchYes is set for the
                    // mouse handler above.
                    canvasTask.TouchDown += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.LeftDown, e.GetTouchPoint(canvasTask).Position, ((TaskGUIItem)(((Canvas)sender).Tag)).number); e.Handled = true; touchYes = true;};

                    canvasTask.TouchUp += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.LeftUp, e.GetTouchPoint(canvasTask).Position, ((TaskGUIItem)(((Canvas)sender).Tag)).number); e.Handled = true; };
                }
                else if ((taskGUIItem.guiItem & EnumGUIItem.ViewPort3D) != 0)
                {
                    // The 3D view sits inside a white border that takes the mouse input, because
                    // positions are reported relative to the border.
                    Viewport3D viewport3D = new Viewport3D() { MinWidth = 500, MinHeight = 500, Tag = taskGUIItem };
                    Border border = new Border() { Child = viewport3D, Background = new SolidColorBrush(Colors.White), Tag = taskGUIItem };
                    mainGUI.panelTaskSpaceGrid.Children.Add(border);
                    Grid.SetRow(border, i);

                    taskGUIItem.viewport3D = viewport3D;

                    border.MouseLeftButtonDown += (sender, e) =>
                    {
                        if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.LeftDown, e.GetPosition(border), ((TaskGUIItem)(((Border)sender).Tag)).number);
                        e.Handled = false;
                    };

                    border.MouseLeftButtonUp += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.LeftUp, e.GetPosition(border), ((TaskGUIItem)(((Border)sender).Tag)).number); };

                    border.MouseMove += (sender, e) => { if (InputEnable) Modules.IModulesAndTasks[moduleActual.taskType].TaskCanvasMousePosition(FrameworkConstants.EnumMouseAction.Move, e.GetPosition(border), ((TaskGUIItem)(((Border)sender).Tag)).number); };
                }
                else
                {
                    // Other items add their own control; it must not belong to another parent,
                    // because a visual can have only one.
                    mainGUI.panelTaskSpaceGrid.Children.Add(taskGUIItem.control);
                    Grid.SetRow(taskGUIItem.control, i);
                }
                i++;
            }
            #endregion

            // Layout is completed before the module's Init, so the module sees real sizes for its
            // grids and canvases.
            mainGUI.panelTaskSpaceGrid.UpdateLayout();

            // The module gets the info label and the task grid before Init, so it can write to
            // them during Init.
            Modules.IModulesAndTasks[moduleActual.taskType].MainLabel = mainGUI.panelTaskControl.InfoLabel;
            Modules.IModulesAndTasks[moduleActual.taskType].GridTaskGlobal = mainGUI.panelTaskSpaceGrid;
            Modules.IModulesAndTasks[moduleActual.taskType].TaskMainAction(FrameworkConstants.EnumAppAction.Init);

            // Ends the BeginInit at the top of the method on the success path.
            mainGUI.GridRoot.EndInit();
            return true;
        }

        /// <summary>
        /// Leaves the running task: the module gets Close, the contents of its grids and canvases
        /// are cleared, and the screen returns to the last group. The module instance stays in the
        /// cache for the next start.
        /// </summary>
        protected void Back()
        {
            // Does nothing on the group screen, where no task is running.
            if (!IsModuleCorrect) return;
            Modules.IModulesAndTasks[moduleActual.taskType].TaskMainAction(FrameworkConstants.EnumAppAction.Close);
            foreach (TaskGUIItem taskGUIItem in Modules.IModulesAndTasks[moduleActual.taskType].TaskGUIItems.Values)
            {
                if (taskGUIItem.canvas != null) taskGUIItem.canvas.Children.Clear();
                if (taskGUIItem.grid != null) taskGUIItem.grid.Children.Clear();
            }
            // Clearing the task before the group screen is built stops every IsModuleCorrect check
            // from forwarding events to the closed module.
            moduleActual = null;
            PanelMainGroupSelection(frmGroupLast);
        }

        /// <summary>
        /// Rebuilds up to two rows of control buttons from the module's ControlButtonsToGUI(0) and
        /// (1) and returns the height row 1 needs: 45, plus 35 for each row that has titles. For
        /// example, titles in both rows give 45 + 35 + 35 = 115.
        /// </summary>
        protected int TaskControlButtons(TaskEntry taskEntry)
        {
            actualControlButtons.Clear();
            int heightSize = 45;
            mainGUI.panelTaskControl.StackPanelButtons.BeginInit();
            mainGUI.panelTaskControl.StackPanelButtons2.BeginInit();
            mainGUI.panelTaskControl.StackPanelButtons.Children.Clear();
            // Row 2 of the control grid, the first button row, is always 35 pixels high; row 3
            // stays 0 unless the module returns titles for the second row.
            mainGUI.panelTaskControl.PanelTaskControlGrid.RowDefinitions[2].Height = new GridLength(35);
            mainGUI.panelTaskControl.StackPanelButtons2.Children.Clear();
            mainGUI.panelTaskControl.PanelTaskControlGrid.RowDefinitions[3].Height = new GridLength(0);

            Style buttonTaskControlStyle =(Style)mainGUI.panelMain.Resources["ButStlTaskCtrl"];

            // ii = 0 fills StackPanelButtons and ii = 1 fills StackPanelButtons2; a null or empty
            // title list skips that row and adds no height.
            for (int ii = 0; ii < 2; ii++)
            {
                string[] buttonTitles = Modules.IModulesAndTasks[moduleActual.taskType].ControlButtonsToGUI(ii);
                if (buttonTitles == null || buttonTitles.Length == 0) continue;

                if (ii == 1)
                {
                    mainGUI.panelTaskControl.PanelTaskControlGrid.RowDefinitions[3].Height = new GridLength(35);
                }
                heightSize += 35;

                foreach (string title in buttonTitles)
                {
                    // "XXXXX" makes a blank text spacer, and a title starting with "@" makes a
                    // label, e.g. "@Speed" shows "   Speed: "; neither becomes a button or enters
                    // actualControlButtons.
                    if (title == "XXXXX" || title.StartsWith("@"))
                    {
                        string titleText = "   ";
                        if (title.StartsWith("@")) titleText += title.Substring(1) + ": ";
                        TextBlock textBlockControlButton = new TextBlock()
                        {
                            Text = titleText,
                            FontSize = 20,
                            Height = 30,
                            FontWeight = FontWeights.Bold,
                        };

                        if (ii == 0)
                        {
                            mainGUI.panelTaskControl.StackPanelButtons.Children.Add(textBlockControlButton);
                        }
                        else if (ii == 1)
                        {
                            mainGUI.panelTaskControl.StackPanelButtons2.Children.Add(textBlockControlButton);
                        }
                    }
                    else
                    {
                        // Button texts are looked up as "X2" plus the title, for the task's name
                        // and sub-task, with the usual GetText fallbacks.
                        string titleText = GetText("X2" + title, taskEntry.taskName, taskEntry.subTask);
                        Button buttonControlButton = new Button()
                        {
                            Content = "  " + titleText + "  ",
                            Name = title,
                            FontSize = 20,
                            Height = 30,
                            Tag = title,
                            Margin = new Thickness(2, 0, 2, 0),
                            BorderThickness= new Thickness(2)
                        };

                        buttonControlButton.Style = buttonTaskControlStyle;

                        // "FullScr", "Back" and "Info" are handled by the host (full screen, leave
                        // the task, open the task manual); every other title is passed to the
                        // module's TaskButton.
                        buttonControlButton.Click += (sender, e) =>
                        {
                            if (IsModuleCorrect)
                            {
                                string buttonTitle = (string)((Button)sender).Tag;
                                if (buttonTitle == "FullScr")
                                {
                                    FullScreen();
                                    return;
                                }
                                if (buttonTitle == "Back")
                                {
                                    Back();
                                    return;
                                }
                                if (buttonTitle == "Info")
                                {
                                    ShowManual(GetFileNameWithLanguageAndExtension(taskEntry.frmTask.Manual, EnumExtensionType.PDF));
                                    return;
                                }
                                Modules.IModulesAndTasks[moduleActual.taskType].TaskButton((string)((Button)sender).Tag);
                            }
                        };
                        // Only real buttons are kept for ControlButtonsState. Because the title is
                        // also set as Name, a title must be a valid element name, or setting Name
                        // throws.
                        actualControlButtons.Add(buttonControlButton);

                        if (ii == 0)
                        {
                            mainGUI.panelTaskControl.StackPanelButtons.Children.Add(buttonControlButton);
                        }
                        else if (ii == 1)
                        {
                            mainGUI.panelTaskControl.StackPanelButtons2.Children.Add(buttonControlButton);
                        }
                    }
                }
            }
            mainGUI.panelTaskControl.StackPanelButtons.EndInit();
            mainGUI.panelTaskControl.StackPanelButtons2.EndInit();

            return heightSize;
        }

        /// <summary>
        /// Changes the state of the control buttons whose Name is among buttonsNames, and returns
        /// false when none of them exists. For SelectFirst only the first name turns blue: with
        /// ("B", "A", "C") button B is blue and A and C are black.
        /// </summary>
        public bool ControlButtonsState(EnumControlButtonState controlButtonState, params string[] buttonsNames)
        {
            List<Button> controlButtonsTemp = new List<Button>();
            actualControlButtons.All(item =>
            {
                // Matching is on Name, which TaskControlButtons set to the button title.
                if (buttonsNames.Contains(item.Name)) controlButtonsTemp.Add(item);
                return true;
            });

            if (controlButtonsTemp.Count == 0) return false;
            controlButtonsTemp.All(item =>
            {
                switch (controlButtonState)
                {
                    // Normal shows the button and resets its text to black; it does not change
                    // IsEnabled.
                    case EnumControlButtonState.Normal: item.Visibility = Visibility.Visible; item.Foreground = Brushes.GetSolidColorBrush(Colors.Black); break;
                    case EnumControlButtonState.EnableOn: item.IsEnabled = true; break;
                    case EnumControlButtonState.EnableOff: item.IsEnabled = false; break;
                    case EnumControlButtonState.VisibleOn: item.Visibility = Visibility.Visible; break;
                    case EnumControlButtonState.VisibleOff: item.Visibility = Visibility.Collapsed; break;
                    case EnumControlButtonState.SelectFirst: item.Foreground = Brushes.GetSolidColorBrush(item.Name == buttonsNames[0] ? Colors.Blue : Colors.Black); break;
                }
                return true;
            });

            return true;
        }

        /// <summary>
        /// The window's bounds before full screen, stored as whole numbers, so fractional positions
        /// are cut off on restore.
        /// </summary>
        Int32Rect windowOldPosition;

        /// <summary>
        /// Toggles between a borderless window that fills the working area of its screen and the
        /// normal bordered window at its saved bounds; the style None marks the full-screen state.
        /// </summary>
        private void FullScreen()
        {
            if (Application.Current.MainWindow.WindowStyle != WindowStyle.None)
            {
                windowOldPosition.X = (int)Application.Current.MainWindow.Left;
                windowOldPosition.Y = (int)Application.Current.MainWindow.Top;
                windowOldPosition.Width = (int)Application.Current.MainWindow.Width;
                windowOldPosition.Height = (int)Application.Current.MainWindow.Height;

                // The working area is taken from the screen showing the main window, so full
                // screen follows the monitor the window is on and leaves out the taskbar area.
                System.Windows.Forms.Screen sc = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(WinMain).Handle);
                Application.Current.MainWindow.WindowStyle = WindowStyle.None;
                Application.Current.MainWindow.ResizeMode = ResizeMode.NoResize;

                Application.Current.MainWindow.Left = sc.WorkingArea.Left;
                Application.Current.MainWindow.Top = sc.WorkingArea.Top;
                Application.Current.MainWindow.Width = sc.WorkingArea.Width;
                Application.Current.MainWindow.Height = sc.WorkingArea.Height;
            }
            else
            {
                Application.Current.MainWindow.WindowStyle = WindowStyle.SingleBorderWindow;
                Application.Current.MainWindow.ResizeMode = ResizeMode.CanResize;

                Application.Current.MainWindow.Left = windowOldPosition.X;
                Application.Current.MainWindow.Top = windowOldPosition.Y;
                Application.Current.MainWindow.Width = windowOldPosition.Width;
                Application.Current.MainWindow.Height = windowOldPosition.Height;
            }

            // The 3-pixel margin around the main control is kept only in the bordered state.
            mainControl.Margin = new Thickness(Application.Current.MainWindow.WindowStyle != WindowStyle.None ? 3 : 0);

        }

        /// <summary>
        /// Turns "Type:path" into a relative data path, e.g. "CommonText:Main.txt" becomes
        /// "50Commons\Texts\Main.txt"; a name without a colon is returned unchanged. Only the part
        /// after the first colon is used, so "Type:a:b" becomes the path for "a".
        /// </summary>
        private string GetDataPathFileSymb(string pathIn)
        {
            if (pathIn.IndexOf(':') < 0) return pathIn;
            string[] pathParts = pathIn.Split(':');
            if (pathParts.Length == 1) return pathIn;
            // The prefix must be the exact name of an EnumDataPathType member; any other prefix,
            // such as a drive letter, makes Enum.Parse throw.
            FrameworkConstants.EnumDataPathType edataPathType = (FrameworkConstants.EnumDataPathType)Enum.Parse(typeof(FrameworkConstants.EnumDataPathType), pathParts[0]);
            return GetDataPathFile(edataPathType, null, pathParts[1]);
        }

        /// <summary>
        /// Builds a relative path from the innermost folder outward: each case puts its folder in
        /// front and jumps to its parent case. For example, ProgDataTask with task "T1" and dirs
        /// ["a.txt"] gives "Programs\&lt;ProgName&gt;\Data\T1\a.txt"; a type without a case leaves
        /// only the dirs.
        /// </summary>
        public string GetDataPathFile(FrameworkConstants.EnumDataPathType dirBase, string taskName, params string[] dirs)
        {
            string dataPath = string.Empty;

            switch (dirBase)
            {
                // Path.Combine with an empty second part returns the first part, so the first step
                // gives just "Pictures", and Common then makes it "50Commons\Pictures".
                case FrameworkConstants.EnumDataPathType.CommonPictures: dataPath = Path.Combine("Pictures", dataPath); goto case FrameworkConstants.EnumDataPathType.Common;
                case FrameworkConstants.EnumDataPathType.CommonData: dataPath = Path.Combine("Data", dataPath); goto case FrameworkConstants.EnumDataPathType.Common;
                case FrameworkConstants.EnumDataPathType.CommonDoc: dataPath = Path.Combine("Docs", dataPath); goto case FrameworkConstants.EnumDataPathType.Common;
                case FrameworkConstants.EnumDataPathType.CommonText: dataPath = Path.Combine("Texts", dataPath); goto case FrameworkConstants.EnumDataPathType.Common;
                case FrameworkConstants.EnumDataPathType.CommonSound: dataPath = Path.Combine("Sounds", dataPath); goto case FrameworkConstants.EnumDataPathType.Common;
                case FrameworkConstants.EnumDataPathType.Common: dataPath = Path.Combine("50Commons", dataPath); break;

                case FrameworkConstants.EnumDataPathType.ProgData: dataPath = Path.Combine("Data", dataPath); goto case FrameworkConstants.EnumDataPathType.Prog;
                // The task folder goes below Data, so ProgDataTask needs a taskName; Path.Combine
                // throws on a null part.
                case FrameworkConstants.EnumDataPathType.ProgDataTask: dataPath = Path.Combine(taskName, dataPath); goto case FrameworkConstants.EnumDataPathType.ProgData;
                case FrameworkConstants.EnumDataPathType.ProgSound: dataPath = Path.Combine("Sounds", dataPath); goto case FrameworkConstants.EnumDataPathType.Prog;
                case FrameworkConstants.EnumDataPathType.ProgText: dataPath = Path.Combine("Texts", dataPath); goto case FrameworkConstants.EnumDataPathType.Prog;
                case FrameworkConstants.EnumDataPathType.ProgDoc: dataPath = Path.Combine("Docs", dataPath); goto case FrameworkConstants.EnumDataPathType.Prog;
                case FrameworkConstants.EnumDataPathType.Prog: dataPath = Path.Combine("Programs", InfoAppStatic.Info.Ext.ProgName, dataPath); break;



                case FrameworkConstants.EnumDataPathType.ProjDoc: dataPath = Path.Combine("Docs", dataPath); goto case FrameworkConstants.EnumDataPathType.Proj;
                case FrameworkConstants.EnumDataPathType.Proj: dataPath = Path.Combine("Projects", InfoAppStatic.Info.Base.ProjName, dataPath); break;

                case FrameworkConstants.EnumDataPathType.Theme: dataPath = Path.Combine("00Themes", dataPath); break;
            }

            // The extra parts are appended in order after the base folders, e.g. "50Commons\Texts"
            // with ["Sub", "x.txt"] gives "50Commons\Texts\Sub\x.txt".
            if (dirs != null && dirs.Length > 0)
            {
                foreach (string item in dirs)
                {
                    dataPath = Path.Combine(dataPath, item);
                }
            }
            return dataPath;
        }

        /// <summary>
        /// Builds a relative setup path: the setup root, the active profile folder, optionally the
        /// target area and location, then the folder of the setup type and the extra dirs. For root
        /// "Setup", profile "P1", AppSetupMain and name "AB01" the result is
        /// "Setup\P1\AB01\AppMain".
        /// </summary>
        public string GetSetupPathFile(FrameworkConstants.EnumSetupPathType dirType, EnumPathParams pathParams, string taskName, params string[] dirs)
        {
            string dataPath = string.Empty;

            // A blank setup root is left out, so the path then starts with the profile folder.
            if (!string.IsNullOrWhiteSpace(AppConfigMain.appFilesSetupPath)) dataPath = Path.Combine(dataPath, AppConfigMain.appFilesSetupPath);
            dataPath = Path.Combine(dataPath, ProfileStatic.Profiles.ProfileActualDir);
            // Area and location are added only when the flag is set, and each only when it is not
            // blank.
            if (pathParams.HasFlag(EnumPathParams.TargetAraeAndLocation))
            {
                if (!string.IsNullOrWhiteSpace(InfoUserStatic.Info.TargetArea)) dataPath = Path.Combine(dataPath, InfoUserStatic.Info.TargetArea);
                if (!string.IsNullOrWhiteSpace(InfoUserStatic.Info.TargetLocation)) dataPath = Path.Combine(dataPath, InfoUserStatic.Info.TargetLocation);
            }
            // Types without a case, such as NoneOrBasic, stop at the profile folder (or the area
            // and location folders).
            switch (dirType)
            {
                case FrameworkConstants.EnumSetupPathType.FrmSetup: dataPath = Path.Combine(dataPath, "Framework"); break;
                case FrameworkConstants.EnumSetupPathType.UniStoreSetup: dataPath = Path.Combine(dataPath, "UniversalStorage"); break;
                case FrameworkConstants.EnumSetupPathType.AppSetupMain: dataPath = Path.Combine(dataPath, InfoAppStatic.Info.Base.AppNameShort + InfoAppStatic.Info.Base.AppIdent, "AppMain"); break;
                case FrameworkConstants.EnumSetupPathType.AppSetupTasks: dataPath = Path.Combine(dataPath, InfoAppStatic.Info.Base.AppNameShort + InfoAppStatic.Info.Base.AppIdent, "AppTasks"); break;
                case FrameworkConstants.EnumSetupPathType.AppSetupTask: dataPath = Path.Combine(dataPath, InfoAppStatic.Info.Base.AppNameShort + InfoAppStatic.Info.Base.AppIdent, "AppTasks", taskName); break;
            }

            if (dirs != null && dirs.Length > 0)
            {
                foreach (string item in dirs)
                {
                    dataPath = Path.Combine(dataPath, item);
                }
            }
            return dataPath;
        }
        #endregion

        #region IFramework methods
        /// <summary>
        /// Created on first access and cached for the life of this object; the same holds for
        /// ServerDataTasks and ServerTechMsgs.
        /// </summary>
        public IFileStorage ServerAppAuth
        {
            get
            {
                if (serverAppAuth == null)
                {
                    serverAppAuth = new FileStorageServer("https://storage.example/app", "Projekty/Strabismus/Authentication", "ServerAuthentV02.00.001.php") { Pswd = "<STORAGE_PASSWORD>" };
                }
                return serverAppAuth;
            }
        }

        IFileStorage serverAppAuth = null;

        public IFileStorage ServerDataTasks
        {
            get
            {
                if (serverDataTasks == null)
                {
                    serverDataTasks = new FileStorageServer("https://storage.example/app", "Projekty/00Users", "ServerFilesUtilsV5.php") { Pswd = "<STORAGE_PASSWORD>" };
                }
                return serverDataTasks;
            }
        }

        IFileStorage serverDataTasks = null;

        public IFileStorage ServerTechMsgs
        {
            get
            {
                if (serverTechMsgs == null)
                {
                    serverTechMsgs = new FileStorageServer("https://storage.example/app", "Projekty/00TechMsgs", "ServerFilesUtilsV5.php") { Pswd = "<STORAGE_PASSWORD>" };
                }
                return serverTechMsgs;
            }
        }

        IFileStorage serverTechMsgs = null;

        /// <summary>
        /// Set in Init to the local storage at the application data path; all text, theme and block
        /// files are read through it.
        /// </summary>
        public IFileStorage ServerAppDataFiles { get; set; } = null;

        private void ServerInit()
        {
        }

        #region Communication with server
        #region Technical messages
        /// <summary>
        /// Sends a user technical message; it goes out only when the TechMsgUser flag is set in the
        /// server settings.
        /// </summary>
        public void ServerSendTechMsgs(string message)
        {
            DataToServerInt(ServerTechMsgs, FrameworkConstants.EnumCommunWithServer.TechMsgUser, null, message);
        }
        #endregion

        #region Results
        /// <summary>
        /// Serialises the object to an XML string and sends it to the task data storage;
        /// DataToServerInt sends only when the flags allow it.
        /// </summary>
        public void DataToServerClass<T>(FrameworkConstants.EnumCommunWithServer sendToServer, string fileName = null, T data = null) where T : class, new()
        {
            string xmlData = XmlSerialization.ClassToXmlString<T>(data, XmlSerialization.EnumParams.CommentSuspend);
            DataToServerInt(ServerDataTasks, sendToServer, fileName, xmlData);
        }

        public void DataToServer(FrameworkConstants.EnumCommunWithServer sendToServer, string fileName = null, object data = null)
        {
            DataToServerInt(ServerDataTasks, sendToServer, fileName, data);
        }

        /// <summary>
        /// Runs as async void, so callers cannot wait for the store or see its errors. It leaves
        /// silently when no network is available, server communication is off, the requested kind
        /// is not enabled, or the storage is missing. Kinds without a case store nothing.
        /// </summary>
        private async void DataToServerInt(IFileStorage fileStorageServer, FrameworkConstants.EnumCommunWithServer sendToServer, string fileName = null, object data = null)
        {
            if (!NetworkInterface.GetIsNetworkAvailable()) return;
            if ((ConfigMain.settingsServer & FrameworkConstants.EnumCommunWithServer.ServerCommunEnable) == 0) return;
            if ((ConfigMain.settingsServer & sendToServer) == 0) return;
            if (fileStorageServer == null) return;

            switch (sendToServer)
            {
                case FrameworkConstants.EnumCommunWithServer.TechMsgApp:
                case FrameworkConstants.EnumCommunWithServer.TechMsgUser:
                    // Technical messages are stored in the program's folder as "<AppNameShort>
                    // <ProgVer> TechMsgUser.xml" or "...TechMsgApp.xml"; data must be a string, or
                    // the cast throws.
                    await fileStorageServer.StoreFileAsXmlClass<SrvTechMsg>(InfoAppStatic.Info.Ext.ProgName, InfoAppStatic.Info.Base.AppNameShort + " " + InfoAppStatic.Info.Base.ProgVer + " " + (sendToServer == FrameworkConstants.EnumCommunWithServer.TechMsgUser ? "TechMsgUser" : "TechMsgApp") + ".xml", SetInfoBasic<SrvTechMsg>(new SrvTechMsg() { Text = (string)data }));
                    
                    break;

                case FrameworkConstants.EnumCommunWithServer.TaskData:
                    // Task data goes under the user folder from PathForFile, named "<user ident>
                    // <AppNameShort> <fileName>.xml"; the data must already be a string, such as
                    // the XML from DataToServerClass.
                    await fileStorageServer.StoreFileAsText(PathForFile("DataTasks"),
                        UserIdentAndPsw.GetOnlyValidItems(InfoUserStatic.Info.Ident, true, false) + " " +
                        InfoAppStatic.Info.Base.AppNameShort + " " +
                        fileName + ".xml",
                        (string)data);
                    break;
            }
        }

        /// <summary>
        /// Builds "&lt;area&gt;/&lt;location&gt;/&lt;ident folders&gt;/&lt;subDir&gt;" from the
        /// user ident. Ident "1234567890" gives "A/B/12/34/567890/DataTasks"; an ident starting
        /// with "0000" gives "A/B/0000/&lt;last six&gt;/DataTasks".
        /// </summary>
        private string PathForFile(string subDir)
        {
            string userIdent = UserIdentAndPsw.GetOnlyValidItems(InfoUserStatic.Info.Ident, true, false);
            // Any ident that is not exactly 10 characters is replaced by ten zeros, so the
            // substrings below always stay in range.
            if (userIdent.Length != 10) userIdent = "0000000000";
            return InfoUserStatic.Info.TargetArea + '/' + InfoUserStatic.Info.TargetLocation + '/' + (userIdent.StartsWith("0000") ? "0000" : userIdent.Substring(0, 2) + '/' + userIdent.Substring(2, 2)) + '/' + userIdent.Substring(4, 6) + '/' + subDir;
        }

        /// <summary>
        /// Fills only the blank fields of the record with program, project, application, language,
        /// target and user data, so values the caller set are kept; a null record is created first.
        /// </summary>
        private T SetInfoBasic<T>(T t = null) where T : SrvInfoBase, new()
        {
            if (t == null) t = new T();
            if (string.IsNullOrWhiteSpace(t.ProgName)) t.ProgName = InfoAppStatic.Info.Ext.ProgName;
            if (string.IsNullOrWhiteSpace(t.ProgVer)) t.ProgVer = InfoAppStatic.Info.Base.ProgVer;
            if (string.IsNullOrWhiteSpace(t.ProjName)) t.ProjName = InfoAppStatic.Info.Base.ProjName;
            if (string.IsNullOrWhiteSpace(t.AppName)) t.AppName = InfoAppStatic.Info.Base.AppNameShort;
            if (string.IsNullOrWhiteSpace(t.AppCode)) t.AppCode = InfoAppStatic.Info.Base.AppIdent;
            if (string.IsNullOrWhiteSpace(t.AppLang)) t.AppLang = AppConfigMain.appLanguageActual;

            if (string.IsNullOrWhiteSpace(t.TargetArea)) t.TargetArea = InfoUserStatic.Info.TargetArea;
            if (string.IsNullOrWhiteSpace(t.TargetLoc)) t.TargetLoc = InfoUserStatic.Info.TargetLocation;

            if (string.IsNullOrWhiteSpace(t.UserIdent)) t.UserIdent = UserIdentAndPsw.GetOnlyValidItems(InfoUserStatic.Info.Ident, true, false);
            if (string.IsNullOrWhiteSpace(t.UserPswd)) t.UserPswd = UserIdentAndPsw.GetUserPswFirstPart(InfoUserStatic.Info.Psw);
            return t;
        }
        #endregion
        #endregion
        #region Language
        #endregion
        #region Texts and GUI
        #region Methods
        /// <summary>
        /// Looks up a text in six steps: textIdent with the sub-task, textIdent alone, then "AP"
        /// and "FW" in the same two ways. When nothing matches it returns "[ident/sub-task/key]",
        /// so it never returns null. For example, GetText("Title", "Paint", "2") with no text
        /// returns "[Paint/2/Title]".
        /// </summary>
        public static string GetText(string textKey, string textIdent = null, string textSubTask = null, string defaultStr = null)
        {
            string text = null;
            // NoDefaultText makes a missed lookup give null, which moves the search on to the next
            // step.
            text = LanguagesTexts.texts.GetText(textKey, textIdent, textSubTask, null, LanguagesTexts.EnumGetTextPrms.NoDefaultText);
            if (text == null) text = LanguagesTexts.texts.GetText(textKey, textIdent, null , null, LanguagesTexts.EnumGetTextPrms.NoDefaultText);
            if (text == null) text = LanguagesTexts.texts.GetText(textKey, "AP", textSubTask, null, LanguagesTexts.EnumGetTextPrms.NoDefaultText);
            if (text == null) text = LanguagesTexts.texts.GetText(textKey, "AP", null, null, LanguagesTexts.EnumGetTextPrms.NoDefaultText);
            if (text == null) text = LanguagesTexts.texts.GetText(textKey, "FW", textSubTask, null, LanguagesTexts.EnumGetTextPrms.NoDefaultText);
            if (text == null) text = LanguagesTexts.texts.GetText(textKey, "FW", null, null, LanguagesTexts.EnumGetTextPrms.NoDefaultText);
            if (text == null) text = "[" + textIdent + "/" + textSubTask + "/" + textKey + "]";
            return text;
        }

        /// <summary>
        /// Appends the current language and then the lower-case extension, e.g. ("Manual", PDF)
        /// gives "ManualCZ.pdf"; a blank language or None adds nothing.
        /// </summary>
        public string GetFileNameWithLanguageAndExtension(string fileNameBase, EnumExtensionType extensionType)
        {
            if (!string.IsNullOrWhiteSpace(AppConfigMain.appLanguageActual)) fileNameBase += AppConfigMain.appLanguageActual;
            if (extensionType != EnumExtensionType.None) fileNameBase += "." + extensionType.ToString().ToLower();
            return fileNameBase;
        }

        #endregion
        #endregion

        /// <summary>
        /// A string is treated as a manual file name: it is resolved through GetDataPathFileSymb
        /// and placed under the data path. Any other value is used to find the task configuration,
        /// whose Manual file is placed under the setup base path. The file is then started as a
        /// process, and any failure shows a message box with the argument.
        /// </summary>
        public void ShowManual(object manualNameIdent)
        {
            try
            {
                string manualName = null;
                if (manualNameIdent is string)
                {
                    string mN = (string)manualNameIdent;
                    if (!string.IsNullOrWhiteSpace(mN))
                    {
                        manualName = mN;
                    }

                    manualName = GetDataPathFileSymb(manualName);
                    manualName = Path.Combine(AppConfigMain.appFilesDataPath, manualName);
                }
                else
                {
                    // A task without a manual, or an argument that finds no task, ends with a "not
                    // found" message and no process start.
                    FrmTaskConfig task = FrameworkUtils.GetFrmTaskConfig(TasksInModule, manualNameIdent);
                    if (task != null) manualName = task.Manual;
                    if (string.IsNullOrWhiteSpace(manualName))
                    {
                        System.Windows.MessageBox.Show("Pozadovany manual nebyl nelezen!", "!!! Manual nenalezen !!!", MessageBoxButton.OK);
                        return;
                    }

                    // NoneOrBasic gives the setup root plus the profile folder, with no type
                    // folder.
                    manualName = Path.Combine(GetSetupPathFile(FrameworkConstants.EnumSetupPathType.NoneOrBasic, EnumPathParams.None, null), manualName);
                }

                // The process is given only the file name, so the opening program is whatever the
                // system starts for that file.
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = manualName;
                process.Start();
            }
            catch
            {
                System.Windows.MessageBox.Show("Pri otevirani manualu / navodu / popisu / doslo k chybe!\n\n(" + manualNameIdent.ToString() + ")", "!!! Manual nenalezen !!!", MessageBoxButton.OK);
            }
        }
        #endregion

        #region Converts
        #endregion
        /// <summary>
        /// Set by a canvas TouchDown and reset by the next left mouse down, so the mouse down
        /// promoted from a touch is not reported twice.
        /// </summary>
        private bool touchYes = false;
        /// <summary>
        /// Parameters that the host application sets through FrameworkParams; None is zero, so it
        /// marks no option set.
        /// </summary>
        public enum EnumFrameworkParams
        {
            None = 0,
            NoDataSend = 1,
        }

        /// <summary>
        /// Flags for GetSetupPathFile, tested with HasFlag; TargetAraeAndLocation adds the target
        /// area and location folders.
        /// </summary>
        public enum EnumPathParams
        {
            None = 0,
            TargetAraeAndLocation = 0x01,
        }
    }
    
}
