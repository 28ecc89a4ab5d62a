// Replacement for the maker's XUtils library (not served by any registry): tables of the
// program's texts, read from text files, and their use on controls.
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

namespace XUtils.Language
{
    /// <summary>
    /// Text tables, one per ident (e.g. "FW", "AP", a task's name).
    /// </summary>
    /// <remarks>
    /// Text file format:
    /// - UTF-8 lines; blank lines and lines starting with '#' are ignored.
    /// - A line [Name] starts the section of sub task Name; keys before any section belong to no
    ///   sub task (the common part).
    /// - key=text: split at the first '='; key and text are trimmed.
    /// - In text the two characters \n become a line break.
    /// Each line is trimmed before these checks; any other line is ignored, and a key given again
    /// in the same part replaces the earlier text.
    /// </remarks>
    public class LanguagesTexts
    {
        public enum EnumGetTextPrms { None, NoDefaultText }

        public static readonly LanguagesTexts texts = new LanguagesTexts();

        /// <summary>
        /// Texts of one file: the common part and the sections of the sub tasks.
        /// </summary>
        private class TextTable
        {
            public readonly Dictionary<string, string> Common = new Dictionary<string, string>();
            public readonly Dictionary<string, Dictionary<string, string>> Sections = new Dictionary<string, Dictionary<string, string>>();
        }

        private readonly Dictionary<string, TextTable> tables = new Dictionary<string, TextTable>();

        /// <summary>
        /// Parses a text file's content into the table of ident; null text gives an empty table.
        /// Adding an ident again replaces its table.
        /// </summary>
        public void Add(string ident, string text)
        {
            TextTable table = new TextTable();
            Dictionary<string, string> part = table.Common;

            if (text != null)
            {
                using (StringReader reader = new StringReader(text))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.Length == 0 || line[0] == '#') continue;

                        if (line[0] == '[' && line[line.Length - 1] == ']')
                        {
                            string section = line.Substring(1, line.Length - 2).Trim();
                            if (!table.Sections.TryGetValue(section, out part))
                            {
                                part = new Dictionary<string, string>();
                                table.Sections[section] = part;
                            }
                            continue;
                        }

                        int pos = line.IndexOf('=');
                        if (pos < 0) continue;
                        string key = line.Substring(0, pos).Trim();
                        if (key.Length == 0) continue;
                        part[key] = line.Substring(pos + 1).Trim().Replace("\\n", "\n");
                    }
                }
            }

            tables[ident] = table;
        }

        /// <summary>
        /// Looks key up in the table of ident: in the section of subTask when it is given, in the
        /// common part when it is null. Not found gives null with NoDefaultText, else
        /// defaultText or, without it, the key.
        /// </summary>
        public string GetText(string key, string ident, string subTask, string defaultText, EnumGetTextPrms prms)
        {
            string text = null;
            TextTable table;
            if (key != null && ident != null && tables.TryGetValue(ident, out table))
            {
                Dictionary<string, string> part = table.Common;
                if (subTask != null) table.Sections.TryGetValue(subTask, out part);
                if (part != null) part.TryGetValue(key, out text);
            }

            if (text != null) return text;
            if (prms == EnumGetTextPrms.NoDefaultText) return null;
            return defaultText ?? key;
        }

        /// <summary>
        /// Puts the text of prefix + control.Name into the Header (e.g. TabItem) or else the
        /// Content (e.g. Label, Button) of control; nothing changes when no text is found.
        /// </summary>
        public void ToControl(Control control, string prefix, string ident)
        {
            string text = GetText(prefix + control.Name, ident, null, null, EnumGetTextPrms.NoDefaultText);
            if (text == null) return;

            if (control is HeaderedContentControl headered)
            {
                headered.Header = text;
            }
            else if (control is ContentControl content)
            {
                content.Content = text;
            }
        }
    }
}
