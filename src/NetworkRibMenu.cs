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
            Current.Message($"{pipes.Count} pipes, {pipes.SelectMany(p => new[] { (p.X1, p.Y1), (p.X2, p.Y2) }).Distinct().Count()} nodes");
        }
    }
}
