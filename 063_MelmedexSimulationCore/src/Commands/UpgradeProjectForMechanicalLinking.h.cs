using Melmedex.Core.Commands;
using Melmedex.Core.Converters;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.NameServer;
using Melmedex.Core.Rpc;
using Melmedex.Core.Rpc.Converters;
using Melmedex.Core.Statements.ScriptExpressions;
using Melmedex.Core.Utilities;
using Melmedex.Core.Work;
using Melmedex.RemoteControl;
using Melmedex.Services.Jobs;
using System;
using System.CodeDom.Compiler;
using Melmedex.Common.UiCore;
using Melmedex.Wfc.RemoteProcedureCalls;
using Melmedex.Simulation.RemoteItf;
using Melmedex.Core.Graphics;
using Melmedex.Addins.Services;
using Melmedex.Addins.ConfigData;
using MelmedexWB = Melmedex.Wfc.RemoteProcedureCalls.IMelmedexWB;
using Solver = Melmedex.Wfc.RemoteProcedureCalls.ISolver;
using Melmedex.Core.Workers;
using Melmedex.Core.Data.UI;
using Melmedex.Core.Hosting;
using Melmedex.Wfc.Library;
using Melmedex.Wfc.EventSystem;
using Melmedex.Wfc.Library.IO;
using STAssermbly = Melmedex.Simulation.Assembly.Services;
using Microsoft.Win32;
using Core = Melmedex.Services.Core;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpgradeProjectForMechanicalLinkingInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            UpgradeProjectForMechanicalLinkingInvoker invoker = new UpgradeProjectForMechanicalLinkingInvoker();
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context)
        {
            UpgradeProjectForMechanicalLinkingInvoker invoker = new UpgradeProjectForMechanicalLinkingInvoker();
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpgradeProjectForMechanicalLinkingInvoker Create()
        {
            return new UpgradeProjectForMechanicalLinkingInvoker();
        }

        public static System.String Name = "UpgradeProjectForMechanicalLinking";

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
