/*
 * Builds scene objects through Host, starts Emblem with a config string, then asserts colours, log
 * text or Emblem's PathFinder and ColorParser results. Tests share the static
 * Chainloader.PluginInfos and the redirected Console, so the constructor captures output before
 * Start, and Dispose destroys every root and empties the plug-in list so one test's installed mods
 * never reach the next. Objects must be built before Start unless a test checks that something
 * added later is still coloured, which it does by advancing Time before asserting.
 */
using System;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using Emblem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test builds a small main menu at the game's paths and starts Emblem over it as BepInEx and Unity would.
public class EmblemTests : IDisposable
{
    /// <summary>
    /// The ConfigFile stub stores this as key "Sub Menus/subMenuColor" with text "FF0000", so a
    /// Bind on that section and key returns it instead of its default.
    /// </summary>
    private const string RedTheme = "[Sub Menus]\nsubMenuColor = FF0000\n";
    private const string Lobby = Host.Menu + "LobbyList/ListPanel";
    private const string Options = Host.Menu + "LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/";
    private const string Files = Host.Menu + "LobbyHostSettings/FilesPanel/";

    private readonly Host host = new Host();
    /// <summary>
    /// The BepInEx logger stub writes through Console, so every log line lands here for Contains
    /// checks.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    public EmblemTests()
    {
        Console.SetOut(log);
    }

    /// <summary>
    /// Host.Clear destroys only what Host built; PluginInfos is static and would otherwise carry
    /// one test's installed mods into the next.
    /// </summary>
    public void Dispose()
    {
        host.Clear();
        Chainloader.PluginInfos.Clear();
    }

    // The red theme's colours: SubMenuColor scales the theme by a factor and sets the alpha
    private static Color Red(float factor, float alpha)
    {
        // Green and blue stay zero because the theme is FF0000.
        return new Color(factor, 0, 0, alpha);
    }

    /// <summary>
    /// The expected values below are asserted exactly; each differs only in red factor and alpha.
    /// </summary>
    private static readonly Color Highlight = Red(1f, 0.9451f);
    private static readonly Color Darken = Red(0f, 0.2f);
    private static readonly Color BorderColor = Red(0.6698f, 1f);
    private static readonly Color TextFontColor = Red(0.9529f, 1f);

    [Fact]
    public void ThemeColourRecoloursEachPanelAndLogsWhatIsMissing()
    {
        var background = host.Image(Host.Menu + "LobbyList/LobbyBackground");
        var border = host.Image(Lobby);
        host.Start(RedTheme);

        Assert.Equal(Red(0f, 0.7882f), background.color);
        Assert.Equal(BorderColor, border.color);
        // ManualLogSource pads the level to seven characters, so "Error" becomes "Error  " with
        // two spaces before the colon.
        Assert.Contains("[Error  : Emblem] [SetColor] Not enough objects found at 'MenuContainer/LobbyHostSettings/Image'", log.ToString());
    }

    [Fact]
    public void SubMenuColourOffLeavesTheMenuAsItIs()
    {
        var border = host.Image(Lobby);
        var refresh = host.Button(Lobby + "/RefreshButton");
        // Bind turns the text "false" into a bool through Convert.ChangeType, so the colour line
        // after it is read but must have no effect.
        host.Start("[Sub Menus]\nenableSubMenuColor = false\nsubMenuColor = FF0000\n");

        Assert.Equal(Color.white, border.color);
        Assert.Equal(Color.white, refresh.GetComponent<Image>().color);
        // No EventTrigger means no hover wiring was added either.
        Assert.Null(refresh.GetComponent<UnityEngine.EventSystems.EventTrigger>());
    }

    [Fact]
    public void HoverButtonTakesHoverColoursUnderThePointerAndLosesThemOffItAndOnClick()
    {
        var refresh = host.Button(Lobby + "/RefreshButton");
        host.Start(RedTheme);
        var background = refresh.GetComponent<Image>();

        Host.PointerEnter(refresh);
        Assert.Equal((Highlight, Color.black), (background.color, Host.Label(refresh).color));
        Host.PointerExit(refresh);
        Assert.Equal((Darken, Highlight), (background.color, Host.Label(refresh).color));
        Host.PointerEnter(refresh);
        // The pointer is still over the button when it is clicked, yet the colours fall back to
        // the non-hover pair.
        Host.Click(refresh);
        Assert.Equal((Darken, Highlight), (background.color, Host.Label(refresh).color));
    }

    [Fact]
    public void TwoWayToggleHighlightsTheClickedButtonAndClearsTheOther()
    {
        var publicButton = host.Button(Options + "Public");
        var privateButton = host.Button(Options + "Private");
        host.Start(RedTheme);
        // Before any click, Private shows as the chosen one.
        Assert.Equal((Color.clear, Highlight), (publicButton.GetComponent<Image>().color, privateButton.GetComponent<Image>().color));

        Host.Click(publicButton);
        Assert.Equal((Highlight, Color.clear), (publicButton.GetComponent<Image>().color, privateButton.GetComponent<Image>().color));
        Assert.Equal((Color.black, Highlight), (Host.Label(publicButton).color, Host.Label(privateButton).color));
        Host.Click(privateButton);
        Assert.Equal((Color.clear, Highlight), (publicButton.GetComponent<Image>().color, privateButton.GetComponent<Image>().color));
    }

    private Button[] SaveFileMenu()
    {
        var hostButton = host.Button(Host.Menu + "MainButtons/HostButton");
        // Files ends in a slash; without TrimEnd, Node would split off an empty last name and make
        // a new child called "" instead of an image on FilesPanel itself.
        host.Image(Files.TrimEnd('/'));
        return new[] { hostButton, host.Button(Files + "File1"), host.Button(Files + "File2"), host.Button(Files + "File3") };
    }

    [Fact]
    public void SaveFileButtonsShowTheCurrentSaveThenTheClickedOne()
    {
        var buttons = SaveFileMenu();
        // Start writes "LCSaveFile2" into GameNetworkManager, so after the host click the second
        // file button, buttons[2], is the highlighted one.
        host.Start(RedTheme, "LCSaveFile2");

        Host.Click(buttons[0]);
        Assert.Equal(new[] { Color.clear, Highlight, Color.clear }, buttons.Skip(1).Select(b => b.GetComponent<Image>().color));
        Host.Click(buttons[3]);
        Assert.Equal(new[] { Color.clear, Color.clear, Highlight }, buttons.Skip(1).Select(b => b.GetComponent<Image>().color));
    }

    [Fact]
    public void SaveFileButtonsAreLeftToBetterSaves()
    {
        // Listing this GUID makes the mod appear loaded, and the file buttons then keep their
        // untouched white.
        Chainloader.PluginInfos["LCBetterSaves"] = new PluginInfo();
        var buttons = SaveFileMenu();
        host.Start(RedTheme, "LCSaveFile2");

        Host.Click(buttons[0]);
        Host.Click(buttons[3]);
        Assert.All(buttons.Skip(1), b => Assert.Equal(Color.white, b.GetComponent<Image>().color));
    }

    [Fact]
    public void LobbyRowGetsItsColoursAndItsJoinButtonHoverColoursAfterTheDelay()
    {
        // Content must exist before AddLobbyRow, which parents the row under the first object
        // Probe finds at that path.
        host.Node(Host.LobbyContent);
        host.Start(RedTheme);

        // The row is built after Start, the way the game lists lobbies while the menu is open.
        var join = host.AddLobbyRow();
        var row = join.transform.parent;
        Assert.Equal(Red(0.35f, 0.9f), row.GetComponent<Image>().color);
        Assert.Equal(BorderColor, row.Find("Outline").GetComponent<Image>().color);
        Assert.Equal(TextFontColor, row.Find("ServerName").GetComponent<TMP_Text>().color);
        // The join button is still white before time moves on; only the row itself is coloured at
        // once.
        Assert.Equal(Color.white, join.GetComponent<Image>().color);

        Time.Advance(0.01f);
        Assert.Equal((Darken, Highlight), (join.GetComponent<Image>().color, Host.Label(join).color));
        Host.PointerEnter(join);
        Assert.Equal((Highlight, Color.black), (join.GetComponent<Image>().color, Host.Label(join).color));
    }

    [Fact]
    public void KeybindRowsTakeTheTextColourOnceTheKeybindingsClickHasBuiltThem()
    {
        const string rows = Host.Menu + "SettingsPanel/KeybindsPanel/Scroll View/Viewport/Content/RemapKeysContainer/KeybindsSectionText(Clone)";
        var keybindings = host.Button(Host.Menu + "SettingsPanel/KeybindingsButton");
        host.Start(RedTheme);

        Host.Click(keybindings);
        // Node always makes its last name new, so the same path twice gives two sibling rows; both
        // appear only after the click, and both must be coloured.
        var built = new[] { host.Text(rows), host.Text(rows) };
        Time.Advance(1f);
        Assert.All(built, row => Assert.Equal(TextFontColor, row.color));
    }

    [Fact]
    public void ScrollbarDropdownAndItemToggleColourBlocksFollowTheTheme()
    {
        // Selectable colour blocks, not Image colours, are checked here.
        var scrollbar = host.Node(Lobby + "/Scroll View/Scrollbar Vertical").AddComponent<Scrollbar>();
        var dropdown = host.Node(Lobby + "/Dropdown").AddComponent<TMP_Dropdown>();
        var toggle = host.Node(Lobby + "/Dropdown/Template/Viewport/Content/Item").AddComponent<Toggle>();
        host.Start(RedTheme);

        Assert.Equal((BorderColor, Highlight, Highlight, Highlight), (scrollbar.colors.normalColor, scrollbar.colors.highlightedColor, scrollbar.colors.pressedColor, scrollbar.colors.selectedColor));
        Assert.Equal((Red(1f, 0.4902f), Highlight, Highlight), (dropdown.colors.normalColor, dropdown.colors.highlightedColor, dropdown.colors.selectedColor));
        Assert.Equal((Red(1f, 0.4902f), Highlight), (toggle.colors.normalColor, toggle.colors.pressedColor));
    }

    [Fact]
    public void MoreCompanyCrewCountAndCosmeticsButtonAreRecolouredEvenWhenTheOverlayComesLater()
    {
        // Listing MoreCompany's GUID lets Emblem treat it as loaded.
        Chainloader.PluginInfos["me.swipez.melonloader.morecompany"] = new PluginInfo();
        var crewCount = host.Image(Options + "CrewCountField(Clone)");
        var crewTitle = host.Text(Options + "CrewCountField(Clone)/Text (TMP)");
        host.Start(RedTheme);
        Assert.Equal((Red(1f, 0.4902f), Highlight), (crewCount.color, crewTitle.color));

        // The overlay is made after Start, so only the later Time.Advance can have coloured it.
        var cosmetics = host.Image("TestOverlay(Clone)/Canvas/GlobalScale/ActivateButton");
        Time.Advance(1f);
        Assert.Equal(Highlight, cosmetics.color);
    }

    [Fact]
    public void HoverEffectHandlerSwapsItsColoursOnPointerEnterAndExit()
    {
        // The handler is used without Start, with its fields set by hand.
        var handler = host.Node("Button").AddComponent<HoverEffectHandler>();
        handler.backgroundImage = handler.gameObject.AddComponent<Image>();
        handler.textComponent = host.Text("Button/Text (TMP)");
        (handler.regularBGColor, handler.highlightBGColor, handler.regularFontColor, handler.highlightFontColor) = (Darken, Highlight, Highlight, Color.black);

        Host.PointerEnter(handler);
        Assert.Equal((Highlight, Color.black), (handler.backgroundImage.color, handler.textComponent.color));
        Host.PointerExit(handler);
        Assert.Equal((Darken, Highlight), (handler.backgroundImage.color, handler.textComponent.color));
    }

    [Fact]
    public void PathFinderFindsHiddenObjectsInSiblingOrderAndIgnoresATrailingSlash()
    {
        // The panel is hidden, yet ProbeAll still finds what is under it because it searches
        // inactive objects too.
        host.Node("Canvas/MenuContainer/CreditsPanel").SetActive(false);
        var title = host.Image(Host.Menu + "CreditsPanel/Panel/Image");
        // Same path again: a second sibling named Image after the first.
        var border = host.Image(Host.Menu + "CreditsPanel/Panel/Image");

        // The first name need not be a root, so Canvas can be left off, and the trailing slash
        // gives no empty name.
        Assert.Equal(new[] { title.transform, border.transform }, PathFinder.ProbeAll("MenuContainer/CreditsPanel/Panel/Image/"));
        Assert.Same(title.transform, PathFinder.Probe("CreditsPanel/Panel/Image"));
        Assert.Null(PathFinder.Probe("MenuContainer/CreditsPanel/Missing"));
        Assert.Empty(PathFinder.ProbeAll("MenuContainer/CreditsPanel/Missing"));

        host.Start(RedTheme);
        // The two same-named images get different colours by their index in sibling order.
        Assert.Equal((Color.clear, BorderColor), (title.color, border.color));
    }

    [Fact]
    public void ColorParserReadsSixOrEightHexDigitsWithOrWithoutHashAndGivesWhiteForAnythingElse()
    {
        var border = host.Image(Lobby);
        // Text that is not hex is logged with the value in quotes, and the colour falls back to
        // white, which the theme then scales.
        host.Start("[Sub Menus]\nsubMenuColor = nonsense\n");

        Assert.Contains("'nonsense'", log.ToString());
        Assert.Equal(new Color(0.6698f, 0.6698f, 0.6698f, 1f), border.color);
        Assert.Equal(new Color(0, 1, 0, 1), ColorParser.RGBA("00FF00"));
        Assert.Equal(new Color(1, 0, 0, 128 / 255f), ColorParser.RGBA("#FF000080"));
        // Four hex digits are neither six nor eight, so white comes back.
        Assert.Equal(Color.white, ColorParser.RGBA("#FF00"));
    }

    [Fact]
    public void MenuColoursReplaceTheThemeOnButtonsWhenEnabled()
    {
        var refresh = host.Button(Lobby + "/RefreshButton");
        // Menu Colors are read from their own section, added after the theme's section in the same
        // file.
        host.Start(RedTheme + "[Menu Colors]\nenableUseMenuColors = true\nmenuFontColor = 0000FF\nmenuRolloverFontColor = 00FF00\nmenuRolloverBGColor = FFFFFF80\n");
        Assert.Equal(new Color(0, 0, 1, 1), Host.Label(refresh).color);

        Host.PointerEnter(refresh);
        Assert.Equal((new Color(1, 1, 1, 128 / 255f), new Color(0, 1, 0, 1)), (refresh.GetComponent<Image>().color, Host.Label(refresh).color));
    }

    [Fact]
    public void LobbyCompatibilityRefreshButtonIsColouredAfterItsDelay()
    {
        // With LobbyCompatibility listed, the refresh button gets no EventTrigger and a child
        // added later is coloured only after the advance.
        Chainloader.PluginInfos["BMX.LobbyCompatibility"] = new PluginInfo();
        var refresh = host.Button(Lobby + "/RefreshButton");
        var hover = host.Image(Lobby + "/RefreshButton/SelectionHighlight");
        host.Start(RedTheme);
        Assert.Equal(Highlight, hover.color);
        Assert.Null(refresh.GetComponent<UnityEngine.EventSystems.EventTrigger>());

        var icon = host.Image(Lobby + "/RefreshButton/SelectionHighlight(Clone)");
        Time.Advance(0.3f);
        Assert.Equal(Highlight, icon.color);
    }
}
