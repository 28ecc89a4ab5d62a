using System.Collections.Generic;
using System.Windows.Media;
using System.Xml.Serialization;
using FrameworkClasses.ModuleBase;

namespace FrameworkClasses.Common
{
    /// <summary>
    /// The menu of the program, an XML resource of the program: sections of groups of blocks of
    /// items. Names are text keys of the "AP" table.
    /// </summary>
    public class FrmModuleTasksConfig
    {
        public List<FrmSection> sections = new List<FrmSection>();
    }

    public class FrmSection
    {
        public string Name;
        public string Ident;
        public List<FrmGroup> groups = new List<FrmGroup>();
    }

    public class FrmGroup
    {
        public string Name;
        public string Ident;
        public bool Enable = true;
        public bool Hide;
        public List<FrmBlock> blocks = new List<FrmBlock>();
    }

    public class FrmBlock
    {
        public string Name;
        public string Ident;
        public bool Enable = true;
        public bool Hide;
        public int FontSize = 20;
        public Color color = Colors.Black;

        [XmlArrayItem("Task", typeof(FrmTaskConfig))]
        [XmlArrayItem("Text", typeof(FrmTextConfig))]
        [XmlArrayItem("Ref", typeof(FrmRefConfig))]
        public List<FrmItemBase> tasks;
    }

    public class FrmItemBase
    {
        public string Ident;
        public bool Enable = true;
        public bool Hide;
    }

    /// <summary>
    /// A task button. Class is the task's full type name, optionally with a "-suffix".
    /// </summary>
    public class FrmTaskConfig : FrmItemBase
    {
        public string Class;
        public string SubTask;
        public string Texts;
        public string Manual;

        /// <summary>
        /// Filled by ModuleMainBase.Init from the class's TaskEntries.
        /// </summary>
        [XmlIgnore] public List<TaskEntry> moduleItems;
    }

    /// <summary>
    /// A text shown in the group: a XAML flow document file from the data folder.
    /// </summary>
    public class FrmTextConfig : FrmItemBase
    {
        public string File;
    }

    /// <summary>
    /// A button that opens a document of the data folder.
    /// </summary>
    public class FrmRefConfig : FrmItemBase
    {
        public string Text;
        public string File;
    }
}
