using System;

namespace MelteBex.Components.EAAddinFramework.Addin.Menu
{
    /// <summary>Where a menu is shown; the names are EA's location strings.</summary>
    public enum MenuLocation
    {
        MainMenu = 0,
        TreeView = 1,
        Diagram = 2
    }

    /// <summary>EA's menu location constants, numbered as <see cref="MenuLocation"/>.</summary>
    public enum EAMenuLocation
    {
        MENU_LOCATION_MAINMENU = MenuLocation.MainMenu,
        MENU_LOCATION_TREEVIEW = MenuLocation.TreeView,
        MENU_LOCATION_DIAGRAM = MenuLocation.Diagram
    }

    /// <summary>State of a menu item; no Enabled flag means disabled.</summary>
    [Flags]
    public enum MenuStates
    {
        Disabled = 0,
        Enabled = 1,
        Checked = 2,
        MenuStateDisabled = Disabled,
        MenuStateEnabled = Enabled
    }

    /// <summary>The menu call as EA made it.</summary>
    public class MenuInfo
    {
        /// <summary>EA's location string: "MainMenu", "TreeView" or "Diagram".</summary>
        public string Location { get; set; }

        public string MenuName { get; set; }

        public string ItemName { get; set; }
    }

    public class MenuClickEventArgs(MenuInfo info) : EventArgs
    {
        public MenuInfo Info { get; } = info;
    }

    public class PluginMenuStateEventArgs(MenuInfo info) : EventArgs
    {
        public MenuInfo Info { get; } = info;

        public MenuStates State { get; set; } = MenuStates.Enabled;
    }
}
