/*
 * Each property reports whether BepInEx has loaded the plug-in with that GUID, looked up again on
 * every read.
 */
using BepInEx.Bootstrap;

namespace Emblem
{
    public static class PluginFinder
    {
        public static bool MoreCompany => Chainloader.PluginInfos.ContainsKey("me.swipez.melonloader.morecompany");
        public static bool BetterSaves => Chainloader.PluginInfos.ContainsKey("LCBetterSaves");
        public static bool LobbyCompat => Chainloader.PluginInfos.ContainsKey("BMX.LobbyCompatibility");
    }
}
