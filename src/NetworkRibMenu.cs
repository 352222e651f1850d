/*
 * Keeps one NetworkEntry per TN id in Config, created on first use for the current TN. The
 * settings form edits that entry in a PropertyGrid, and MakeTNUpdate fills its Pipes from the
 * host's lines. Both analyses share Walk, which spreads heads out from the source, and differ only
 * in the report. Until MakeTNUpdate has run for a TN, Pipes is null and both analyses print "No
 * network at the source".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static Netcad.Interop.Current.NetcadApplication;

namespace NCNetworkLib.Network
{
    /// <summary>Сетевая конфигурация по ID TN</summary>
    public static class NetworkRibMenu
    {
        public static Dictionary<int, NetworkEntry> Config = new Dictionary<int, NetworkEntry>();

        static NetworkEntry Entry()
        {
            UInt16 id = 0;
            int tn = CurrentCOM.Params.NC_GetLongParam(91, IntPtr.Zero, ref id);
            if (!Config.ContainsKey(tn)) Config[tn] = new NetworkEntry();
            return Config[tn];
        }

        public static void NetworkSettings() =>
            new Form { Text = Utils.ModuleHelpers.NETWORK_SETTING_TEXT, Controls = { new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = Entry() } } }.Show();

        public static void RemoveTN(int id) => Config.Remove(id);

        public static void MakeTNUpdate()
        {
            var pipes = Entry().Pipes = Current.Lines.ToList();
            // Nodes are distinct endpoints compared by exact coordinates: pipes (0,0)-(100,0),
            // (0,0)-(0,50) and (300,0)-(400,0) give 6 endpoints and 5 nodes.
            Current.Message($"{pipes.Count} pipes, {pipes.SelectMany(p => new[] { (p.X1, p.Y1), (p.X2, p.Y2) }).Distinct().Count()} nodes");
        }

        public static void MakeEffectAnalysis() => Walk("Heads", heads => heads.Select(h => $"{h.Key}: {h.Value:0.###}"));

        public static void MakeUnreachableAnalysis() =>
            Walk("Unreachable", heads => Entry().Pipes.Where(p => !heads.ContainsKey((p.X1, p.Y1))).Select(p => $"{(p.X1, p.Y1)}-{(p.X2, p.Y2)}"));

        // напоры от источника
        static void Walk(string title, Func<Dictionary<(double, double), double>, IEnumerable<string>> report)
        {
            var e = Entry();
            var heads = new Dictionary<(double, double), double> { [(e.SourceX, e.SourceY)] = e.SourceHead };
            // Passes repeat until one adds no node, with n holding the count from before the pass.
            // Each node keeps the head from the first pipe that reaches it. The loss is
            // 10.67·L·(|Q|/C)^1.852/D^4.87, so a 100 m pipe with D 0.1, Q 0.01 and C 130 drops 50
            // to 48.098.
            for (int n = 0; e.Pipes != null && n < heads.Count;)
            {
                n = heads.Count;
                foreach (var p in e.Pipes)
                    foreach (var (a, b) in new[] { ((p.X1, p.Y1), (p.X2, p.Y2)), ((p.X2, p.Y2), (p.X1, p.Y1)) })
                        if (heads.ContainsKey(a) && !heads.ContainsKey(b))
                            heads[b] = heads[a] - 10.67 * Math.Sqrt(Math.Pow(p.X2 - p.X1, 2) + Math.Pow(p.Y2 - p.Y1, 2)) * Math.Pow(Math.Abs(p.Q) / e.HazenWilliamsC, 1.852) / Math.Pow(p.D, 4.87);
            }
            // A single head means only the source was found, and then report is never called.
            Current.Message(heads.Count > 1 ? title + ":\n" + string.Join("\n", report(heads)) : "No network at the source");
        }
    }
}
