// Заглушка CAD-хоста; лицензии он всегда отказывает
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Netcad.Interop.Extensions.NcApi.Types;
using Netcad.Interop.Modules.Attributes;
using Netcad.Interop.Workflow;
using Netcad.Workflow;

namespace Netcad.Interop
{
    public enum NetcadResult { OK }
    public enum NetcadEventType { TN_WILL_CHANGE }
    public enum NetcadEventPriority { NcRecalc }
    public interface INetcadOnCommand { NetcadResult Execute(string shortModuleName, int commandId); }
    public class NetcadEventArgs { public NetcadEventType Event; }
    public class ModuleInitEventArgs { }
    public class RegisterNetcadEventEventArgs : List<NetcadEventType> { public void Register(NetcadEventType type, NetcadEventPriority priority) => Add(type); }
    public class RegisterMenuItemEventArgs : List<NetcadMenuItem> { public void Register(NetcadMenuItem item) => Add(item); }

    public abstract class NetcadModule
    {
        protected string Author => GetType().Assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
        protected IntPtr ModuleHInstance => System.Runtime.InteropServices.Marshal.GetHINSTANCE(GetType().Module);
        protected internal abstract Modules.TModuleInfo OnCreate(ModuleInitEventArgs e);
        protected internal virtual void OnRegisterEvents(RegisterNetcadEventEventArgs e) { }
        protected internal virtual void OnRegisterMenuItems(RegisterMenuItemEventArgs e) { }
        protected internal virtual bool OnBeforeEvent(NetcadEventArgs e) => true;
        protected internal virtual bool OnAfterEvent(NetcadEventArgs e) => true;
        protected internal virtual int OnMenuItemClick(MenuItemClickEventArgs e) => 0;
        protected internal virtual bool OnClose() => true;
    }

    namespace Modules { public class TModuleInfo { public string Name, Description, Author; public Version Version; public DateTime Date; } }
    namespace Modules.Attributes { public class NetcadMenuItem { public ushort ID, HelpID; public string Name, ShortModuleName, Hint; public bool RegMenu; public uint DllHandle; } }
    namespace Extensions.NcApi.Types { public class MenuItemClickEventArgs { public int MenuID; } }
    namespace Workflow { public interface IOperatorProvider { Dictionary<int, string> GetOperators(); } }
    namespace Misc { public class NcParams { internal int TN; public int NC_GetLongParam(int no, IntPtr p, ref ushort id) => no == 91 ? TN : 0; } }
    namespace NcApiX { public class NcApp { public Misc.NcParams Params = new Misc.NcParams(); } }
    namespace NMath { public class NcLine { public double X1, Y1, X2, Y2, D, Q; } }
    namespace Help { public static class NcLicense { public static string Get(string module) => null; } }

    namespace Extensions.NcApi
    {
        public interface INetcadRibbonManager
        {
            List<int> GetRIBAsGUIDetailsList(string file, string module, string filter, IntPtr instance, INetcadOnCommand handler);
            void RegisterMenu(List<int> commands, INetcadOnCommand handler);
        }
    }
}

namespace Netcad.Workflow
{
    public static class NetcadWorkflowManager
    {
        public static List<IOperatorProvider> Providers = new List<IOperatorProvider>();
        public static void _RegisterOperatorProvider(IOperatorProvider provider) => Providers.Add(provider);
    }
}

namespace Netcad.Interop.Current
{
    /// <summary>Хост без ленты</summary>
    public class NetcadApplication
    {
        public static NetcadApplication Current = new NetcadApplication();
        public static NcApiX.NcApp CurrentCOM = new NcApiX.NcApp();
        public static Dictionary<int, Action> Commands = new Dictionary<int, Action>();
        static NetcadModule listener;
        public List<NMath.NcLine> Lines = new List<NMath.NcLine>();

        public T GetInterfaceByName<T>() where T : class => this as T;
        public void Message(string text) => Console.WriteLine(text);

        public static void Load(NetcadModule module)
        {
            var i = module.OnCreate(new ModuleInitEventArgs());
            Console.WriteLine($"{i.Name} {i.Version} {i.Date:d} {i.Author}: {i.Description}");
            var events = new RegisterNetcadEventEventArgs();
            module.OnRegisterEvents(events);
            if (events.Contains(NetcadEventType.TN_WILL_CHANGE)) listener = module;
            var menu = new RegisterMenuItemEventArgs();
            module.OnRegisterMenuItems(menu);
            menu.ForEach(item => Commands[item.ID] = () => module.OnMenuItemClick(new MenuItemClickEventArgs { MenuID = item.ID }));
            Console.WriteLine("Commands: " + string.Join(", ", Commands.Keys));
            NetcadWorkflowManager.Providers.ForEach(p => Console.WriteLine($"{p}: " + string.Join(", ", p.GetOperators())));
        }

        public static void Click(int id)
        {
            if (Commands.ContainsKey(id)) Commands[id](); else Console.WriteLine($"No command {id}");
        }

        public static void ChangeTN(int id)
        {
            var e = new NetcadEventArgs();
            listener?.OnBeforeEvent(e);
            CurrentCOM.Params.TN = id;
            listener?.OnAfterEvent(e);
        }

        static void Main(string[] args)
        {
            var module = (NetcadModule)Activator.CreateInstance(Assembly.LoadFrom(args[0]).GetTypes().First(t => t.IsSubclassOf(typeof(NetcadModule))));
            Load(module);
            foreach (var a in args.Skip(1))
                if (a.StartsWith("tn=")) ChangeTN(int.Parse(a.Substring(3))); else Click(int.Parse(a));
            if (Application.OpenForms.Count > 0) Application.Run(Application.OpenForms[0]);
            module.OnClose();
        }
    }
}
