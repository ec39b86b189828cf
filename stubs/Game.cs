// Stand-in for Lethal Company's own GameNetworkManager, which can't be had here: only the save file the player has chosen.
using UnityEngine;

public class GameNetworkManager : MonoBehaviour
{
    public static GameNetworkManager Instance;

    public string currentSaveFileName = "LCSaveFile1";

    private void Awake()
    {
        Instance = this;
    }
}
