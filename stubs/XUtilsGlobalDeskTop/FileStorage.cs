// Replacement for the maker's XUtils library (not served by any registry): storages of text and
// XML files. FileStorageLocal works on real files below a folder. FileStorageServer is a plain
// stand-in for the maker's file server: no network, it keeps its files in a folder on this
// machine.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using XUtils.Xml;

namespace XUtils.FileStorage
{
    public interface IFileStorage
    {
        /// <summary>
        /// Password of the storage.
        /// </summary>
        string Pswd { get; set; }

        /// <summary>
        /// Texts of the files in their order; null for a missing file.
        /// </summary>
        Task<string[]> LoadFilesAsText(string[] files);

        /// <summary>
        /// Text of the file; null when it is missing.
        /// </summary>
        Task<string> LoadFileAsText(string dir, string file);

        /// <summary>
        /// Object of the XML file; null (default) when it is missing or unparsable.
        /// </summary>
        Task<T> LoadFileAsXmlClass<T>(string dir, string file);

        Task StoreFileAsText(string dir, string file, string text);

        Task StoreFileAsXmlClass<T>(string dir, string file, T data);
    }

    /// <summary>
    /// Files below a root folder; all paths are relative to it. The file work is done at the call
    /// and the tasks come back completed, so a start-up chain of awaited loads has finished before
    /// the window is shown.
    /// </summary>
    public class FileStorageLocal : IFileStorage
    {
        private static readonly UTF8Encoding utf8 = new UTF8Encoding(false);

        private readonly string rootFolder;

        public FileStorageLocal(string rootFolder)
        {
            this.rootFolder = rootFolder ?? string.Empty;
        }

        /// <summary>
        /// Kept for the callers; nothing is encoded or decoded with it.
        /// </summary>
        public string Pswd { get; set; }

        public Task<string[]> LoadFilesAsText(string[] files)
        {
            return Task.FromResult(files.Select(file => ReadText(FullPath(string.Empty, file))).ToArray());
        }

        public Task<string> LoadFileAsText(string dir, string file)
        {
            return Task.FromResult(ReadText(FullPath(dir, file)));
        }

        public async Task<T> LoadFileAsXmlClass<T>(string dir, string file)
        {
            string text = await LoadFileAsText(dir, file);
            return XmlSerialization.XmlStringToClass<T>(text);
        }

        public Task StoreFileAsText(string dir, string file, string text)
        {
            WriteText(FullPath(dir, file), text);
            return Task.CompletedTask;
        }

        public Task StoreFileAsXmlClass<T>(string dir, string file, T data)
        {
            string text = XmlSerialization.ClassToXmlString(data, XmlSerialization.EnumParams.CommentSuspend);
            return StoreFileAsText(dir, file, text);
        }

        /// <summary>
        /// Full path of file in dir below the root; null when no file is named. Leading '/' and
        /// '\' are dropped, so a dir or file such as "//a/b" stays below the root.
        /// </summary>
        private string FullPath(string dir, string file)
        {
            if (string.IsNullOrEmpty(file)) return null;
            return Path.Combine(rootFolder, (dir ?? string.Empty).TrimStart('/', '\\'), file.TrimStart('/', '\\'));
        }

        private static string ReadText(string path)
        {
            if (path == null || !File.Exists(path)) return null;
            try
            {
                return File.ReadAllText(path, Encoding.UTF8);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
        }

        private static void WriteText(string path, string text)
        {
            if (path == null) throw new ArgumentException("No file name given.");
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            File.WriteAllText(path, text ?? string.Empty, utf8);
        }
    }

    /// <summary>
    /// Stand-in for the maker's file server: no network is used; url and script are not used and
    /// the files are kept in the folder ServerStore/dir beside the program. The server's dirs are
    /// relative to its root, so each is kept below that folder, even with a leading '/'.
    /// </summary>
    public class FileStorageServer : FileStorageLocal
    {
        public FileStorageServer(string url, string dir, string script)
            : base(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerStore", dir ?? string.Empty))
        {
        }
    }
}
