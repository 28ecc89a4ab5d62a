// Replacement for the maker's XUtils library (not served by any registry): finding named
// elements of a control.
using System.Windows;

namespace XUtils.Others
{
    public static class GUIComponents
    {
        /// <summary>
        /// The first element of type T named name below parent, searched depth first in the
        /// logical tree, so it works on a control that is not loaded yet; null when none.
        /// </summary>
        public static T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                if (!(child is DependencyObject childObject)) continue;
                if (childObject is T found && childObject is FrameworkElement element && element.Name == name) return found;

                T inner = FindVisualChildByName<T>(childObject, name);
                if (inner != null) return inner;
            }
            return null;
        }
    }
}
