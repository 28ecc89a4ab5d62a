// Replacement for the maker's XUtils library (not served by any registry): objects to XML text
// and back.
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace XUtils.Xml
{
    public static class XmlSerialization
    {
        [Flags]
        public enum EnumParams { None = 0, CommentSuspend = 1 }

        /// <summary>
        /// The object of the XML text; null (default) for null or unparsable text.
        /// </summary>
        public static T XmlStringToClass<T>(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml)) return default(T);
            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return default(T);
            }
        }

        /// <summary>
        /// The XML text of obj (UTF-8 declaration, indented). Without CommentSuspend a comment
        /// naming the type comes before the root element.
        /// </summary>
        public static string ClassToXmlString<T>(T obj, EnumParams prms)
        {
            UTF8Encoding utf8 = new UTF8Encoding(false);
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings() { Encoding = utf8, Indent = true }))
                {
                    writer.WriteStartDocument();
                    if ((prms & EnumParams.CommentSuspend) == 0) writer.WriteComment(" " + typeof(T).FullName + " ");
                    new XmlSerializer(typeof(T)).Serialize(writer, obj);
                }
                return utf8.GetString(stream.ToArray());
            }
        }
    }
}
