// Replacement for the maker's XUtils library (not served by any registry): reading the WPF
// resources of an assembly.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Xml.Serialization;

namespace XUtils.Resources
{
    public static class ResourceHelper
    {
        /// <summary>
        /// Reads the WPF Resource at path of the assembly assemblyShortName and deserialises it
        /// as XML.
        /// </summary>
        public static T GetXmlFileAsClass<T>(string path, string assemblyShortName)
        {
            StreamResourceInfo info = Application.GetResourceStream(PackUri(path, assemblyShortName));
            if (info == null) return default(T);

            using (info.Stream)
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(info.Stream);
            }
        }

        /// <summary>
        /// An image of the WPF Resource at path of assembly (the calling assembly when null).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BitmapImage GetBitmapImage(string path, Assembly assembly = null)
        {
            if (assembly == null) assembly = Assembly.GetCallingAssembly();
            return new BitmapImage(PackUri(path, assembly.GetName().Name));
        }

        private static Uri PackUri(string path, string assemblyShortName)
        {
            return new Uri("pack://application:,,,/" + assemblyShortName + ";component/" + path.TrimStart('/'), UriKind.Absolute);
        }
    }
}
