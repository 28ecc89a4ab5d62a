using System.Collections.Generic;
using FrameworkClasses.Common.FrameworkConstants;
using XUtils.Infos;
using XUtils.Security;

namespace FrameworkClasses.Common
{
    /// <summary>
    /// Paths and language the program hands to the framework.
    /// </summary>
    public class AppConfigMain
    {
        public string appFilesSetupPath;
        public string appFilesDataPath;
        public string appLanguageActual;
    }

    /// <summary>
    /// The program's main config, an XML resource of the program. Text and manual names are
    /// symbolic data paths ("Type:file") without language and extension.
    /// </summary>
    public class ConfigMain
    {
        public InfoApp App = new InfoApp();
        public List<InfoAuthor> Autors = new List<InfoAuthor>();

        public string frameworkTextsFile;
        public string moduleTextsFile;
        public string graphicsThemeDirAndFile;
        /// <summary>
        /// Further text tables: key is the table ident, value the file.
        /// </summary>
        public List<XUtils.Classes.KeyValuePair> othersTexts = new List<XUtils.Classes.KeyValuePair>();

        public EnumCommunWithServer settingsServer;
        public EnumSettingCodeAndPsw settingsCodeAndPsw;

        public string manualName;
        /// <summary>
        /// Lines that replace ###AppTextTasks### in text items.
        /// </summary>
        public List<string> appTextTasks = new List<string>();

        public List<ConfigMainExItem> exItems = new List<ConfigMainExItem>();
        public List<ConfigMainEnItem> enItems = new List<ConfigMainEnItem>();
    }

    /// <summary>
    /// An extra group holding one text item, added to a section (created when missing).
    /// </summary>
    public class ConfigMainExItem
    {
        public enum EnumPos { None, First, Last }

        public string section;
        public string group;
        public string text;
        public EnumPos posSection;
        public EnumPos posGroup;
    }

    /// <summary>
    /// Enables the menu items whose Ident is UserIdent for users of at least UserType who are in
    /// the given groups.
    /// </summary>
    public class ConfigMainEnItem
    {
        public string UserIdent;
        public UserIdentAndPsw.EnumUserType UserType;
        public UserIdentAndPsw.EnumAddGroups ExtraGroup;
        public UserIdentAndPsw.EnumAddGroups ExpermGroup;
    }
}
