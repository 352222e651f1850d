/*
 * Holds the module's fixed texts and the help ID of the network settings command; the settings
 * form takes its title from NETWORK_SETTING_TEXT.
 */
namespace NCNetworkLib.Utils
{
    /// <summary>Тексты модуля</summary>
    public static class ModuleHelpers
    {
        public const string ModuleDescription = "Water network analysis";
        public const string ModuleNameInMenu = "NCNetwork";
        public const string NETWORK_SETTING_TEXT = "Network settings";
        public const string NETWORK_SETTING_HINT = "TN network settings";
        public const int NETWORK_SETTING_HELPID = 18200;
    }
}
