using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;
using Melviren.Simulation.RemoteItf;
using Microsoft.Win32;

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
