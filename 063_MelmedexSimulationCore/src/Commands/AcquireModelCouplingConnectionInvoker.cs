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
    public class AcquireModelCouplingConnectionInvoker
    {

        ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "AcquireModelCouplingConnection";

        /// <summary>
        /// Invokes the AcquireModelCouplingConnection command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        {
            var args = new AcquireModelCouplingConnectionInvoker();
            args.SetContainer(Container);
            args.SetCouplingClientContainer(CouplingClientContainer);
            return context.InvokeAsync(Name, args._args);
        }

        /// <summary>
        /// Invokes the AcquireModelCouplingConnection command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer)
        {
            var args = new AcquireModelCouplingConnectionInvoker();
            args.SetContainer(Container);
            args.SetCouplingClientContainer(CouplingClientContainer);
            context.InvokeAsync(Name, args._args).Wait();
        }

        ///<summary>
        /// Creates a AcquireModelCouplingConnection that can be invoked with commands names.
        ///</summary>
        public static AcquireModelCouplingConnectionInvoker Create() { return new AcquireModelCouplingConnectionInvoker(); }
        /// <summary>
        /// Sets the Container parameter on this action.
        /// </summary>
        public AcquireModelCouplingConnectionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) { _args["Container"] = Container; return this; }

        /// <summary>
        /// Sets the CouplingClientContainer parameter on this action.
        /// </summary>
        public AcquireModelCouplingConnectionInvoker SetCouplingClientContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer) { _args["CouplingClientContainer"] = CouplingClientContainer; return this; }

        /// <summary>
        /// Invokes the AcquireModelCouplingConnection command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(Name, _args).Wait(); }
        /// <summary>
        /// Invokes the AcquireModelCouplingConnection command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(Name, _args); }
    }
}
