using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

// The callers invoke these commands through the command class itself; the generated invokers hold the invocation.
namespace Melmedex.ForteAddin.Commands
{
    public partial class StopRunningSolution
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            StopRunningSolutionInvoker.InvokeAndWait(context, Container);
        }
    }

    public partial class SendSaveCommandToICE
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            SendSaveCommandToICEInvoker.InvokeAndWait(context, Container);
        }
    }

    public partial class LaunchForteSessionFresh
    {
        /// <summary>The Component values of the two cells that launch FORTE (see LaunchForte): the setup cell runs
        /// the mesh setup and the solver (11), the SMG cell the sector mesh (0).</summary>
        public enum InitialSchematicState
        {
            ForteSimulationMeshGenerator = 0,
            ForteSetup = 11
        }
    }
}
