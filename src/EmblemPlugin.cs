/*
 * BepInEx entry point: Awake sets up the logger, the settings and the scene hook. Each main-menu
 * load maps the save buttons and runs a new SubMenuColor's sub-menu pass. If enableSubMenuColor is
 * on, it also runs that object's cosmetics-button pass a second later.
 */
using System.Collections.Generic;
using BepInEx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Emblem
{
    [BepInPlugin("darkbrewery.emblem", "Emblem", "1.0.0")]
    public class EmblemPlugin : BaseUnityPlugin
    {
        // Save-file buttons and the save each stands for, read by SubMenuColor.HandleSaveButtons
        public static Dictionary<GameObject, string> SaveFileStrings = new Dictionary<GameObject, string>();

        private void Awake()
        {
            // Must come first, because LogWarden throws until it is given a logger.
            LogWarden.Init(Logger);
            Configurator.Instance = new Configurator(Config);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name != "MainMenu")
                return;

            FindSaveFiles();
            var subMenuColor = new SubMenuColor();
            subMenuColor.RecolorSubMenus();
            if (Configurator.Instance.enableSubMenuColor.Value)
            {
                // MoreCompany builds its cosmetics overlay after the menu loads
                DelayHelper.StartDelayedAction(1f, subMenuColor.RecolorCosmoButton);
            }
        }

        private void FindSaveFiles()
        {
            // Emptied on every menu load so buttons from an earlier load do not stay mapped.
            SaveFileStrings.Clear();
            for (int i = 1; i <= 3; i++)
            {
                // The path starts below the canvas, which works because PathFinder matches the
                // first name anywhere. File1 to File3 map to LCSaveFile1 to LCSaveFile3.
                var file = PathFinder.Probe("MenuContainer/LobbyHostSettings/FilesPanel/File" + i);
                if (file != null)
                    SaveFileStrings[file.gameObject] = "LCSaveFile" + i;
                else
                    LogWarden.LogError("[EmblemPlugin] Save file button File" + i + " not found.");
            }
        }
    }
}
