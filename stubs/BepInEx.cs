// Stand-in for the BepInEx mod loader, the plugin's host: it keeps no config file, and the current folder
// stands for the game's. With it HarmonyX's UnpatchSelf, which Lib.Harmony lacks.
namespace BepInEx
{
    public class BepInPlugin : System.Attribute { public BepInPlugin(string GUID, string Name, string Version) { } }
    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        public Configuration.ConfigFile Config = new();
        public ManualLogSource Logger = new();
    }
    public class ManualLogSource
    {
        public void LogInfo(object data) => System.Console.WriteLine(data);
        public void LogError(object data) => System.Console.Error.WriteLine(data);
    }
    public static class Paths { public static string PluginPath = "BepInEx/plugins"; }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        /// <summary>
        /// Bind ignores section, key and description and reads no saved value.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => new() { Value = defaultValue };
    }
    public class ConfigEntry<T> { public T Value; }
}

namespace HarmonyLib
{
    public static class HarmonyX { public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id); }
}
