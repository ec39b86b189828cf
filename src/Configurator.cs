/*
 * Binds seven user settings in three config sections, each read once when the object is
 * constructed. The plug-in stores the result in Instance, and other code reads the values through
 * it.
 */
using BepInEx.Configuration;

namespace Emblem
{
    public class Configurator
    {
        /// <summary>
        /// Null until the plug-in's Awake sets it, so reading a setting before then throws.
        /// </summary>
        public static Configurator Instance { get; set; }

        public ConfigEntry<bool> enableSubMenuColor;
        public ConfigEntry<string> subMenuColor;
        public ConfigEntry<bool> enableUseMenuColors;
        public ConfigEntry<string> menuFontColor;
        public ConfigEntry<string> menuRolloverFontColor;
        public ConfigEntry<string> menuRolloverBGColor;
        public ConfigEntry<bool> enableCustomMenuItem;

        public Configurator(ConfigFile config)
        {
            // A key missing from the file gives the default written here.
            enableSubMenuColor = config.Bind("Sub Menus", "enableSubMenuColor", true, "Recolour the main menu's sub-menus from subMenuColor");
            // Colours stay as hex text here, and nothing checks them when they are bound.
            subMenuColor = config.Bind("Sub Menus", "subMenuColor", "FF6A00", "Theme colour of the sub-menus, hex RRGGBB or RRGGBBAA");
            enableUseMenuColors = config.Bind("Menu Colors", "enableUseMenuColors", false, "Give the sub-menu buttons the menu colours below instead of the theme's");
            menuFontColor = config.Bind("Menu Colors", "menuFontColor", "FF6A00", "Button text colour");
            menuRolloverFontColor = config.Bind("Menu Colors", "menuRolloverFontColor", "000000", "Button text colour under the pointer");
            menuRolloverBGColor = config.Bind("Menu Colors", "menuRolloverBGColor", "FF6A00", "Button background colour under the pointer");
            enableCustomMenuItem = config.Bind("Custom Menu Item", "enableCustomMenuItem", false, "Recolour the custom menu panel too");
        }
    }
}
