// A stand-in for the Infragistics controls, which no registry serves: walks WPF's visual tree.
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows
{
    public static class Utilities
    {
        /// <summary>
        /// Returns the first visual descendant of the type, depth first; with allowSubclass false
        /// only the exact type matches.
        /// </summary>
        public static DependencyObject GetDescendantFromType(DependencyObject element, Type type, bool allowSubclass)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                DependencyObject found = IsOfType(child, type, allowSubclass) ? child : GetDescendantFromType(child, type, allowSubclass);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Returns the nearest visual ancestor of the type.
        /// </summary>
        public static DependencyObject GetAncestorFromType(DependencyObject element, Type type, bool allowSubclass)
        {
            for (DependencyObject parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (IsOfType(parent, type, allowSubclass)) return parent;
            }
            return null;
        }

        static bool IsOfType(DependencyObject element, Type type, bool allowSubclass)
        {
            return allowSubclass ? type.IsInstanceOfType(element) : element.GetType() == type;
        }
    }
}
