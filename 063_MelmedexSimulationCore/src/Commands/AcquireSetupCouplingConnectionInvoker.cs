using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace Melmedex.Simulation.Core.Commands
{
    ///<summary>
    /// Use to invoke this command
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireSetupCouplingConnectionInvoker
    {

        ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "AcquireSetupCouplingConnection";

        /// <summary>
        /// Invokes the AcquireSetupCouplingConnection command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            var args = new AcquireSetupCouplingConnectionInvoker();
            args.SetContainer(Container);
            args.SetCouplingServerContainer(CouplingServerContainer);
            return context.InvokeAsync(Name, args._args);
        }

        /// <summary>
        /// Invokes the AcquireSetupCouplingConnection command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            var args = new AcquireSetupCouplingConnectionInvoker();
            args.SetContainer(Container);
            args.SetCouplingServerContainer(CouplingServerContainer);
            context.InvokeAsync(Name, args._args).Wait();
        }

        ///<summary>
        /// Creates a AcquireSetupCouplingConnection that can be invoked with commands names.
        ///</summary>
        public static AcquireSetupCouplingConnectionInvoker Create() { return new AcquireSetupCouplingConnectionInvoker(); }
        /// <summary>
        /// Sets the Container parameter on this action.
        /// </summary>
        public AcquireSetupCouplingConnectionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) { _args["Container"] = Container; return this; }

        /// <summary>
        /// Sets the CouplingServerContainer parameter on this action.
        /// </summary>
        public AcquireSetupCouplingConnectionInvoker SetCouplingServerContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer) { _args["CouplingServerContainer"] = CouplingServerContainer; return this; }

        /// <summary>
        /// Invokes the AcquireSetupCouplingConnection command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(Name, _args).Wait(); }
        /// <summary>
        /// Invokes the AcquireSetupCouplingConnection command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(Name, _args); }
    }
}
