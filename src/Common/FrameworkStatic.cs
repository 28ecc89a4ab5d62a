using System.Collections.Generic;
using XUtils.Setup;
using XUtils.Windows;

namespace FrameworkClasses.Common
{
    /// <summary>
    /// The framework's setup files of the current profile. They hold defaults from the start and
    /// take the stored values on SetupLoad.
    /// </summary>
    public static class FrameworkStatic
    {
        public static SetupXml<SetupAppItems> SetupApp = new SetupXml<SetupAppItems>("SetupApp.xml");
        public static SetupXml<SupVisionInfo> SetupInfo = new SetupXml<SupVisionInfo>("SetupInfo.xml");
        public static SetupXml<SetupMonitorItems> SetupMonitor = new SetupXml<SetupMonitorItems>("SetupMonitor.xml");

        public static void SetupPath(string folder)
        {
            SetupApp.InPath = folder;
            SetupInfo.InPath = folder;
            SetupMonitor.InPath = folder;
        }

        public static void SetupLoad()
        {
            SetupApp.Load();
            SetupInfo.Load();
            SetupMonitor.Load();
        }
    }

    public class SetupAppItems
    {
        public WindowPosition WindowPosition = new WindowPosition();
        public bool ProfileEnable;
    }

    /// <summary>
    /// Who supervises the user: name, contact and address.
    /// </summary>
    public class SupVisionInfo
    {
        public string Name;
        public string Contact;
        public string Address;
    }

    public class SetupMonitorItems
    {
        public string monitorType = string.Empty;
        public MonitorParams monitorParams = new MonitorParams() { firm = "Vlastni nastaveni", resWidth = 1920, resHeight = 1080, sizeWidth = 52.7f, sizeHeight = 29.6f };
        public int patientDistance = 60;
    }

    #region Monitor catalogue
    /// <summary>
    /// The monitor types of the catalogue (10MonitorConfig/MonitorsTypes.xml), each with the file
    /// of its models.
    /// </summary>
    public class MonitorsTypesAndFiles
    {
        public List<MonitorsType> monitorsFiles = new List<MonitorsType>();
    }

    public class MonitorsType
    {
        public string monitorsType;
        /// <summary>
        /// File name of the models, without extension.
        /// </summary>
        public string monitorsFile;
        [System.Xml.Serialization.XmlIgnore] public MonitorsParams monitorsParams;

        public override string ToString()
        {
            return monitorsType;
        }
    }

    public class MonitorsParams
    {
        public List<MonitorParams> Monitors = new List<MonitorParams>();
    }

    /// <summary>
    /// One monitor model: resolution in pixels and visible size in cm.
    /// </summary>
    public class MonitorParams
    {
        public string firm;
        public System.UInt16 resWidth;
        public System.UInt16 resHeight;
        public float sizeWidth;
        public float sizeHeight;
        [System.Xml.Serialization.XmlIgnore] public bool stored;

        public MonitorParams() { }

        public MonitorParams(MonitorParams monitorParams)
        {
            firm = monitorParams.firm;
            resWidth = monitorParams.resWidth;
            resHeight = monitorParams.resHeight;
            sizeWidth = monitorParams.sizeWidth;
            sizeHeight = monitorParams.sizeHeight;
            stored = monitorParams.stored;
        }

        public override string ToString()
        {
            return firm + " (" + resWidth + " x " + resHeight + " px, " + sizeWidth + " x " + sizeHeight + " cm)";
        }
    }
    #endregion
}
