// The host's part, done as BepInEx, Lethal Company and a player would, through the stand-ins in stubs/:
// builds main-menu objects at the game's paths, starts Emblem as BepInEx does, clicks and points.
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx;
using Emblem;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    public const string Menu = "Canvas/MenuContainer/";
    public const string LobbyContent = Menu + "LobbyList/ListPanel/Scroll View/Viewport/Content";

    private readonly List<GameObject> roots = new List<GameObject>();

    // Makes the objects on the path that aren't there yet; its last name is always a new object
    public GameObject Node(string path)
    {
        var names = path.Split('/');
        Transform parent = null;
        for (int i = 0; i < names.Length; i++)
        {
            var last = i == names.Length - 1;
            var node = last ? null : parent == null ? roots.Find(root => root.name == names[i])?.transform : parent.Find(names[i]);
            if (node == null)
            {
                var obj = new GameObject(names[i]);
                if (parent == null)
                    roots.Add(obj);
                else
                    obj.transform.SetParent(parent);
                node = obj.transform;
            }
            parent = node;
        }
        return parent.gameObject;
    }

    public Image Image(string path)
    {
        return Node(path).AddComponent<Image>();
    }

    public TMP_Text Text(string path)
    {
        return Node(path).AddComponent<TextMeshProUGUI>();
    }

    public Button Button(string path)
    {
        var button = Node(path).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        Text(path + "/Text (TMP)");
        return button;
    }

    public static TMP_Text Label(Component button)
    {
        return button.transform.Find("Text (TMP)").GetComponent<TMP_Text>();
    }

    // The game's current save, BepInEx with the user's config file, then the main menu's load
    public void Start(string config, string saveFile = "LCSaveFile1")
    {
        Node("GameNetworkManager").AddComponent<GameNetworkManager>().currentSaveFileName = saveFile;
        var metadata = (BepInPlugin)Attribute.GetCustomAttribute(typeof(EmblemPlugin), typeof(BepInPlugin));
        Paths.ConfigPath = Directory.CreateTempSubdirectory("emblem").FullName;
        File.WriteAllText(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"), config);
        new GameObject("BepInEx_Manager").AddComponent<EmblemPlugin>();
        Directory.Delete(Paths.ConfigPath, true); // read when the plug-in was made
        SceneManager.LoadScene("MainMenu");
    }

    // What the game does when a lobby is listed: a whole row put under the list's Content at once
    public Button AddLobbyRow()
    {
        var row = Image("LobbyListItem(Clone)");
        Image("LobbyListItem(Clone)/Outline");
        Text("LobbyListItem(Clone)/ServerName");
        Text("LobbyListItem(Clone)/NumPlayers");
        var join = Button("LobbyListItem(Clone)/JoinButton");
        roots.Remove(row.gameObject);
        row.transform.SetParent(PathFinder.Probe(LobbyContent));
        return join;
    }

    public static void Click(Button button)
    {
        button.onClick.Invoke();
    }

    public static void PointerEnter(Component target)
    {
        target.GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
    }

    public static void PointerExit(Component target)
    {
        target.GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData());
    }

    // Unloads what was built, as the game does when it leaves the menu
    public void Clear()
    {
        roots.ForEach(UnityEngine.Object.Destroy);
        roots.Clear();
    }
}
