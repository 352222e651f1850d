/*
 * Offers operators 18204, 18201 and 18203 by name only when the module license holds E or K, and
 * an empty dictionary otherwise; the license is read anew on each call.
 */
using System.Collections.Generic;

namespace NCNetworkLib.Workflow
{
    /// <summary>Операторы: команды ленты</summary>
    public class OperatorProvider : Netcad.Interop.Workflow.IOperatorProvider
    {
        public Dictionary<int, string> GetOperators()
        {
            var ncLis = new Utils.NetworkModuleLicController();
            return ncLis.IsLisContainsE || ncLis.IsLisContainsK
                ? new Dictionary<int, string> { [18204] = "TN update", [18201] = "Head loss analysis", [18203] = "Unreachable analysis" }
                : new Dictionary<int, string>();
        }
    }
}
