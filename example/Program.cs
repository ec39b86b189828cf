// Runs Emblem as BepInEx would inside Lethal Company, over a small main menu, and acts as a player.
// Usage: dotnet run --project example [-- path/to/config.cfg]   (the file stands for BepInEx/config/<GUID>.cfg)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds a small main menu through Host, starts Emblem on it with the config file named in the
// arguments, or none, then runs a fixed set of pointer moves, clicks and game-time steps. After
// each step, Show prints every graphic whose colour differs from the colour it last recorded in
// seen, so the output traces what changed colour and when.
var host = new Host();
const string lobby = Host.Menu + "LobbyList/ListPanel";
const string options = Host.Menu + "LobbyHostSettings/HostSettingsContainer/LobbyHostOptions/OptionsNormal/";
const string files = Host.Menu + "LobbyHostSettings/FilesPanel";
const string settings = Host.Menu + "SettingsPanel/";

host.Image(Host.Menu + "LobbyList/LobbyBackground");
host.Image(lobby);
var refresh = host.Button(lobby + "/RefreshButton");
host.Image(lobby + "/Scroll View");
host.Image(lobby + "/Scroll View/Scrollbar Vertical").gameObject.AddComponent<Scrollbar>();
host.Node(Host.LobbyContent);
host.Node(lobby + "/Dropdown").AddComponent<TMPro.TMP_Dropdown>();
var publicButton = host.Button(options + "Public");
var privateButton = host.Button(options + "Private");
var hostButton = host.Button(Host.Menu + "MainButtons/HostButton");
host.Image(files);
var fileButtons = new[] { "File1", "File2", "File3" }.Select(file =>
{
    var button = host.Button(files + "/" + file);
    host.Image(files + "/" + file + "/DeleteButton");
    return button;
}).ToArray();
var keybindings = host.Button(settings + "KeybindingsButton");

var seen = new Dictionary<Graphic, Color>();
// Called before Emblem starts, this records every graphic's starting colour without printing, so
// later steps list only changes.
Show(null);
// Without an argument the config text is empty, so every setting keeps its default.
host.Start(args.Length > 0 ? File.ReadAllText(args[0]) : "", "LCSaveFile1");
Show("The main menu loads");

Host.PointerEnter(refresh);
Show("Pointer over Refresh");
Host.PointerExit(refresh);
Show("Pointer off Refresh");

Host.Click(privateButton);
Show("Click Private");
Host.Click(publicButton);
Show("Click Public");

Host.Click(hostButton);
Show("Click Host (current save LCSaveFile1)");
Host.Click(fileButtons[1]);
Show("Click File2");

var join = host.AddLobbyRow();
Show("The game lists a lobby");
Time.Advance(0.1f);
Show("0.1 s later");
Host.PointerEnter(join);
Show("Pointer over JoinButton");

Host.Click(keybindings);
// Node always makes a new last object, so this gives three siblings with the same name, and
// ProbeAll on that path finds all three.
for (int i = 0; i < 3; i++)
    host.Text(settings + "KeybindsPanel/Scroll View/Viewport/Content/RemapKeysContainer/KeybindsSectionText(Clone)");
Show("Click Keybindings: the game builds its rows");
// Time stands at 0.1 s, so this runs everything due by 1.1 s, such as the 1 s delay started when
// the menu loaded.
Time.Advance(1f);
Show("1 s later");

// Prints each graphic whose colour changed since the last step: its path and colour
void Show(string step)
{
    if (step != null)
        Console.WriteLine("== " + step);
    foreach (var graphic in UnityEngine.Object.FindObjectsOfType<Graphic>(true))
    {
        // A graphic not seen before, such as one in a newly listed lobby row, is always printed.
        if (seen.TryGetValue(graphic, out var before) && before.Equals(graphic.color))
            continue;
        seen[graphic] = graphic.color;
        if (step != null)
            Console.WriteLine($"   {PathOf(graphic.transform)}  {graphic.color}");
    }
}

string PathOf(Transform transform)
{
    return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
}
