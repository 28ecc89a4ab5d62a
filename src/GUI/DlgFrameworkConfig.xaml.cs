/*
 * Edits the application's configuration in a window whose visible tabs and pre-filled values
 * depend on the EnumConfigEnable flags passed to ConfigEnable. Monitor settings start with only
 * the stored monitor type and parameters. The full type list and the per-type monitor lists are
 * loaded from server application data the first time the matching drop-downs are used, and are
 * then cached. Framework and ConfigEnable must be set before the window is used, because the
 * server calls and OKButtonClick depend on them. OKButtonClick writes the edited values back into
 * the shared FrameworkStatic setups and the storage setup, then closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.Timers;
using XUtils;
using XUtils.Collections;
using XUtils.DialogsForm;
using XUtils.GUIControls;
using XUtils.Infos;
using XUtils.Language;
using XUtils.Security;
using FrameworkClasses.Common;
using FrameworkClasses.Common.FrameworkConstants;
using UniversalStorageV4.AppExt;


namespace FrameworkClasses.GUI
{
    public partial class DlgFrameworkConfig : Window
    {
        /// <summary>
        /// Kept after ConfigEnable so OKButtonClick writes back only the Monitor and UserInfo
        /// sections that were shown.
        /// </summary>
        EnumConfigEnable configEnable;
        /// <summary>
        /// Supplies the server file loader and the message sender; it must be set through Framework
        /// before a monitor drop-down opens or a message is sent.
        /// </summary>
        FrameworkCommon framework;
        /// <summary>
        /// Null until the type drop-down first opens, so the types file is fetched at most once per
        /// dialog instance.
        /// </summary>
        MonitorsTypesAndFiles monitorTypeFiles;
        bool skip;
        bool noMessage;

        /// <summary>
        /// Starts one month after the dialog is created and is replaced by the month picked in
        /// calendar1.
        /// </summary>
        private DateTime dateTimeAppEnd = DateTime.Now.AddMonths(1);

        public DlgFrameworkConfig()
        {
            InitializeComponent();
        }

        private void itemLoaded_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the texts of the control that raised Loaded from the language table under the
            // "FW" keys.
            LanguagesTexts.texts.ToControl((Control)sender, "FW", "FW");
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public FrameworkCommon Framework
        {
            set { framework = value; }
        }

        /// <summary>
        /// The window title is set once by each matching flag, so the last one wins: with UserCode
        /// and Message both set, the title is the message title.
        /// </summary>
        public EnumConfigEnable ConfigEnable
        {
            set
            {
                configEnable = value;
                if ((configEnable & EnumConfigEnable.UserCode) != EnumConfigEnable.None)
                {
                    Title = FrameworkCommon.GetText("FWCfgBscTit");
                    EnableItemsAreaAndLocationAndIdentAndPass();
                }
                if ((configEnable & EnumConfigEnable.Monitor) != EnumConfigEnable.None)
                {
                    Title = FrameworkCommon.GetText("FWCfgAppTit");
                    // The lists are seeded with just the stored values, so the current setting
                    // shows without a server call; the drop-down handlers replace them with the
                    // full lists.
                    cbMonitorTypes.ItemsSource = new List<MonitorsType>() { new MonitorsType() { monitorsType = FrameworkStatic.SetupMonitor.Items.monitorType } };
                    cbMonitorTypes.SelectedIndex = 0;
                    cbMonitorNames.ItemsSource = new List<MonitorParams>() { new MonitorParams(FrameworkStatic.SetupMonitor.Items.monitorParams) { stored = true } };
                    cbMonitorNames.SelectedIndex = 0;
                    // Passing a null sender skips the "Vlastni nastaveni" check in the handler, so
                    // the numeric fields are always filled from the stored parameters, custom
                    // entry included.
                    cbMonitorName_DropDownClosed(null, null);
                    EnableDisableParams(FrameworkStatic.SetupMonitor.Items.monitorParams);
                    nudPacDist.ValueInt  = FrameworkStatic.SetupMonitor.Items.patientDistance;
                }
                // Filled whatever the flags are, because OKButtonClick always writes these two
                // values back.
                tbUSDirectory.Text = UniversalStorageV4.AppExt.UniStoreSimple.Storage.SetupGlobal.xmlDatabaseDir;
                cbProfileEnable.IsChecked = FrameworkStatic.SetupApp.Items.ProfileEnable;
                if ((configEnable & EnumConfigEnable.Message) != EnumConfigEnable.None)
                {
                    Title = FrameworkCommon.GetText("FWCfgMsgTit");
                }
                if ((configEnable & EnumConfigEnable.UserInfo) != EnumConfigEnable.None)
                {
                    tbUserInfoName.Text = FrameworkStatic.SetupInfo.Items.Name;
                    tbUserInfoContact.Text = FrameworkStatic.SetupInfo.Items.Contact;
                    tbUserInfoAddress.Text = FrameworkStatic.SetupInfo.Items.Address;
                }
                if ((configEnable & EnumConfigEnable.DevelopCode) != EnumConfigEnable.None)
                {
                    // Each develop-code combo gets a single item and is preselected, so
                    // SelectedItem is never null.
                    cbCodeAndPassTargetArea.ItemsSource = new string[] { InfoUserStatic.Info.TargetArea };
                    cbCodeAndPassTargetArea.SelectedIndex = 0;
                    cbCodeAndPassTargetLocation.ItemsSource = new string[] { InfoUserStatic.Info.TargetLocation };
                    cbCodeAndPassTargetLocation.SelectedIndex = 0;
                    cbAppName.ItemsSource = new string[] { "Z" };
                    cbAppName.SelectedIndex = 0;
                    // Bounds the months the calendar offers, starting one month from today.
                    calendar1.DisplayDateStart = DateTime.Today.AddMonths(1);
                    calendar1.DisplayDateEnd = new DateTime(2020, 1, 1);
                    // When a mouse-up happens while a CalendarItem holds the mouse capture, the
                    // capture is released and a Click is raised on the element under the pointer,
                    // so the button under the pointer receives the click at once.
                    calendar1.PreviewMouseUp += (o, e) =>
                    {
                        base.OnPreviewMouseUp(e);
                        if(Mouse.Captured is CalendarItem)
                        {
                            Mouse.Capture(null);
                            var originalSource = e.OriginalSource as FrameworkElement;
                            if (originalSource != null)
                            {
                                originalSource.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                            }
                        }
                    };
                }
                TabDevelopCode.Visibility = (configEnable & EnumConfigEnable.DevelopCode) != EnumConfigEnable.None ? Visibility.Visible : Visibility.Collapsed;
                TabLocalSetup.Visibility = (configEnable & EnumConfigEnable.NextConfig) != EnumConfigEnable.None ? Visibility.Visible : Visibility.Collapsed;
                TabUserInfo.Visibility = (configEnable & EnumConfigEnable.UserInfo) != EnumConfigEnable.None ? Visibility.Visible : Visibility.Collapsed;
                TabMonitor.Visibility = (configEnable & EnumConfigEnable.Monitor) != EnumConfigEnable.None ? Visibility.Visible : Visibility.Collapsed;
                TabUserCode.Visibility = (configEnable & EnumConfigEnable.UserCode) != EnumConfigEnable.None ? Visibility.Visible : Visibility.Collapsed;
                TabMessageToServer.Visibility = (configEnable & EnumConfigEnable.Message) != EnumConfigEnable.None ? Visibility.Visible : Visibility.Collapsed;
                TabInfo.Visibility = (configEnable & EnumConfigEnable.Info) != EnumConfigEnable.None ? Visibility.Visible : Visibility.Collapsed;
                // Setting IsSelected to true on a later tab moves the selection, while false on an
                // unselected tab does nothing. The last set flag in this order wins, so Message
                // beats UserCode, and UserCode beats Monitor. TabInfo is never preselected.
                TabDevelopCode.IsSelected = (configEnable & EnumConfigEnable.DevelopCode) != EnumConfigEnable.None;
                TabLocalSetup.IsSelected = (configEnable & EnumConfigEnable.NextConfig) != EnumConfigEnable.None;
                TabUserInfo.IsSelected = (configEnable & EnumConfigEnable.UserInfo) != EnumConfigEnable.None;
                TabMonitor.IsSelected = (configEnable & EnumConfigEnable.Monitor) != EnumConfigEnable.None;
                TabUserCode.IsSelected = (configEnable & EnumConfigEnable.UserCode) != EnumConfigEnable.None;
                TabMessageToServer.IsSelected = (configEnable & EnumConfigEnable.Message) != EnumConfigEnable.None;
            }
        }

        private void cbUserLoggedYes_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void EnableItemsAreaAndLocationAndIdentAndPass()
        {
        }

        private void bLocalSetupDataDir_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = "";
            ofd.Multiselect = false;
            ofd.Filter = "All files (*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.ShowDialog();
        }

        /// <summary>
        /// Clearing ItemsSource first makes the combo rebind to the loaded list. First throws when
        /// no type's text matches the stored type, and the catch then falls back to the first
        /// entry.
        /// </summary>
        private async void cbMonitorTypes_DropDownOpened(object sender, System.EventArgs e)
        {
            if (monitorTypeFiles == null)
            {
                monitorTypeFiles = await framework.ServerAppDataFiles.LoadFileAsXmlClass<MonitorsTypesAndFiles>(@"10MonitorConfig", @"MonitorsTypes.xml");
                cbMonitorTypes.ItemsSource = null;
                cbMonitorTypes.ItemsSource = monitorTypeFiles.monitorsFiles;
                cbMonitorTypes.SelectedIndex = 0;
                try
                {
                    cbMonitorTypes.SelectedItem = monitorTypeFiles.monitorsFiles.First(item => item.ToString() == FrameworkStatic.SetupMonitor.Items.monitorType);
                }
                catch
                {
                    cbMonitorTypes.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The parameters file is loaded once per monitor type and cached on that item. Because of
        /// this, the custom entry is inserted only once, even when the drop-down is closed many
        /// times.
        /// </summary>
        private async void cbMonitorType_DropDownClosed(object sender, EventArgs e)
        {
            MonitorsType monitorsFile = (MonitorsType)cbMonitorTypes.SelectedItem;
            if (monitorsFile.monitorsParams == null)
            {
                monitorsFile.monitorsParams = await framework.ServerAppDataFiles.LoadFileAsXmlClass<MonitorsParams>(@"10MonitorConfig", monitorsFile.monitorsFile + ".xml");
                // The editable entry is placed at index 0, so the fallback selection in
                // PossibleMonitorAndParams lands on it when the stored monitor is not in the list.
                monitorsFile.monitorsParams.Monitors.Insert(0, new MonitorParams() { firm = "Vlastni nastaveni [ " + monitorsFile.monitorsType + " ]" });
                PossibleMonitorAndParams(monitorsFile.monitorsParams.Monitors);
            }
            else
            {
                PossibleMonitorAndParams(monitorsFile.monitorsParams.Monitors);
            }
        }

        /// <summary>
        /// Entries are matched by comparing ToString texts, not by reference. When nothing matches,
        /// First throws and index 0 is selected, which after the insert above is the custom entry.
        /// </summary>
        private void PossibleMonitorAndParams(List<MonitorParams> monitorsParams)
        {
            cbMonitorNames.ItemsSource = null;
            cbMonitorNames.ItemsSource = monitorsParams;
            try
            {
                cbMonitorNames.SelectedItem = monitorsParams.First(item => item.ToString() == FrameworkStatic.SetupMonitor.Items.monitorParams.ToString());
            }
            catch
            {
                cbMonitorNames.SelectedIndex = 0;
            }
            EnableDisableParams((MonitorParams)cbMonitorNames.SelectedItem);
        }

        /// <summary>
        /// A catalog entry copies its resolution and size into the fields. The custom entry leaves
        /// what the user typed unchanged, unless the call comes from ConfigEnable with a null
        /// sender.
        /// </summary>
        private void cbMonitorName_DropDownClosed(object sender, EventArgs e)
        {
            MonitorParams monitorParams = (MonitorParams)cbMonitorNames.SelectedItem;
            if(!monitorParams.firm.StartsWith("Vlastni nastaveni") || sender == null)
            {
                nudResX.ValueInt = monitorParams.resWidth;
                nudResY.ValueInt = monitorParams.resHeight;
                nudSizeX.ValueDouble = monitorParams.sizeWidth;
                nudSizeY.ValueDouble = monitorParams.sizeHeight;
            }
            EnableDisableParams(monitorParams);
        }

        private void EnableDisableParams(MonitorParams monitorParams)
        {
            // The four fields can be edited only for the custom entry; catalog values stay
            // read-only.
            nudResX.IsEnabled =
            nudResY.IsEnabled =
            nudSizeX.IsEnabled =
            nudSizeY.IsEnabled = monitorParams.firm.StartsWith("Vlastni nastaveni");
        }

        private void btSendMessageClick(object sender, RoutedEventArgs e)
        {
            // The text box is cleared after the call, so the same text is not sent again by a
            // second click.
            framework.ServerSendTechMsgs(tbMessage.Text);
            tbMessage.Text = string.Empty;
        }

        private void ButtonUSDirectoryOnClick(object sender, RoutedEventArgs e)
        {
            NavigatePath navigatePath = new NavigatePath();
            navigatePath.NewFolderButtonEnable = false;
            navigatePath.HeaderText = "Nastaveni adresare s 'ulozistem'";
            navigatePath.DirPath = tbUSDirectory.Text;
            // A cancelled folder dialog leaves the previous path in the text box.
            if (navigatePath.Select() == System.Windows.Forms.DialogResult.OK)
            {
                tbUSDirectory.Text = navigatePath.DirPath;
            }
        }

        private void ButtonUSConfigOnClick(object sender, RoutedEventArgs e)
        {
            UniversalStorageV4.AppExt.UniStoreSimple.Storage.Configure();
        }

        private void OKButtonClick(object sender, RoutedEventArgs e)
        {
            if ((configEnable & EnumConfigEnable.Monitor) != EnumConfigEnable.None)
            {
                // The stored parameters now point to the selected list item itself, so the edits
                // below change that item.
                FrameworkStatic.SetupMonitor.Items.monitorType = cbMonitorTypes.SelectedItem.ToString();
                FrameworkStatic.SetupMonitor.Items.monitorParams = (MonitorParams)cbMonitorNames.SelectedItem;
                if (FrameworkStatic.SetupMonitor.Items.monitorParams.ToString().StartsWith("Vlastni nastaveni"))
                {
                    // The casts are unchecked by default, so a value above 65535 wraps: 70000
                    // becomes 4464. The sizes lose precision when they are narrowed from double to
                    // float.
                    FrameworkStatic.SetupMonitor.Items.monitorParams.resWidth = (UInt16)nudResX.ValueInt;
                    FrameworkStatic.SetupMonitor.Items.monitorParams.resHeight = (UInt16)nudResY.ValueInt;
                    FrameworkStatic.SetupMonitor.Items.monitorParams.sizeWidth = (float)nudSizeX.ValueDouble;
                    FrameworkStatic.SetupMonitor.Items.monitorParams.sizeHeight = (float)nudSizeY.ValueDouble;
                }
                FrameworkStatic.SetupMonitor.Items.patientDistance = nudPacDist.ValueInt;
            }
            // The storage directory is written and saved on every OK, whatever the flags are.
            UniversalStorageV4.AppExt.UniStoreSimple.Storage.SetupGlobal.xmlDatabaseDir = tbUSDirectory.Text;
            UniversalStorageV4.AppExt.UniStoreSimple.Storage.SetupSave();
            FrameworkStatic.SetupApp.Items.ProfileEnable = cbProfileEnable.IsChecked.Value;
            if ((configEnable & EnumConfigEnable.UserInfo) != EnumConfigEnable.None)
            {
                FrameworkStatic.SetupInfo.Items.Name = tbUserInfoName.Text;
                FrameworkStatic.SetupInfo.Items.Contact = tbUserInfoContact.Text;
                FrameworkStatic.SetupInfo.Items.Address = tbUserInfoAddress.Text;
            }
            // Setting DialogResult closes the window when it was opened with ShowDialog.
            this.DialogResult = true;
        }

        private void calendar1_DisplayModeChanged(object sender, CalendarModeChangedEventArgs e)
        {
            // Any switch to month or decade view is undone, so the calendar always offers a choice
            // of months within a year.
            if (calendar1.DisplayMode != CalendarMode.Year)
            {
                calendar1.DisplayMode = CalendarMode.Year;
            }
        }

        private void calendar1_DisplayDateChanged(object sender, CalendarDateChangedEventArgs e)
        {
            // AddedDate is nullable; in Year mode it holds the month the user moved to, and that
            // month becomes dateTimeAppEnd.
            if(e.AddedDate != null)
            {
                dateTimeAppEnd = (DateTime)e.AddedDate;
            }
        }

        private void bCodeAndPassValid_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
