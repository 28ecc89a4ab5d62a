// Replacement for the maker's XUtils library (not served by any registry): information about the
// program, its user and its authors, written from the framework's calls.
using System.Collections.Generic;
using XUtils.Security;

namespace XUtils.Infos
{
    #region Program
    /// <summary>
    /// Information about the program; read as the element "App" of the program's config XML.
    /// </summary>
    public class InfoApp
    {
        public InfoAppBase Base { get; set; } = new InfoAppBase();
        public InfoAppDesc Desc { get; set; } = new InfoAppDesc();
        public InfoAppExt Ext { get; set; } = new InfoAppExt();

        /// <summary>
        /// Copies every value that is set (non-empty) in other; the rest stays as it is.
        /// </summary>
        public void From(InfoApp other)
        {
            if (other == null) return;

            Base.AppNameShort = Pick(other.Base.AppNameShort, Base.AppNameShort);
            Base.AppIdent = Pick(other.Base.AppIdent, Base.AppIdent);
            Base.ProgVer = Pick(other.Base.ProgVer, Base.ProgVer);
            Base.ProjName = Pick(other.Base.ProjName, Base.ProjName);
            Base.System = Pick(other.Base.System, Base.System);
            Base.Language = Pick(other.Base.Language, Base.Language);

            Desc.Full = Pick(other.Desc.Full, Desc.Full);
            Desc.Short = Pick(other.Desc.Short, Desc.Short);
            Desc.Info = Pick(other.Desc.Info, Desc.Info);

            Ext.ProgName = Pick(other.Ext.ProgName, Ext.ProgName);
        }

        private static string Pick(string newValue, string oldValue)
        {
            return string.IsNullOrEmpty(newValue) ? oldValue : newValue;
        }
    }

    public class InfoAppBase
    {
        public string AppNameShort { get; set; } = string.Empty;
        public string AppIdent { get; set; } = string.Empty;
        public string ProgVer { get; set; } = string.Empty;
        public string ProjName { get; set; } = string.Empty;
        public string System { get; set; } = string.Empty;
        public string Language { get; set; } = string.Empty;
    }

    public class InfoAppDesc
    {
        public string Full { get; set; } = string.Empty;
        public string Short { get; set; } = string.Empty;
        public string Info { get; set; } = string.Empty;
    }

    public class InfoAppExt
    {
        public string ProgName { get; set; } = string.Empty;
    }

    public static class InfoAppStatic
    {
        public static InfoApp Info { get; set; } = new InfoApp();
    }
    #endregion

    #region User
    /// <summary>
    /// The user of the program and his rights.
    /// </summary>
    public class InfoUser
    {
        public string Ident { get; set; } = string.Empty;
        public string Psw { get; set; } = string.Empty;
        public string TargetArea { get; set; } = string.Empty;
        public string TargetLocation { get; set; } = string.Empty;
        public UserIdentAndPsw.EnumUserType UserType { get; set; } = UserIdentAndPsw.EnumUserType.None;
        public UserIdentAndPsw.EnumAddGroups ExtraGroups { get; set; } = UserIdentAndPsw.EnumAddGroups.None;
        public UserIdentAndPsw.EnumAddGroups ExpermGroups { get; set; } = UserIdentAndPsw.EnumAddGroups.None;
    }

    public static class InfoUserStatic
    {
        public static InfoUser Info { get; set; } = new InfoUser();
    }
    #endregion

    #region Authors
    public class InfoAuthor
    {
        public string Header { get; set; }
        public string Info { get; set; }
        public string Name { get; set; }
        public string Contact { get; set; }
        public string Address { get; set; }
        public string Note { get; set; }
    }

    public static class InfoAuthorsStatic
    {
        public static List<InfoAuthor> Infos { get; } = new List<InfoAuthor>();
    }
    #endregion
}
