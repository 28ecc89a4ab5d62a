// Replacement for the maker's XUtils library (not served by any registry): user types and the
// licence check. The check here is a stand-in: it never activates, decodes nothing and makes no
// key or code, so the user always stays of type None.
using System.Text;
using System.Windows;
using System.Windows.Controls;
using XUtils.Infos;

namespace XUtils.Security
{
    public static class UserIdentAndPsw
    {
        /// <summary>
        /// User types in rising order of rights; code compares them with &lt; and &gt;=.
        /// </summary>
        public enum EnumUserType { None, UserMajor, Devel }

        [System.Flags]
        public enum EnumAddGroups { None = 0 }

        /// <summary>
        /// Keeps only the digits and/or the letters of text; null gives an empty string.
        /// </summary>
        public static string GetOnlyValidItems(string text, bool digits, bool letters)
        {
            if (text == null) return string.Empty;
            StringBuilder result = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if ((digits && char.IsDigit(c)) || (letters && char.IsLetter(c))) result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// The part of the password before its first '-' (all of it without one); null gives an
        /// empty string.
        /// </summary>
        public static string GetUserPswFirstPart(string psw)
        {
            if (psw == null) return string.Empty;
            int pos = psw.IndexOf('-');
            return pos < 0 ? psw : psw.Substring(0, pos);
        }

        /// <summary>
        /// Stand-in: no password is decoded here, so no validity date is ever known.
        /// </summary>
        public static System.DateTime? ValidTimeTo(string psw)
        {
            return null;
        }
    }

    /// <summary>
    /// Stand-in for the program's activation (licence check): it never activates.
    /// </summary>
    public static class AppActivationUtils
    {
        public enum EnumActivationEvent { NotActivated }

        public delegate void DelegateActivationEvent(EnumActivationEvent activationEvent);

        public static event DelegateActivationEvent OnActivatonEvent;

        /// <summary>
        /// Folder of the program's setup.
        /// </summary>
        public static string SetupDirectory { get; set; }

        /// <summary>
        /// Stand-in for the licence check: the user stays of type None without any groups and
        /// NotActivated is raised.
        /// </summary>
        public static void Check()
        {
            InfoUserStatic.Info.UserType = UserIdentAndPsw.EnumUserType.None;
            InfoUserStatic.Info.ExtraGroups = UserIdentAndPsw.EnumAddGroups.None;
            InfoUserStatic.Info.ExpermGroups = UserIdentAndPsw.EnumAddGroups.None;

            OnActivatonEvent?.Invoke(EnumActivationEvent.NotActivated);
        }
    }

    /// <summary>
    /// Stand-in for the activation page: it only says that activation is not available.
    /// </summary>
    public class UCAppActivation : UserControl
    {
        public UCAppActivation()
        {
            Content = new TextBlock()
            {
                Text = "Aktivace aplikace není v této verzi k dispozici.",
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(6),
            };
        }
    }
}
