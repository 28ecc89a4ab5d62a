// Replacement for the maker's XUtils library (not served by any registry): a setup kept as one
// XML file.
using System;
using System.IO;
using System.Xml.Serialization;

namespace XUtils.Setup
{
    /// <summary>
    /// Items of type T kept in the XML file fileName in the folder InPath.
    /// </summary>
    public class SetupXml<T> where T : class, new()
    {
        private readonly string fileName;

        public SetupXml(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Folder of the setup file.
        /// </summary>
        public string InPath { get; set; }

        public T Items { get; set; } = new T();

        private string FilePath
        {
            get { return Path.Combine(InPath ?? string.Empty, fileName); }
        }

        /// <summary>
        /// Reads the items; a missing or unreadable file leaves them as they are.
        /// </summary>
        public void Load()
        {
            if (!File.Exists(FilePath)) return;
            try
            {
                using (FileStream stream = File.OpenRead(FilePath))
                {
                    if (new XmlSerializer(typeof(T)).Deserialize(stream) is T items) Items = items;
                }
            }
            catch (InvalidOperationException) { }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        /// <summary>
        /// Writes the items, creating the folder first.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(InPath)) Directory.CreateDirectory(InPath);
            using (FileStream stream = File.Create(FilePath))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, Items);
            }
        }
    }
}
