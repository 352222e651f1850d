/*
 * Holds one TN's source point and head, the Hazen-Williams C (130 unless set) and the pipe list
 * that the head walk reads.
 */
namespace NCNetworkLib.Network
{
    /// <summary>Настройки и сеть одной TN</summary>
    public class NetworkEntry
    {
        public double SourceX { get; set; }
        public double SourceY { get; set; }
        public double SourceHead { get; set; }
        public double HazenWilliamsC { get; set; } = 130;
        public System.Collections.Generic.List<Netcad.Interop.NMath.NcLine> Pipes;
    }
}
