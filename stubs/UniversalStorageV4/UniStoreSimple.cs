// Replacement for the maker's UniversalStorageV4 library, which no registry serves: only the
// members FrameworkClasses calls. The storage keeps its one global setting, the folder of its
// XML database, in an XML file of the setup folder.
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace UniversalStorageV4.AppExt
{
    public static class UniStoreSimple
    {
        /// <summary>
        /// Folder of the storage's setup file.
        /// </summary>
        public static string PathSetup;

        /// <summary>
        /// Database folder used until another one is set.
        /// </summary>
        public static string PathDataDefault;

        public static UniStore Storage { get; private set; }

        /// <summary>
        /// Creates the storage and reads its setup from PathSetup.
        /// </summary>
        public static void Init()
        {
            Storage = new UniStore();
            Storage.SetupLoad();
        }
    }

    public class UniStoreSetupGlobal
    {
        public string xmlDatabaseDir;
    }

    public class UniStore
    {
        private const string SetupFileName = "UniStoreSetup.xml";

        public Window Owner { get; set; }

        public UniStoreSetupGlobal SetupGlobal { get; private set; } = new UniStoreSetupGlobal() { xmlDatabaseDir = UniStoreSimple.PathDataDefault };

        private string SetupFile => Path.Combine(UniStoreSimple.PathSetup, SetupFileName);

        internal void SetupLoad()
        {
            if (!File.Exists(SetupFile)) return;
            using (FileStream stream = File.OpenRead(SetupFile))
            {
                SetupGlobal = (UniStoreSetupGlobal)new XmlSerializer(typeof(UniStoreSetupGlobal)).Deserialize(stream);
            }
        }

        public void SetupSave()
        {
            Directory.CreateDirectory(UniStoreSimple.PathSetup);
            using (FileStream stream = File.Create(SetupFile))
            {
                new XmlSerializer(typeof(UniStoreSetupGlobal)).Serialize(stream, SetupGlobal);
            }
        }

        /// <summary>
        /// A small modal window to set the database folder; OK saves it.
        /// </summary>
        public void Configure()
        {
            TextBox textBoxDir = new TextBox() { Text = SetupGlobal.xmlDatabaseDir, Margin = new Thickness(6) };
            Button buttonOK = new Button() { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(6), HorizontalAlignment = HorizontalAlignment.Right };
            StackPanel stackPanel = new StackPanel();
            stackPanel.Children.Add(new Label() { Content = "Adresář úložiště:" });
            stackPanel.Children.Add(textBoxDir);
            stackPanel.Children.Add(buttonOK);
            Window window = new Window() { Title = "Úložiště", Content = stackPanel, Width = 450, SizeToContent = SizeToContent.Height, Owner = Owner, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            buttonOK.Click += (sender, e) => { window.DialogResult = true; };
            if (window.ShowDialog() == true)
            {
                SetupGlobal.xmlDatabaseDir = textBoxDir.Text;
                SetupSave();
            }
        }
    }
}
