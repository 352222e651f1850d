/*
 * Runs the module in the stub host with console output captured, then switches TN, opens settings,
 * loads three pipes and compares the whole log with one string.
 */
using System.Windows.Forms;
using Netcad.Interop.NMath;
using Xunit;
using static NCNetworkLib.Network.NetworkRibMenu;
using static Netcad.Interop.Current.NetcadApplication;

/// <summary>Модуль в заглушке хоста</summary>
public class ModuleTests
{
    [Fact]
    public void Jobs()
    {
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Load(new Netcad.Modules.MainModule());
        ChangeTN(5);
        Click(18200);
        Assert.Same(Config[5], ((PropertyGrid)Application.OpenForms[0].Controls[0]).SelectedObject);
        ChangeTN(1);
        Assert.False(Config.ContainsKey(5));
        // TN 1 has no pipes yet, so this prints "No network at the source".
        MakeEffectAnalysis();
        // The third pipe shares no point with the others, so it is the only unreachable one.
        Current.Lines.AddRange(new[] { new NcLine { X2 = 100 }, new NcLine { Y2 = 50 }, new NcLine { X1 = 300, X2 = 400 } });
        Current.Lines.ForEach(l => { l.D = 0.1; l.Q = 0.01; });
        MakeTNUpdate();
        Config[1].SourceHead = 50;
        // Losses are 1.902 over the 100 m pipe and 0.951 over the 50 m one.
        MakeEffectAnalysis();
        MakeUnreachableAnalysis();
        // потери: 10.67 * 0.01^1.852 / 130^1.852 / 0.1^4.87 = 0.019017 на метр
        Assert.Equal("NCNetwork 1.0.0.0 11/01/2011 NCNetwork: Water network analysis\nCommands: 18200\nNCNetworkLib.Workflow.OperatorProvider: \n" +
            "No network at the source\n3 pipes, 5 nodes\nHeads:\n(0, 0): 50\n(100, 0): 48.098\n(0, 50): 49.049\nUnreachable:\n(300, 0)-(400, 0)\n", output.ToString());
    }
}
