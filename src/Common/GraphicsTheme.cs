using System.Collections.Generic;
using System.Windows.Media;

namespace FrameworkClasses.Common
{
    /// <summary>
    /// Named colours of the screen areas, read from an XML file of the data folder: key is the
    /// brush name (e.g. "BrushTasks"), value a colour as XAML writes it (e.g. "#FFE0E0E0").
    /// </summary>
    public class GraphicsTheme
    {
        public List<XUtils.Classes.KeyValuePair> colors = new List<XUtils.Classes.KeyValuePair>();

        private Dictionary<string, Brush> brushes = new Dictionary<string, Brush>();

        public void Init()
        {
            brushes.Clear();
            foreach (XUtils.Classes.KeyValuePair item in colors)
            {
                brushes[item.key] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(item.value));
            }
        }

        /// <summary>
        /// The brush of that name, null for a name the theme lacks.
        /// </summary>
        public Brush GetBrush(string name)
        {
            Brush brush;
            return brushes.TryGetValue(name, out brush) ? brush : null;
        }
    }
}
