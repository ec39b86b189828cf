/*
 * Passes messages to the BepInEx log source set by Init; any call before Init throws, because the
 * logger is still null.
 */
using BepInEx.Logging;

namespace Emblem
{
    public static class LogWarden
    {
        private static ManualLogSource _logger;

        public static void Init(ManualLogSource logger)
        {
            _logger = logger;
        }

        public static void LogError(string message)
        {
            _logger.LogError(message);
        }

        public static void LogInfo(string message)
        {
            _logger.LogInfo(message);
        }
    }
}
