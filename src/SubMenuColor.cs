/*
 * Recolors the menu's sub-panels (host settings, save files, leaderboard, lobby list, dialogs,
 * credits, news, settings and an optional custom panel) from one configured theme color.
 * RecolorSubMenus is the entry point: it parses the theme color, InitializeThemeColors derives a
 * palette from it, ApplyColors pushes that palette onto scene objects, and the instance is then
 * registered with DynamicColorManager. Each target is a UIPath constant that PathFinder resolves
 * at call time. A failed lookup is logged through LogWarden and that target is skipped. Button
 * colors change through onClick listeners and EventTrigger entries: HoverButton captures its
 * colors when it is called, while ToggleButton reads ButtonHoverBG, ButtonHoverText and
 * ButtonRegText each time it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Emblem;
using System.Linq;
using UnityEngine.EventSystems;

public partial class SubMenuColor
{
    /// <summary>
    /// Names one scene object by hierarchy path, the component type expected on it, and which match
    /// to use when several objects share that path.
    /// </summary>
    public struct UIPath
    {
        /// <summary>
        /// Hierarchy path handed to PathFinder.Probe or ProbeAll. HandleSaveButtons and
        /// AttachToggleHandlerToAll also build UIPaths from a bare button name.
        /// </summary>
        public string Path;
        /// <summary>
        /// SetColor picks the component by what the object carries, so there this type only appears
        /// in its error message. RecolorChildObjects and SetColorOnButtonClick do pass it on.
        /// </summary>
        public Type ComponentType;
        /// <summary>
        /// Zero-based position among the ProbeAll matches. Only SetColor and SetColorOnButtonClick
        /// read it; Probe-based methods ignore it.
        /// </summary>
        public int Index;

        /// <summary>
        /// Index defaults to 0, the first match, which covers every constant here except the three
        /// borders built with 1.
        /// </summary>
        public UIPath(string path, Type componentType, int index = 0)
        {
            Path = path;
            ComponentType = componentType;
            Index = index;
        }
    }

    /// <summary>
    /// Full path from the canvas root, unlike the other paths, which start at MenuContainer. Only
    /// SetupHostButton uses it, to hook save-file highlighting onto the host button.
    /// </summary>
    private static readonly UIPath HOST_BUTTON = new("Canvas/MenuContainer/MainButtons/HostButton/", typeof(Button));
    // LAN, ONLINE, CREWCOUNT
    private static readonly UIPath HOST_BG = new("MenuContainer/LobbyHostSettings/Image", typeof(Image));
    /// <summary>
    /// The HOST_ constants cover the host-settings panel. The pairs that share a path (Public,
    /// Private, AllowRemote, Local) differ only in type: the Button entry feeds the toggle handlers
    /// and the Image entry feeds SetColor.
    /// </summary>
    private static readonly UIPath HOST_PANEL_BG = new("MenuContainer/LobbyHostSettings/HostSettingsContainer", typeof(Image));
    private static readonly UIPath HOST_BORDER = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/Image", typeof(Image));
    private static readonly UIPath HOST_LAN_TITLE = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/LANOptions/Header", typeof(TMP_Text));
    private static readonly UIPath HOST_ONLINE_TITLE = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/EnterAName", typeof(TMP_Text));
    private static readonly UIPath HOST_ONLINE_INPUT_BG = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/ServerNameField", typeof(Image));
    /// <summary>
    /// ApplyColors first paints this Image with Background4 through its _BG twin.
    /// HandleToggleButtons runs later and sets it to ButtonHoverBG or clear, so the toggle color is
    /// the one that shows.
    /// </summary>
    private static readonly UIPath HOST_ONLINE_PUBLIC = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/Public", typeof(Button));
    private static readonly UIPath HOST_ONLINE_PUBLIC_BG = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/Public", typeof(Image));
    private static readonly UIPath HOST_ONLINE_PRIVATE = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/Private", typeof(Button));
    private static readonly UIPath HOST_ONLINE_PRIVATE_BG = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/Private", typeof(Image));
    private static readonly UIPath HOST_LAN_REMOTE = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/LANOptions/AllowRemote", typeof(Button));
    private static readonly UIPath HOST_LAN_REMOTE_BG = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/LANOptions/AllowRemote", typeof(Image));
    private static readonly UIPath HOST_LAN_LOCAL = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/LANOptions/Local", typeof(Button));
    private static readonly UIPath HOST_LAN_LOCAL_BG = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/LANOptions/Local", typeof(Image));
    private static readonly UIPath HOST_ONLINE_TAG_BORDER = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/ServerTagInputField", typeof(Image));
    private static readonly UIPath HOST_ONLINE_TAG_PLACE = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/ServerTagInputField/Text Area/Placeholder", typeof(TMP_Text));
    private static readonly UIPath HOST_ONLINE_TAG_TEXT = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/ServerTagInputField/Text Area/Text", typeof(TMP_Text));
    private static readonly UIPath HOST_CONFIRM = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/Confirm", typeof(Button));
    private static readonly UIPath HOST_BACK = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/Back", typeof(Button));
    private static readonly UIPath HOST_DESC = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/PrivatePublicDescription", typeof(TMP_Text));

    // MORE COMPANY
    private static readonly UIPath CREWCOUNT_TITLE = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/CrewCountField(Clone)/Text (TMP)", typeof(TMP_Text));
    /// <summary>
    /// The crew-count paths contain "(Clone)" because they match instantiated copies. ApplyColors
    /// and RecolorCosmoButton only touch them when PluginFinder.MoreCompany is set.
    /// </summary>
    private static readonly UIPath CREWCOUNT_INPUT_BG = new("MenuContainer/LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/CrewCountField(Clone)", typeof(Image));
    /// <summary>
    /// This path starts at an overlay object rather than MenuContainer. RecolorCosmoButton
    /// reapplies Highlight to it on its own.
    /// </summary>
    private static readonly UIPath COSMO_BUTTON = new("TestOverlay(Clone)/Canvas/GlobalScale/ActivateButton", typeof(Image));

    // SAVEFILES
    private static readonly UIPath FILE_PANEL_BG = new("MenuContainer/LobbyHostSettings/FilesPanel", typeof(Image));
    /// <summary>
    /// Save-file panel pieces. They are always colored, whatever the PluginFinder.BetterSaves flag
    /// says.
    /// </summary>
    private static readonly UIPath FILE_BORDER = new("MenuContainer/LobbyHostSettings/FilesPanel/Outline", typeof(Image));
    private static readonly UIPath FILE_TITLE = new("MenuContainer/LobbyHostSettings/FilesPanel/EnterAName", typeof(TMP_Text));
    private static readonly UIPath FILE_TIP = new("MenuContainer/LobbyHostSettings/FilesPanel/ChallengeMoonButton/TipText", typeof(TMP_Text));
    private static readonly UIPath FILE_DARK = new("MenuContainer/LobbyHostSettings/FilesPanel/Darken", typeof(Image));
    // IMAGES
    private static readonly UIPath FILES_BUTTON = new("MenuContainer/LobbyHostSettings/FilesPanel", typeof(TMP_Text));
    /// <summary>
    /// FILES_BUTTON and FILES_IMAGES share the FilesPanel path. HandleSaveButtons uses FILES_BUTTON
    /// only for its path. RecolorChildObjects uses FILES_IMAGES's Image type to fetch each
    /// DeleteButton's Graphic.
    /// </summary>
    private static readonly UIPath FILES_IMAGES = new("MenuContainer/LobbyHostSettings/FilesPanel", typeof(Image));

    // LEADERBOARD
    private static readonly UIPath LEAD_BORDER = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel", typeof(Image)); // outline
    /// <summary>
    /// The leaderboard buttons below go through HoverButton, which needs a Button, an Image and a
    /// child "Text (TMP)" on the object itself. If any of these is missing, the button is logged
    /// and left unchanged.
    /// </summary>
    private static readonly UIPath LEAD_TITLE = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/ListHeader", typeof(TMP_Text));
    private static readonly UIPath LEAD_REFRESH = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/RefreshButton", typeof(Button));
    private static readonly UIPath LEAD_BACK = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/Back", typeof(Button));
    private static readonly UIPath LEAD_REMOVE = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/RemoveScore", typeof(Button));
    private static readonly UIPath LEAD_PLAY = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Retry", typeof(Button));
    private static readonly UIPath LEAD_SCROLL_BAR = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Scroll View/Scrollbar Vertical", typeof(Image));
    /// <summary>
    /// Same path as LEAD_SCROLL_BAR. The Image entry gets ScrollBarColor through SetColor, and this
    /// Scrollbar entry goes to UpdateScrollbarColors.
    /// </summary>
    private static readonly UIPath LEAD_SCROLL_HANDLE = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Scroll View/Scrollbar Vertical", typeof(Scrollbar));
    private static readonly UIPath LEAD_DROP = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown", typeof(TMP_Dropdown));
    private static readonly UIPath LEAD_DROP_TEXT = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown/Label", typeof(TMP_Text));
    private static readonly UIPath LEAD_DROP_ARROW = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown/Arrow", typeof(Image));
    private static readonly UIPath LEAD_DROP_BG = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown/Template", typeof(Image));
    private static readonly UIPath LEAD_DROP_ITEM_BG = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown/Template/Viewport/Content/Item/Item Background", typeof(Image));
    private static readonly UIPath LEAD_DROP_ITEM_CHECK = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown/Template/Viewport/Content/Item/Item Checkmark", typeof(Image));
    private static readonly UIPath LEAD_DROP_ITEM_TEXT = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown/Template/Viewport/Content/Item/Item Label", typeof(Image));
    private static readonly UIPath LEAD_DROP_ITEM_TOGGLE = new("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Dropdown/Template/Viewport/Content/Item", typeof(Toggle));

    // LOBBY LIST
    private static readonly UIPath LOBBY_BG = new("MenuContainer/LobbyList/LobbyBackground", typeof(Image));
    /// <summary>
    /// Lobby list panel. LOBBY_REFRESH and the two LOBBYCOMPAT_ entries are alternatives:
    /// ApplyColors picks one branch based on PluginFinder.LobbyCompat.
    /// </summary>
    private static readonly UIPath LOBBY_TITLE = new("MenuContainer/LobbyList/ListPanel/ListHeader", typeof(TMP_Text));
    private static readonly UIPath LOBBY_PANEL_BG = new("MenuContainer/LobbyList/ListPanel/Scroll View", typeof(Image));
    private static readonly UIPath LOBBY_BORDER = new("MenuContainer/LobbyList/ListPanel", typeof(Image)); // outline
    private static readonly UIPath LOBBY_REFRESH = new("MenuContainer/LobbyList/ListPanel/RefreshButton", typeof(Button)); // lobbycompat doesnt use this rollover effect
    /// <summary>
    /// The cloned highlight is colored through a delayed action in ApplyColors. The plain
    /// SelectionHighlight below is colored immediately.
    /// </summary>
    private static readonly UIPath LOBBYCOMPAT_REFRESH = new("MenuContainer/LobbyList/ListPanel/RefreshButton/SelectionHighlight(Clone)", typeof(Image));
    private static readonly UIPath LOBBYCOMPAT_REFRESH_HOVER = new("MenuContainer/LobbyList/ListPanel/RefreshButton/SelectionHighlight", typeof(Image));
    private static readonly UIPath LOBBY_BACK = new("MenuContainer/LobbyList/BackToMenu", typeof(Button));
    private static readonly UIPath LOBBY_SCROLL_BAR = new("MenuContainer/LobbyList/ListPanel/Scroll View/Scrollbar Vertical", typeof(Image));
    private static readonly UIPath LOBBY_SCROLL_HANDLE = new("MenuContainer/LobbyList/ListPanel/Scroll View/Scrollbar Vertical", typeof(Scrollbar));
    private static readonly UIPath LOBBY_LIST_STATUS = new("MenuContainer/LobbyList/ListPanel/Scroll View/Viewport/Content/ListHeader (1)", typeof(TMP_Text));
    private static readonly UIPath LOBBY_TAG_BORDER = new("MenuContainer/LobbyList/ListPanel/ServerTagInputField", typeof(Image));
    private static readonly UIPath LOBBY_TAG_TEXT = new("MenuContainer/LobbyList/ListPanel/ServerTagInputField/Text Area/Text", typeof(TMP_Text));
    private static readonly UIPath LOBBY_TAG_PLACEHOLDER = new("MenuContainer/LobbyList/ListPanel/ServerTagInputField/Text Area/Placeholder", typeof(TMP_Text));

    // MORE COMPANY
    private static readonly UIPath LOBBY_SORT_CHAL_BORDER = new("MenuContainer/LobbyList/ListPanel/ToggleChallengeSort", typeof(Image));
    /// <summary>
    /// These sort-toggle paths are colored without a plugin check. If they are absent, SetColor
    /// logs one error per path and ApplyColors carries on.
    /// </summary>
    private static readonly UIPath LOBBY_SORT_CHAL_TEXT = new("MenuContainer/LobbyList/ListPanel/ToggleChallengeSort/Text (TMP)", typeof(TMP_Text));
    private static readonly UIPath LOBBY_SORT_CHAL_BOX = new("MenuContainer/LobbyList/ListPanel/ToggleChallengeSort/Arrow", typeof(Image));
    private static readonly UIPath LOBBY_SORT_CHAL_BOX_CHECK = new("MenuContainer/LobbyList/ListPanel/ToggleChallengeSort/Arrow (1)", typeof(Image));

    // LOBBY DROPDOWN
    private static readonly UIPath LOBBY_DROP = new("MenuContainer/LobbyList/ListPanel/Dropdown", typeof(TMP_Dropdown));
    /// <summary>
    /// The lobby dropdown mirrors the leaderboard dropdown entry for entry and receives the same
    /// palette slots.
    /// </summary>
    private static readonly UIPath LOBBY_DROP_TEXT = new("MenuContainer/LobbyList/ListPanel/Dropdown/Label", typeof(TMP_Text));
    private static readonly UIPath LOBBY_DROP_ARROW = new("MenuContainer/LobbyList/ListPanel/Dropdown/Arrow", typeof(Image));
    private static readonly UIPath LOBBY_DROP_BG = new("MenuContainer/LobbyList/ListPanel/Dropdown/Template", typeof(Image));
    private static readonly UIPath LOBBY_DROP_ITEM_BG = new("MenuContainer/LobbyList/ListPanel/Dropdown/Template/Viewport/Content/Item/Item Background", typeof(Image));
    private static readonly UIPath LOBBY_DROP_ITEM_CHECK = new("MenuContainer/LobbyList/ListPanel/Dropdown/Template/Viewport/Content/Item/Item Checkmark", typeof(Image));
    private static readonly UIPath LOBBY_DROP_ITEM_TEXT = new("MenuContainer/LobbyList/ListPanel/Dropdown/Template/Viewport/Content/Item/Item Label", typeof(Image));
    private static readonly UIPath LOBBY_DROP_ITEM_TOGGLE = new("MenuContainer/LobbyList/ListPanel/Dropdown/Template/Viewport/Content/Item", typeof(Toggle));

    // WARNING PANEL
    private static readonly UIPath LANWARN_BG = new("MenuContainer/LANWarning/Image", typeof(Image));
    /// <summary>
    /// The warning, notification and delete panels share one layout of dim backdrop, panel,
    /// outline, text and buttons. ApplyColors gives them identical palette slots.
    /// </summary>
    private static readonly UIPath LANWARN_PANEL_BG = new("MenuContainer/LANWarning/Panel", typeof(Image));
    private static readonly UIPath LANWARN_BORDER = new("MenuContainer/LANWarning/Panel/Image", typeof(Image)); // outline
    private static readonly UIPath LANWARN_TEXT = new("MenuContainer/LANWarning/Panel/NotificationText", typeof(TMP_Text));
    private static readonly UIPath LANWARN_CONFIRM = new("MenuContainer/LANWarning/Panel/Confirm", typeof(Button));

    // NOTIFICATION PANEL
    private static readonly UIPath NOTIFY_BG = new("MenuContainer/MenuNotification/Image", typeof(Image));
    private static readonly UIPath NOTIFY_PANEL_BG = new("MenuContainer/MenuNotification/Panel", typeof(Image));
    private static readonly UIPath NOTIFY_BORDER = new("MenuContainer/MenuNotification/Panel/Image", typeof(Image)); // outline
    private static readonly UIPath NOTIFY_TEXT = new("MenuContainer/MenuNotification/Panel/NotificationText", typeof(TMP_Text));
    private static readonly UIPath NOTIFY_BACK = new("MenuContainer/MenuNotification/Panel/ResponseButton", typeof(Button));

    // DELETE CONFIRMATION PANEL
    private static readonly UIPath DELETE_BG = new("MenuContainer/DeleteFileConfirmation/Image", typeof(Image));
    private static readonly UIPath DELETE_PANEL_BG = new("MenuContainer/DeleteFileConfirmation/Panel", typeof(Image));
    private static readonly UIPath DELETE_BORDER = new("MenuContainer/DeleteFileConfirmation/Panel/Image", typeof(Image)); // outline
    private static readonly UIPath DELETE_TEXT = new("MenuContainer/DeleteFileConfirmation/Panel/NotificationText", typeof(TMP_Text));
    private static readonly UIPath DELETE_CONFIRM = new("MenuContainer/DeleteFileConfirmation/Panel/Delete", typeof(Button));
    private static readonly UIPath DELETE_BACK = new("MenuContainer/DeleteFileConfirmation/Panel/Back", typeof(Button));

    // EMBLEM MENU
    private static readonly UIPath CREDITS_BG = new("MenuContainer/CreditsPanel/Image", typeof(Image));
    /// <summary>
    /// Credits panel. CREDITS_BORDER and CREDITS_TITLE_BG share the path ".../Panel/Image" and
    /// differ only by index.
    /// </summary>
    private static readonly UIPath CREDITS_PANEL_BG = new("MenuContainer/CreditsPanel/Panel", typeof(Image));
    /// <summary>
    /// Index 1 selects the second object that ProbeAll finds at this path. ApplyColors gives it
    /// BorderColor, while index 0 (CREDITS_TITLE_BG) is made clear.
    /// </summary>
    private static readonly UIPath CREDITS_BORDER = new("MenuContainer/CreditsPanel/Panel/Image", typeof(Image), 1); // outline
    private static readonly UIPath CREDITS_TITLE = new("MenuContainer/CreditsPanel/Panel/NotificationText", typeof(TMP_Text));
    private static readonly UIPath CREDITS_TITLE_BG = new("MenuContainer/CreditsPanel/Panel/Image", typeof(Image));
    private static readonly UIPath CREDITS_TEXT = new("MenuContainer/CreditsPanel/Panel/Scroll View/Viewport/Content/CreditsText", typeof(TMP_Text));
    private static readonly UIPath CREDITS_TEXT_BG = new("MenuContainer/CreditsPanel/Panel/Scroll View", typeof(Image));
    private static readonly UIPath CREDITS_BACK = new("MenuContainer/CreditsPanel/Panel/BackButton", typeof(Button));
    private static readonly UIPath CREDITS_SCROLL_BAR = new("MenuContainer/CreditsPanel/Panel/Scroll View/Scrollbar Vertical", typeof(Image));
    private static readonly UIPath CREDITS_SCROLL_HANDLE = new("MenuContainer/CreditsPanel/Panel/Scroll View/Scrollbar Vertical/Sliding Area/Handle", typeof(Image));

    // NEWS PANEL
    private static readonly UIPath NEWS_BG = new("MenuContainer/NewsPanel/Image", typeof(Image));
    /// <summary>
    /// News panel. NEWS_BORDER (index 1) and NEWS_BOX_1 (index 0) resolve the same path to
    /// different objects.
    /// </summary>
    private static readonly UIPath NEWS_PANEL_BG = new("MenuContainer/NewsPanel/Panel", typeof(Image));
    /// <summary>
    /// The second match at ".../Panel/Image" becomes the outline. The first match is NEWS_BOX_1 and
    /// gets Background6 like the other five boxes.
    /// </summary>
    private static readonly UIPath NEWS_BORDER = new("MenuContainer/NewsPanel/Panel/Image", typeof(Image), 1); // outline
    private static readonly UIPath NEWS_TITLE = new("MenuContainer/NewsPanel/Panel/NotificationText", typeof(TMP_Text));
    private static readonly UIPath NEWS_TEXT = new("MenuContainer/NewsPanel/Panel/DemoText", typeof(TMP_Text));
    private static readonly UIPath NEWS_CONFIRM = new("MenuContainer/NewsPanel/Panel/ResponseButton", typeof(Button));
    private static readonly UIPath NEWS_BOX_1 = new("MenuContainer/NewsPanel/Panel/Image", typeof(Image));
    private static readonly UIPath NEWS_BOX_2 = new("MenuContainer/NewsPanel/Panel/Image (1)", typeof(Image));
    private static readonly UIPath NEWS_BOX_3 = new("MenuContainer/NewsPanel/Panel/Image (2)", typeof(Image));
    private static readonly UIPath NEWS_BOX_4 = new("MenuContainer/NewsPanel/Panel/Image (3)", typeof(Image));
    private static readonly UIPath NEWS_BOX_5 = new("MenuContainer/NewsPanel/Panel/Image (4)", typeof(Image));
    private static readonly UIPath NEWS_BOX_6 = new("MenuContainer/NewsPanel/Panel/Image (5)", typeof(Image));

    // SETTINGS PANEL
    private static readonly UIPath SETTINGS_CONFIRM = new("MenuContainer/SettingsPanel/Confirm", typeof(Button));
    /// <summary>
    /// Settings and keybinds buttons. ApplyColors gives all of them Background1 as their resting
    /// background instead of Darken.
    /// </summary>
    private static readonly UIPath SETTINGS_BACK = new("MenuContainer/SettingsPanel/BackButton", typeof(Button));
    private static readonly UIPath SETTINGS_DEFAULT = new("MenuContainer/SettingsPanel/SetToDefault", typeof(Button));
    private static readonly UIPath SETTINGS_KEYBINDINGS = new("MenuContainer/SettingsPanel/KeybindingsButton", typeof(Button));
    private static readonly UIPath SETTINGS_KEYS_TITLE = new("MenuContainer/SettingsPanel/KeybindsPanel/Controls (1)", typeof(TMP_Text));
    private static readonly UIPath KEYS_SCROLL_BAR = new("MenuContainer/SettingsPanel/KeybindsPanel/Scroll View/Scrollbar Vertical", typeof(Image));
    private static readonly UIPath KEYS_SCROLL_HANDLE = new("MenuContainer/SettingsPanel/KeybindsPanel/Scroll View/Scrollbar Vertical/Sliding Area/Handle", typeof(Image));
    /// <summary>
    /// "(Clone)" matches an instantiated section heading. ApplyColors does not color it directly:
    /// it passes it to SetColorOnButtonClick with SETTINGS_KEYBINDINGS as the trigger.
    /// </summary>
    private static readonly UIPath SETTINGS_KEYS_REBIND_TEXT = new("MenuContainer/SettingsPanel/KeybindsPanel/Scroll View/Viewport/Content/RemapKeysContainer/KeybindsSectionText(Clone)", typeof(TMP_Text));
    private static readonly UIPath SETTINGS_KEYS_BACK = new("MenuContainer/SettingsPanel/KeybindsPanel/Back", typeof(Button));
    private static readonly UIPath SETTINGS_KEYS_DEFAULT = new("MenuContainer/SettingsPanel/SetDefault", typeof(Button));

    // CUSTOM MENU PANEL
    private static readonly UIPath CUSTOM_BG = new("MenuContainer/CustomMenuPanel/Image", typeof(Image));
    /// <summary>
    /// Custom menu panel. It is laid out like the credits panel, including an outline at index 1 of
    /// a shared path, and is colored only when enableCustomMenuItem is on.
    /// </summary>
    private static readonly UIPath CUSTOM_PANEL_BG = new("MenuContainer/CustomMenuPanel/Panel", typeof(Image));
    private static readonly UIPath CUSTOM_BORDER = new("MenuContainer/CustomMenuPanel/Panel/Image", typeof(Image), 1); // outline
    private static readonly UIPath CUSTOM_TITLE = new("MenuContainer/CustomMenuPanel/Panel/NotificationText", typeof(TMP_Text));
    private static readonly UIPath CUSTOM_TITLE_BG = new("MenuContainer/CustomMenuPanel/Panel/Image", typeof(Image));
    private static readonly UIPath CUSTOM_TEXT = new("MenuContainer/CustomMenuPanel/Panel/Scroll View/Viewport/Content/CreditsText", typeof(TMP_Text));
    private static readonly UIPath CUSTOM_TEXT_BG = new("MenuContainer/CustomMenuPanel/Panel/Scroll View", typeof(Image));
    private static readonly UIPath CUSTOM_BACK = new("MenuContainer/CustomMenuPanel/Panel/BackButton", typeof(Button));
    private static readonly UIPath CUSTOM_SCROLL_BAR = new("MenuContainer/CustomMenuPanel/Panel/Scroll View/Scrollbar Vertical", typeof(Image));
    private static readonly UIPath CUSTOM_SCROLL_HANDLE = new("MenuContainer/CustomMenuPanel/Panel/Scroll View/Scrollbar Vertical/Sliding Area/Handle", typeof(Image));



    /// <summary>
    /// Palette filled by InitializeThemeColors. Until then every property holds default(Color), all
    /// channels 0, so methods that read them before RecolorSubMenus has run paint transparent
    /// black.
    /// </summary>
    public Color ThemeColor { get; set; }
    public Color Background1 { get; set; }
    public Color Background2 { get; set; }
    public Color Background3 { get; set; }
    public Color Background4 { get; set; }
    public Color Background5 { get; set; }
    public Color Background6 { get; set; }
    public Color Background7 { get; set; }
    public Color Background8 { get; set; }
    public Color BorderColor { get; set; }
    public Color Highlight { get; set; }
    public Color TextFontColor { get; set; }
    public Color SubTextColor { get; set; }
    public Color DarkTextColor { get; set; }
    public Color ScrollBarColor { get; set; }
    public Color Darken { get; set; }
    public Color ButtonRegText { get; set; }
    public Color ButtonHoverText { get; set; }
    public Color ButtonHoverBG { get; set; }

    /// <summary>
    /// Reads Configurator.Instance on every access, so config values are looked up fresh each time.
    /// </summary>
    private Configurator ConfigManager
    {
        get { return Configurator.Instance; }
    }
    /// <summary>
    /// Does nothing when enableSubMenuColor is off, so the scene keeps its own colors. The order
    /// matters: the palette must exist before ApplyColors reads it, and registration with
    /// DynamicColorManager comes last, once this instance holds a complete palette.
    /// </summary>
    public void RecolorSubMenus()
    {
        if (ConfigManager.enableSubMenuColor.Value)
        {
            ThemeColor = ColorParser.RGBA(ConfigManager.subMenuColor.Value);
            InitializeThemeColors();
            ApplyColors();
            SetupDynamicRecoloring();
        }
    }

    /// <summary>
    /// Every palette entry comes from ThemeColor through AdjustColor. For example, ThemeColor (1,
    /// 0.5, 0.2) with Background3's factor 0.3396 and alpha 0.7 gives (0.3396, 0.1698, 0.0679,
    /// 0.7). Factor 0 gives black at the given alpha: Darken is always (0, 0, 0, 0.2).
    /// </summary>
    private void InitializeThemeColors()
    {
        Background1 = AdjustColor(ThemeColor, 0f, 0.7882f);
        Background2 = AdjustColor(ThemeColor, 1f, 0.4902f);
        Background3 = AdjustColor(ThemeColor, 0.3396f, 0.7f);
        Background4 = AdjustColor(ThemeColor, 1f, 0.0353f);
        Background5 = AdjustColor(ThemeColor, 0.35f, 0.9f);
        Background6 = AdjustColor(ThemeColor, 0.4f, 0.5f);
        Background7 = AdjustColor(ThemeColor, 0.5f, 0.8f);
        Background8 = AdjustColor(ThemeColor, 0f, 0.95f);
        BorderColor = AdjustColor(ThemeColor, 0.6698f, 1f);
        Highlight = AdjustColor(ThemeColor, 1f, 0.9451f);
        TextFontColor = AdjustColor(ThemeColor, 0.9529f, 1f);
        SubTextColor = AdjustColor(ThemeColor, 1f, 0.4471f);
        DarkTextColor = AdjustColor(ThemeColor, 0.2f, 0.9f);
        ScrollBarColor = AdjustColor(ThemeColor, 0.5f, 0.3f);
        Darken = AdjustColor(ThemeColor, 0f, 0.2f);
        // With enableUseMenuColors on, the three button colors come from the main menu's font and
        // rollover settings. Otherwise buttons use Highlight for resting text and hover
        // background, with black hover text.
        if (ConfigManager.enableUseMenuColors.Value)
        {
            ButtonRegText = ColorParser.RGBA(ConfigManager.menuFontColor.Value);
            ButtonHoverText = ColorParser.RGBA(ConfigManager.menuRolloverFontColor.Value);
            ButtonHoverBG = ColorParser.RGBA(ConfigManager.menuRolloverBGColor.Value);
        }
        else
        {
            ButtonRegText = Highlight;
            ButtonHoverText = Color.black;
            ButtonHoverBG = Highlight;
        }
    }

    /// <summary>
    /// Scales each RGB channel by the factor and replaces alpha outright, so the base color's own
    /// alpha never reaches the result. Clamping keeps each channel in 0..1 whatever the factor.
    /// </summary>
    private Color AdjustColor(Color baseColor, float factor, float alpha)
    {
        return new Color(
            Mathf.Clamp(baseColor.r * factor, 0, 1),
            Mathf.Clamp(baseColor.g * factor, 0, 1),
            Mathf.Clamp(baseColor.b * factor, 0, 1),
            alpha
        );
    }

    /// <summary>
    /// Applies the palette section by section. Later calls can override earlier ones on the same
    /// object, as HandleToggleButtons does for the host toggle backgrounds. Optional sections are
    /// gated on PluginFinder flags or config.
    /// </summary>
    public void ApplyColors()
    {
        SetColor(HOST_BG, Background8);
        SetColor(HOST_PANEL_BG, Background3);
        SetColor(HOST_BORDER, BorderColor);
        SetColor(HOST_LAN_TITLE, TextFontColor);
        SetColor(HOST_ONLINE_TITLE, TextFontColor);
        SetColor(HOST_ONLINE_INPUT_BG, Background2);
        SetColor(HOST_ONLINE_TAG_BORDER, BorderColor);
        SetColor(HOST_ONLINE_PUBLIC_BG, Background4);
        SetColor(HOST_ONLINE_PRIVATE_BG, Background4);
        SetColor(HOST_LAN_LOCAL_BG, Background4);
        SetColor(HOST_LAN_REMOTE_BG, Background4);
        SetColor(HOST_ONLINE_TAG_PLACE, TextFontColor);
        SetColor(HOST_ONLINE_TAG_TEXT, TextFontColor);
        SetColor(HOST_DESC, Highlight);
        SetColor(HOST_ONLINE_TAG_TEXT, TextFontColor);
        // The first button of each pair starts unhighlighted and the second highlighted: Public
        // off and Private on, AllowRemote off and Local on. After that, clicking either one
        // highlights it and clears its partner.
        HandleToggleButtons(HOST_ONLINE_PUBLIC, HOST_ONLINE_PRIVATE);
        HandleToggleButtons(HOST_LAN_REMOTE, HOST_LAN_LOCAL);
        HoverButton(HOST_CONFIRM, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);
        HoverButton(HOST_BACK, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);

        // MORECOMPANY
        if (PluginFinder.MoreCompany)
        {
            // Crew-count and overlay colors are applied only when PluginFinder.MoreCompany is set.
            // RecolorCosmoButton reapplies COSMO_BUTTON separately.
            SetColor(CREWCOUNT_TITLE, Highlight);
            SetColor(CREWCOUNT_INPUT_BG, Background2);
            SetColor(COSMO_BUTTON, Highlight);
        }

        // SAVEFILES
        SetColor(FILE_PANEL_BG, Background3);
        // Frame, title, tip and darkening overlay of the save-file panel. These apply whether or
        // not PluginFinder.BetterSaves is set.
        SetColor(FILE_BORDER, BorderColor);
        SetColor(FILE_TITLE, TextFontColor);
        SetColor(FILE_TIP, Highlight);
        SetColor(FILE_DARK, Darken);
        // The per-file delete buttons and the save-button highlighting that SetupHostButton wires
        // up are applied only when PluginFinder.BetterSaves is not set.
        if (!PluginFinder.BetterSaves)
        {
            RecolorChildObjects(FILES_IMAGES, "File", "DeleteButton", TextFontColor);
            SetupHostButton();
        }

        // LEADERBOARD
        SetColor(LEAD_BORDER, BorderColor);
        // Leaderboard buttons get Color.clear as their resting background, so only the hover state
        // shows a fill.
        SetColor(LEAD_TITLE, TextFontColor);
        HoverButton(LEAD_REFRESH, ButtonRegText, ButtonHoverText, Color.clear, ButtonHoverBG);
        HoverButton(LEAD_BACK, ButtonRegText, ButtonHoverText, Color.clear, ButtonHoverBG);
        HoverButton(LEAD_REMOVE, ButtonRegText, ButtonHoverText, Color.clear, ButtonHoverBG);
        HoverButton(LEAD_PLAY, ButtonRegText, ButtonHoverText, Color.clear, ButtonHoverBG);
        SetColor(LEAD_SCROLL_BAR, ScrollBarColor);
        UpdateScrollbarColors(LEAD_SCROLL_HANDLE);
        UpdateDropdownColors(LEAD_DROP);
        SetColor(LEAD_DROP_TEXT, TextFontColor);
        SetColor(LEAD_DROP_ARROW, Highlight);
        SetColor(LEAD_DROP_BG, Background5);
        SetColor(LEAD_DROP_ITEM_BG, Background2);
        SetColor(LEAD_DROP_ITEM_CHECK, Background7);
        SetColor(LEAD_DROP_ITEM_TEXT, SubTextColor);
        UpdateToggleColors(LEAD_DROP_ITEM_TOGGLE);

        // LOBBY LIST
        SetColor(LOBBY_BG, Background1);
        SetColor(LOBBY_PANEL_BG, Background3);
        SetColor(LOBBY_BORDER, BorderColor);
        SetColor(LOBBY_TITLE, SubTextColor);
        // With LobbyCompat, the cloned refresh highlight is colored after DelayHelper's 0.3 delay,
        // and the plain highlight is colored right away. Without it, the refresh button gets the
        // full HoverButton treatment like the back button.
        if (PluginFinder.LobbyCompat)
        {
            DelayHelper.StartDelayedAction(0.3f, () =>
            {
                SetColor(LOBBYCOMPAT_REFRESH, ButtonRegText);
            });
            SetColor(LOBBYCOMPAT_REFRESH_HOVER, ButtonHoverBG);
        }
        else
        {
            HoverButton(LOBBY_REFRESH, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);
        }
        HoverButton(LOBBY_BACK, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);
        SetColor(LOBBY_SCROLL_BAR, ScrollBarColor);
        UpdateScrollbarColors(LOBBY_SCROLL_HANDLE);
        SetColor(LOBBY_LIST_STATUS, Highlight);
        SetColor(LOBBY_TAG_BORDER, BorderColor);
        SetColor(LOBBY_TAG_TEXT, TextFontColor);
        SetColor(LOBBY_TAG_PLACEHOLDER, TextFontColor);

        // MORECOMPANY
        SetColor(LOBBY_SORT_CHAL_BORDER, BorderColor);
        // These calls run whether or not PluginFinder.MoreCompany is set, so missing sort-toggle
        // objects only produce SetColor errors.
        SetColor(LOBBY_SORT_CHAL_TEXT, TextFontColor);
        SetColor(LOBBY_SORT_CHAL_BOX, BorderColor);
        SetColor(LOBBY_SORT_CHAL_BOX_CHECK, BorderColor);

        // LOBBY DROPDOWN
        UpdateDropdownColors(LOBBY_DROP);
        // Same slots as the leaderboard dropdown: text, arrow, template background, item
        // background, checkmark and label.
        SetColor(LOBBY_DROP_TEXT, TextFontColor);
        SetColor(LOBBY_DROP_ARROW, Highlight);
        SetColor(LOBBY_DROP_BG, Background5);
        SetColor(LOBBY_DROP_ITEM_BG, Background2);
        SetColor(LOBBY_DROP_ITEM_CHECK, Background7);
        SetColor(LOBBY_DROP_ITEM_TEXT, SubTextColor);
        UpdateToggleColors(LOBBY_DROP_ITEM_TOGGLE);

        // WARNING PANEL
        SetColor(LANWARN_BG, Background1);
        // Each dialog gets the Background1 backdrop, the Background3 panel, a BorderColor outline,
        // SubTextColor text and the Darken/ButtonHoverBG button scheme.
        SetColor(LANWARN_PANEL_BG, Background3);
        SetColor(LANWARN_BORDER, BorderColor);
        SetColor(LANWARN_TEXT, SubTextColor);
        HoverButton(LANWARN_CONFIRM, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);

        // NOTIFICATION PANEL
        SetColor(NOTIFY_BG, Background1);
        SetColor(NOTIFY_PANEL_BG, Background3);
        SetColor(NOTIFY_BORDER, BorderColor);
        SetColor(NOTIFY_TEXT, SubTextColor);
        HoverButton(NOTIFY_BACK, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);

        // DELETE CONFIRMATION PANEL
        SetColor(DELETE_BG, Background1);
        SetColor(DELETE_PANEL_BG, Background3);
        SetColor(DELETE_BORDER, BorderColor);
        SetColor(DELETE_TEXT, SubTextColor);
        HoverButton(DELETE_CONFIRM, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);
        HoverButton(DELETE_BACK, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);

        // EMBLEM MENU
        SetColor(CREDITS_BG, Background1);
        // CREDITS_TITLE_BG is made clear while CREDITS_BORDER, the second match of the same path,
        // gets BorderColor.
        SetColor(CREDITS_PANEL_BG, Background3);
        SetColor(CREDITS_BORDER, BorderColor);
        SetColor(CREDITS_TITLE, TextFontColor);
        SetColor(CREDITS_TITLE_BG, Color.clear);
        SetColor(CREDITS_TEXT, TextFontColor);
        SetColor(CREDITS_TEXT_BG, Background3);
        SetColor(CREDITS_SCROLL_BAR, ScrollBarColor);
        SetColor(CREDITS_SCROLL_HANDLE, BorderColor);
        HoverButton(CREDITS_BACK, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);

        // NEWS PANEL
        SetColor(NEWS_BG, Background1);
        // The news panel uses Background5 for its body where the other dialogs use Background3,
        // and its six boxes share Background6.
        SetColor(NEWS_PANEL_BG, Background5);
        SetColor(NEWS_BORDER, BorderColor);
        SetColor(NEWS_TITLE, Highlight);
        SetColor(NEWS_TEXT, SubTextColor);
        HoverButton(NEWS_CONFIRM, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);
        SetColor(NEWS_BOX_1, Background6);
        SetColor(NEWS_BOX_2, Background6);
        SetColor(NEWS_BOX_3, Background6);
        SetColor(NEWS_BOX_4, Background6);
        SetColor(NEWS_BOX_5, Background6);
        SetColor(NEWS_BOX_6, Background6);

        // SETTINGS PANEL
        HoverButton(SETTINGS_KEYBINDINGS, ButtonRegText, ButtonHoverText, Background1, ButtonHoverBG);
        // SETTINGS_KEYBINDINGS has already been given HoverButton listeners at this point.
        // SetColorOnButtonClick then adds a ColorSetter to the same object.
        HoverButton(SETTINGS_CONFIRM, ButtonRegText, ButtonHoverText, Background1, ButtonHoverBG);
        HoverButton(SETTINGS_BACK, ButtonRegText, ButtonHoverText, Background1, ButtonHoverBG);
        HoverButton(SETTINGS_DEFAULT, ButtonRegText, ButtonHoverText, Background1, ButtonHoverBG);
        SetColor(SETTINGS_KEYS_TITLE, Highlight);
        SetColor(KEYS_SCROLL_BAR, ScrollBarColor);
        SetColor(KEYS_SCROLL_HANDLE, Highlight);
        SetColorOnButtonClick(SETTINGS_KEYS_REBIND_TEXT, SETTINGS_KEYBINDINGS, TextFontColor);
        HoverButton(SETTINGS_KEYS_BACK, ButtonRegText, ButtonHoverText, Background1, ButtonHoverBG);
        HoverButton(SETTINGS_KEYS_DEFAULT, ButtonRegText, ButtonHoverText, Background1, ButtonHoverBG);

        // CUSTOM MENU PANEL
        if (ConfigManager.enableCustomMenuItem.Value)
        {
            // Skipped entirely when enableCustomMenuItem is off, so no errors are logged for a
            // custom panel that was never shown.
            SetColor(CUSTOM_BG, Background1);
            SetColor(CUSTOM_PANEL_BG, Background3);
            SetColor(CUSTOM_BORDER, BorderColor);
            SetColor(CUSTOM_TITLE, TextFontColor);
            SetColor(CUSTOM_TITLE_BG, Color.clear);
            SetColor(CUSTOM_TEXT, TextFontColor);
            SetColor(CUSTOM_TEXT_BG, Background3);
            SetColor(CUSTOM_SCROLL_BAR, ScrollBarColor);
            SetColor(CUSTOM_SCROLL_HANDLE, BorderColor);
            HoverButton(CUSTOM_BACK, ButtonRegText, ButtonHoverText, Darken, ButtonHoverBG);
        }
    }

    /// <summary>
    /// Returns after logging if DynamicColorManager.Instance is null, leaving the colors already
    /// applied in place. Otherwise it stores this instance as the manager's SubMenuColors and
    /// attaches observers to the lobby-list and leaderboard content containers.
    /// </summary>
    public void SetupDynamicRecoloring()
    {
        if (DynamicColorManager.Instance == null)
        {
            LogWarden.LogError("DynamicColorManager instance not found.");
            return;
        }
        DynamicColorManager.Instance.SubMenuColors = this;
        DynamicColorManager.Instance.AttachObserver("MenuContainer/LobbyList/ListPanel/Scroll View/Viewport/Content", this);
        DynamicColorManager.Instance.AttachObserver("MenuContainer/LobbyHostSettings/ChallengeLeaderboard/LobbyList (1)/ListPanel/Scroll View/Viewport/Content/", this);
    }

    /// <summary>
    /// Resolves every match of the path and colors the one at Index. For CREDITS_BORDER (Index 1),
    /// a path with two matches colors the second; a path with one match logs "Expected at least 2,
    /// found 1". A null result counts as zero matches.
    /// </summary>
    public static void SetColor(UIPath uiPath, Color color)
    {
        var objects = PathFinder.ProbeAll(uiPath.Path);

        if (objects != null && objects.Length > uiPath.Index)
        {
            var targetObject = objects[uiPath.Index];

            if (targetObject != null)
            {
                // TMP_Text is checked first so that text gets overrideColorTags set. Without that
                // flag, rich-text color tags inside the string would keep their own colors.
                var tmpComponent = targetObject.GetComponent<TMP_Text>();
                if (tmpComponent != null)
                {
                    tmpComponent.overrideColorTags = true;
                    tmpComponent.color = color;
                }
                else
                {
                    // Falls back to any Graphic, which covers Image and other UI graphics,
                    // whatever ComponentType says.
                    var image = targetObject.GetComponent<Graphic>();
                    if (image != null)
                        image.color = color;
                    else
                        LogWarden.LogError($"[SetColor] {uiPath.ComponentType.Name} component not found on object at '{uiPath.Path}' with index {uiPath.Index}.");
                }
            }
            else
            {
                LogWarden.LogError($"[SetColor] Object at index {uiPath.Index} not found at '{uiPath.Path}'.");
            }
        }
        else
        {
            LogWarden.LogError($"[SetColor] Not enough objects found at '{uiPath.Path}'. Expected at least {uiPath.Index + 1}, found {(objects?.Length ?? 0)}.");
        }
    }

    private void RecolorChildObjects(UIPath parentUIPath, string parentNamePrefix, string childName, Color color)
    {
        // Only the first path match is used. Every direct child whose name starts with the prefix
        // is checked, so "File1" and "FileSlot" would both match "File" and each would get its
        // named child recolored.
        var parent = PathFinder.Probe(parentUIPath.Path);
        if (parent != null)
        {
            foreach (Transform folder in parent)
            {
                if (folder.name.StartsWith(parentNamePrefix))
                {
                    // Transform.Find searches only direct children of each matching child, not
                    // deeper descendants.
                    var childTransform = folder.Find(childName);
                    if (childTransform)
                    {
                        // The component is fetched by the UIPath's type and cast to Graphic. A
                        // component that exists but is not a Graphic fails the cast and takes the
                        // error branch, just like a missing component.
                        var component = childTransform.GetComponent(parentUIPath.ComponentType) as Graphic;
                        if (component)
                            component.color = color;
                        else
                            LogWarden.LogError($"[SubMenuColor] {parentUIPath.ComponentType.Name} component not found on child '{childName}' in parent '{folder.name}'.");
                    }
                    else
                    {
                        LogWarden.LogError($"[SubMenuColor] Child '{childName}' not found in parent '{folder.name}'.");
                    }
                }
            }
        }
        else
        {
            LogWarden.LogError($"[SubMenuColor] Parent path '{parentUIPath.Path}' not found.");
        }
    }

    /// <summary>
    /// Replaces the button's built-in visuals with fixed colors. The animator and Selectable
    /// transition are turned off so they cannot overwrite the colors. Pointer enter and exit then
    /// swap between the highlight and regular pairs, and a click resets to regular. All colors are
    /// captured here, so later palette changes need another call.
    /// </summary>
    public static void HoverButton(UIPath uiPath, Color regularFontColor, Color highlightFontColor, Color regularBGColor, Color highlightBGColor)
    {
        var buttonObject = PathFinder.Probe(uiPath.Path);
        if (buttonObject != null)
        {
            var button = buttonObject.GetComponent<Button>();
            var animator = buttonObject.GetComponent<Animator>();
            var backgroundImage = buttonObject.GetComponent<Image>();
            var textComponent = buttonObject.Find("Text (TMP)")?.GetComponent<TMP_Text>();

            // All three parts are required. A button without a "Text (TMP)" child, or without an
            // Image on itself, is left untouched and logged.
            if (button != null && textComponent != null && backgroundImage != null)
            {
                if (animator != null)
                {
                    animator.enabled = false;
                }
                button.transition = Selectable.Transition.None;
                textComponent.overrideColorTags = true;
                textComponent.color = regularFontColor;
                backgroundImage.enabled = true;
                // A higher pixels-per-unit multiplier draws a sliced sprite's borders thinner, and
                // the height is set to 22 along the current anchors, so every hovered button gets
                // the same frame size.
                backgroundImage.pixelsPerUnitMultiplier = 4.0f;
                backgroundImage.color = regularBGColor;
                backgroundImage.GetComponent<RectTransform>()?.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 22);
                // UnityEvent.RemoveAllListeners removes only listeners added from code, so actions
                // wired in the editor still run. The reset listener then makes sure a click leaves
                // the button in its regular colors.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() =>
                {
                    backgroundImage.color = regularBGColor;
                    textComponent.color = regularFontColor;
                });
                // Any existing EventTrigger is removed first so its old entries don't keep firing.
                // Unity's Destroy takes effect after the current frame, and the new trigger below
                // is added right away.
                var existingTrigger = button.GetComponent<EventTrigger>();
                if (existingTrigger != null)
                    UnityEngine.Object.Destroy(existingTrigger);
                var trigger = button.gameObject.AddComponent<EventTrigger>();
                // Each entry captures the Image and text components, so the hover colors follow
                // those objects even if the path later resolves to something else.
                AddEventTrigger(trigger, EventTriggerType.PointerEnter, _ =>
                {
                    backgroundImage.color = highlightBGColor;
                    textComponent.color = highlightFontColor;
                });
                AddEventTrigger(trigger, EventTriggerType.PointerExit, _ =>
                {
                    backgroundImage.color = regularBGColor;
                    textComponent.color = regularFontColor;
                });
                // Culling the SelectionHighlight's CanvasRenderer hides the stock selection
                // overlay without disabling the object.
                var selectionHighlight = buttonObject.Find("SelectionHighlight")?.GetComponent<CanvasRenderer>();
                if (selectionHighlight != null)
                {
                    selectionHighlight.cull = true;
                }
            }
            else
            {
                LogWarden.LogError($"[HoverButton] Required components not found at '{uiPath.Path}'.");
            }
        }
        else
        {
            LogWarden.LogError($"[HoverButton] Failed to find path '{uiPath.Path}'.");
        }
    }

    /// <summary>
    /// An EventTrigger runs an entry only when its eventID matches the incoming pointer event. One
    /// entry per type is enough here, because HoverButton always starts from a fresh trigger.
    /// </summary>
    private static void AddEventTrigger(EventTrigger trigger, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(action);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Sets the starting state (first off, second on), then wires each button so that clicking it
    /// highlights itself and clears the other. The pair then acts like a two-way radio selection.
    /// </summary>
    private void HandleToggleButtons(UIPath buttonPath1, UIPath buttonPath2)
    {
        ToggleButton(buttonPath1, false);
        ToggleButton(buttonPath2, true);
        AttachToggleHandler(buttonPath1, buttonPath2);
        AttachToggleHandler(buttonPath2, buttonPath1);
    }

    private void AttachToggleHandler(UIPath buttonPath, UIPath otherButtonPath)
    {
        var button = PathFinder.Probe(buttonPath.Path)?.GetComponent<Button>();
        if (button != null)
        {
            // These are added next to the button's existing listeners without removing any, so the
            // button's own click behavior still runs alongside the recoloring.
            button.onClick.AddListener(() => ToggleButton(buttonPath, true));
            button.onClick.AddListener(() => ToggleButton(otherButtonPath, false));
        }
        else
        {
            LogWarden.LogError($"[SubMenuColor] Button component not found at '{buttonPath.Path}'.");
        }
    }

    /// <summary>
    /// Paints one button as selected (ButtonHoverBG fill, ButtonHoverText) or unselected (clear
    /// fill, ButtonRegText). The properties are read when this runs, so it always uses the current
    /// palette. Its only error log is for a missing Image; a missing object produces the same
    /// message.
    /// </summary>
    private void ToggleButton(UIPath buttonPath, bool highlighted)
    {
        var buttonObject = PathFinder.Probe(buttonPath.Path);
        var backgroundImage = buttonObject?.GetComponent<Image>();
        var animator = buttonObject?.GetComponent<Animator>();

        // The animator is disabled even when no Image is found, before the Image check runs.
        if (animator != null)
        {
            animator.enabled = false;
        }

        if (backgroundImage != null)
        {
            backgroundImage.enabled = true;
            backgroundImage.pixelsPerUnitMultiplier = 4.0f;
            backgroundImage.color = highlighted ? ButtonHoverBG : Color.clear;

            // Only the child's Image is disabled, so a stock highlight sprite cannot show over the
            // custom fill.
            var selectionHighlightTransform = buttonObject.Find("SelectionHighlight");
            if (selectionHighlightTransform != null)
            {
                var selectionHighlightImage = selectionHighlightTransform.GetComponent<Image>();
                if (selectionHighlightImage != null)
                {
                    selectionHighlightImage.enabled = false;
                }
            }

            // GetComponentInChildren also checks the button's own object first. Only the first
            // TMP_Text found gets the styling below; other texts are handled only if named
            // "StatsText".
            var textComponent = buttonObject.GetComponentInChildren<TMP_Text>();
            if (textComponent != null)
            {
                textComponent.overrideColorTags = true;
                textComponent.color = highlighted ? ButtonHoverText : ButtonRegText;
                textComponent.extraPadding = true;
                // Caps automatic font sizing at 13 and forces upper case. The Y scale is then set
                // to 1.1 while X and Z stay as they are, which stretches the label vertically by
                // the same amount every time this runs.
                textComponent.fontSizeMax = 13f;
                textComponent.fontStyle = FontStyles.UpperCase;
                Transform rectTransform = textComponent.rectTransform;
                Vector3 localScale = rectTransform.localScale;
                rectTransform.localScale = new Vector3(localScale.x, 1.1f, localScale.z);
            }

            // Walks each direct child and all of its descendants, recoloring any TMP_Text named
            // "StatsText". A StatsText placed directly on the button, rather than under a child,
            // is not visited here.
            foreach (Transform childRow in buttonObject)
            {
                foreach (TMP_Text text in childRow.GetComponentsInChildren<TMP_Text>())
                {
                    if (text.gameObject.name == "StatsText")
                    {
                        text.overrideColorTags = true;
                        text.color = highlighted ? ButtonHoverText : ButtonRegText;
                    }
                }
            }
        }
        else
        {
            LogWarden.LogError($"[SubMenuColor] Image component for highlight not found at '{buttonPath.Path}'.");
        }
    }

    /// <summary>
    /// Hooks HandleSaveButtons onto the host button's click so the save-file highlights are
    /// refreshed whenever the host panel opens. The same method group is removed before it is
    /// added, so repeated calls leave only one registration.
    /// </summary>
    private void SetupHostButton()
    {
        var parentObject = PathFinder.Probe(HOST_BUTTON.Path);
        if (parentObject != null)
        {
            var button = parentObject.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.RemoveListener(HandleSaveButtons);
                button.onClick.AddListener(HandleSaveButtons);
                LogWarden.LogInfo("Listener added to host button to handle save buttons.");
            }
            else
            {
                LogWarden.LogError("Host button component not found.");
            }
        }
        else
        {
            LogWarden.LogError("Host button path not found.");
        }
    }

    private void HandleSaveButtons()
    {
        // FILES_BUTTON is used only for its path. Its TMP_Text type plays no part here.
        var parent = PathFinder.Probe(FILES_BUTTON.Path);
        if (parent == null)
        {
            LogWarden.LogError($"[SubMenuColor] Parent path '{FILES_BUTTON.Path}' not found.");
            return;
        }

        // Only direct children of the panel that carry a Button are collected, in sibling order.
        // Other children, such as Outline or Darken, are skipped.
        List<Button> allButtons = new List<Button>();
        foreach (Transform child in parent)
        {
            Button button = child.GetComponent<Button>();
            if (button != null)
            {
                allButtons.Add(button);
            }
        }
        foreach (Button childButton in allButtons)
        {
            // EmblemPlugin.SaveFileStrings maps a button's GameObject to a save-file string.
            // Buttons missing from the map keep their current look here but are still wired by
            // AttachToggleHandlerToAll below.
            if (EmblemPlugin.SaveFileStrings.TryGetValue(childButton.gameObject, out string associatedString))
            {
                // A button is highlighted when its mapped string equals GameNetworkManager's
                // currentSaveFileName. If two buttons map to the same string, both light up.
                bool highlight = GameNetworkManager.Instance.currentSaveFileName == associatedString;
                // The UIPath holds only the button's name, so ToggleButton resolves it through
                // PathFinder.Probe by that bare name rather than by a full hierarchy path.
                UIPath childButtonPath = new UIPath(childButton.name, typeof(Button));
                ToggleButton(childButtonPath, highlight);
            }
        }
        // Runs on every host-button click. AttachToggleHandlerToAll clears code-added listeners
        // first, so handlers from earlier clicks do not pile up.
        AttachToggleHandlerToAll(allButtons.ToArray());
    }

    /// <summary>
    /// Turns the save buttons into one radio group: a click highlights the clicked button and
    /// clears all the others. For example, with three buttons, clicking the second calls
    /// ToggleButton(first, false), ToggleButton(second, true) and ToggleButton(third, false).
    /// </summary>
    private void AttachToggleHandlerToAll(Button[] allButtons)
    {
        foreach (var button in allButtons)
        {
            // Removes only code-added listeners, so editor-wired save-selection actions keep
            // running alongside the recoloring.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                foreach (var btn in allButtons)
                {
                    // The loop variable is declared inside the foreach, so each closure keeps its
                    // own button, and the comparison tells which one was clicked.
                    bool highlight = btn == button;
                    var uiPath = new UIPath(btn.name, typeof(Button));
                    ToggleButton(uiPath, highlight);
                }
            });
        }
    }

    /// <summary>
    /// Attaches a ColorSetter to the trigger object and passes it the target path, the trigger's
    /// component type and the color. The trigger is the match at triggerUIPath.Index, and
    /// ElementAtOrDefault returns null when there are too few matches, which takes the error
    /// branch.
    /// </summary>
    private void SetColorOnButtonClick(UIPath targetUIPath, UIPath triggerUIPath, Color color)
    {
        var triggerObject = PathFinder.ProbeAll(triggerUIPath.Path)?.ElementAtOrDefault(triggerUIPath.Index);

        if (triggerObject != null)
        {
            // AddComponent runs on every call, so each run of ApplyColors adds another ColorSetter
            // to the trigger object.
            var colorChanger = triggerObject.gameObject.AddComponent<ColorSetter>();
            colorChanger.SetupColorChangeDeferred(targetUIPath, triggerUIPath.ComponentType, color);
        }
        else
        {
            LogWarden.LogError("[SetColorOnButtonClick] Trigger object not found.");
        }
    }

    /// <summary>
    /// Rebuilds the palette from the current ThemeColor without re-reading subMenuColor, then
    /// recolors only the overlay button. If RecolorSubMenus never set a theme, ThemeColor is
    /// default, so Highlight comes out as (0, 0, 0, 0.9451).
    /// </summary>
    public void RecolorCosmoButton()
    {
        if (PluginFinder.MoreCompany)
        {
            InitializeThemeColors();
            SetColor(COSMO_BUTTON, Highlight);
        }
    }

}
