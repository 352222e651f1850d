/*
 * Reads the NCNetwork license string once per instance and reports whether it exists and holds the
 * letter E or K; a null string makes every check false.
 */
using Netcad.Interop.Help;

namespace NCNetworkLib.Utils
{
    /// <summary>Буквы лицензии модуля</summary>
    public class NetworkModuleLicController
    {
        readonly string lis = NcLicense.Get("NCNetwork");
        public bool IsHaveLis => lis != null;
        public bool IsLisContainsE => IsHaveLis && lis.Contains("E");
        public bool IsLisContainsK => IsHaveLis && lis.Contains("K");
        public string GetCommandFilter() => lis;
    }
}
