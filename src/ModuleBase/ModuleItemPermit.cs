/*
 * Plain data classes that describe what a module screen shows. Each item carries a required user
 * type and an enabled state from its base. A group holds a name and a list of items. The item
 * kinds add text, block markers, images or a line, each with default sizes and a default black
 * colour where it has one.
 */
using FrameworkClasses.Common;
using XUtils.Infos;
using System.Collections.Generic;
using XUtils.Security;
using System.Windows.Media;

namespace FrameworkClasses.ModuleBase
{
    public class ModuleItemPermit
    {
        public UserIdentAndPsw.EnumUserType requestUserType;
        public FrameworkConstsBase.EnumTaskEnabled enabled;
    }

    public class ModuleGroup : ModuleItemPermit
    {
        public string name = string.Empty;
        public List<ModuleItem> items = new List<ModuleItem>();
    }

    public class ModuleItem : ModuleItemPermit
    {
        public bool spaceAfter;
    }

    public class ModuleItemText : ModuleItem
    {
        /// <summary>
        /// Several strings per text item. The default font size of 20 applies unless the caller
        /// sets one.
        /// </summary>
        public string[] texts;
        public int fontSize = 20;
        public Color color = System.Windows.Media.Colors.Black;
    }

    public class ModuleItemBlock : ModuleItem
    {
        public enum EnumBlock { None, BeginVer, BeginHor, End };
        public EnumBlock block = EnumBlock.None;
    }

    public class ModuleItemImage : ModuleItem
    {
        public string[] names;
        public int width = 320;
        public int height = 240;
    }

    public class ModuleItemLine : ModuleItem
    {
        public int width = 100;
        public int StrokeThickness = 5;
        public Color color = System.Windows.Media.Colors.Black;
    }
}
