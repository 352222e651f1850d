/*
 * Runs a Netcad plug-in module that registers its workflow operators, its menu and ribbon
 * commands, and a listener for the TN_WILL_CHANGE event. On creation it registers the operator
 * provider and describes the module to the host. Before a TN_WILL_CHANGE event it reads the
 * current TN id from the host parameters and removes that TN from the network configuration.
 * Classic menu clicks and ribbon commands both end in Execute, which maps command ids to
 * NetworkRibMenu actions.
 */
using System;

using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

using Netcad.Interop;
using Netcad.Interop.Extensions.NcApi;
using Netcad.Interop.Extensions.NcApi.Types;
using Netcad.Interop.Help;
using Netcad.Interop.Misc;
using Netcad.Interop.Modules;
using Netcad.Interop.NcApiX;
using Netcad.Interop.NMath;
using Netcad.Interop.Current;
using NCNetworkLib.Utils;
using NCNetworkLib.Network;
using Netcad.Interop.Workflow;
using Netcad.Workflow;
using Netcad.Interop.Modules.Attributes;

namespace Netcad.Modules
{
    /// <summary>
    /// Подключаемый модуль вычислений для Netcad
    /// </summary>
    public sealed class MainModule : NetcadModule, INetcadOnCommand
    {
        /// <summary>
        /// Создание модуля. Обязательная реализация для подключаемого модуля вычислений
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override TModuleInfo OnCreate(ModuleInitEventArgs e)
        {
            // регаем процессор рабочего процесса
            Netcad.Workflow.NetcadWorkflowManager._RegisterOperatorProvider(new NCNetworkLib.Workflow.OperatorProvider());

            // The version reported to the host comes from the executing assembly's metadata.
            return new TModuleInfo()
            {
                Name = "NCNetwork",
                Description = NCNetworkLib.Utils.ModuleHelpers.ModuleDescription,
                Author = Author,
                Version = Assembly.GetExecutingAssembly().GetName().Version,
                Date = new DateTime(2011, 11, 01)
            };
        }

        protected override void OnRegisterEvents(RegisterNetcadEventEventArgs e)
        {
            // This subscription is what delivers TN_WILL_CHANGE to OnBeforeEvent; without it the
            // TN removal there never runs.
            e.Register(NetcadEventType.TN_WILL_CHANGE, NetcadEventPriority.NcRecalc);
            base.OnRegisterEvents(e);
        }

        protected override void OnRegisterMenuItems(RegisterMenuItemEventArgs e)
        {
            // ID 18200 matches the first case in Execute, so clicking this item opens the network
            // settings through OnMenuItemClick.
            e.Register(new NetcadMenuItem()
            {
                ID = 18200,//основная конфигурация
                Name = ModuleHelpers.ModuleNameInMenu + "|&" + ModuleHelpers.NETWORK_SETTING_TEXT,
                RegMenu = true,
                DllHandle = unchecked((UInt32)GetHINSTANCE()),
                ShortModuleName = "NCNetwork",
                Hint = ModuleHelpers.NETWORK_SETTING_HINT,
                HelpID = ModuleHelpers.NETWORK_SETTING_HELPID,

            });

            // When the host exposes no ribbon manager, only the classic menu item above is
            // registered.
            INetcadRibbonManager ribbonManager = NetcadApplication.Current.GetInterfaceByName<INetcadRibbonManager>();
            if (ribbonManager != null)
            {
                NetworkModuleLicController ncLis = new NetworkModuleLicController();
                // Ribbon commands are added only when a license exists and contains the E or K
                // flag; otherwise the ribbon gets nothing from this module.
                if (ncLis.IsHaveLis)
                    if (ncLis.IsLisContainsE || ncLis.IsLisContainsK)
                    {

                        // NCNetwork.RIB is looked up in the folder that holds this assembly. The
                        // license's command filter is applied to its items, and this module is
                        // passed in so ribbon commands reach Execute.
                        var ribbonItems = ribbonManager.GetRIBAsGUIDetailsList(Path.Combine(
                                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                        "NCNetwork.RIB"), "NCNetwork", ncLis.GetCommandFilter(), this.ModuleHInstance, this);
                        ribbonManager.RegisterMenu(ribbonItems, this);
                    }
            }

            base.OnRegisterMenuItems(e);
        }

        internal Int32 GetHINSTANCE()
        {
            // The handle is truncated on a 64-bit process; the menu item converts it to
            // UInt32 as its DllHandle.
            return unchecked((Int32)Marshal.GetHINSTANCE(GetType().Module).ToInt64());
        }

        protected override Boolean OnBeforeEvent(NetcadEventArgs e)
        {
            if (e.Event == NetcadEventType.TN_WILL_CHANGE)
            {
                // id starts at zero and is passed by reference; the call's return value is taken
                // as the TN id.
                UInt16 id = 0;
                // The id is read before the change happens, so the configuration entry is removed
                // while it still matches the TN being changed.
                int tn = NetcadApplication.CurrentCOM.Params.NC_GetLongParam(91, System.IntPtr.Zero, ref id);
                // удаление из сетевой конфигурации TN по ID
                NetworkRibMenu.RemoveTN(tn);
            }
            return base.OnBeforeEvent(e);
        }

        protected override Boolean OnAfterEvent(NetcadEventArgs e)
        {
            return base.OnAfterEvent(e);
        }

        protected override Int32 OnMenuItemClick(MenuItemClickEventArgs e)
        {
            // The short module name is passed empty because Execute ignores it; its result is cast
            // to the integer the host expects.
            return (int)Execute(string.Empty, e.MenuID);
        }

        protected override Boolean OnClose()
        {
            return base.OnClose();
        }
        #region INetcadOnCommand Members
        /// <summary>
        /// Dispatch uses only commandId. For example, 18203 runs the unreachable analysis, while an
        /// unlisted id such as 18202 matches no case and does nothing.
        /// </summary>
        public NetcadResult Execute(string shortModuleName, int commandId)
        {
            switch (commandId)
            {
                case 18200: //вкладка сетевой конфигурации
                    NetworkRibMenu.NetworkSettings();
                    break;
                case 18201://анализ потерь напора
                    NetworkRibMenu.MakeEffectAnalysis();
                    break;
                case 18203:
                    NetworkRibMenu.MakeUnreachableAnalysis();
                    break;
                case 18204:
                    NetworkRibMenu.MakeTNUpdate();
                    break;
            }
            // OK is returned for every command id, including ids that matched no case.
            return NetcadResult.OK;

        }
        #endregion
    }
}
