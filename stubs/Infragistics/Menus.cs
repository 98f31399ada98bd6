// A stand-in for the Infragistics controls, which no registry serves: WPF's own context menu.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    public class XamContextMenu : ContextMenu
    {
    }

    public class XamMenuItem : MenuItem
    {
    }

    public class ContextMenuManager
    {
        ContextMenu contextMenu;
        internal FrameworkElement Element;

        /// <summary>
        /// The menu that the managed element shows, also when it is set after SetManager.
        /// </summary>
        public ContextMenu ContextMenu
        {
            get { return contextMenu; }
            set
            {
                contextMenu = value;
                if (Element != null) Element.ContextMenu = value;
            }
        }
    }

    public static class ContextMenuService
    {
        public static void SetManager(FrameworkElement element, ContextMenuManager manager)
        {
            manager.Element = element;
            element.ContextMenu = manager.ContextMenu;
        }
    }
}
