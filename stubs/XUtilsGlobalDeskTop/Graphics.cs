// Replacement for the maker's XUtils library (not served by any registry): brushes.
using System.Windows.Media;

namespace XUtils.Graphics
{
    public static class Brushes
    {
        public static SolidColorBrush GetSolidColorBrush(Color color)
        {
            return new SolidColorBrush(color);
        }
    }
}
