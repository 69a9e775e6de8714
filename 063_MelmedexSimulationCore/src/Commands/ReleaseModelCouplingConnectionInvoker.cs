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
    public class ReleaseModelCouplingConnectionInvoker
    {

        ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "ReleaseModelCouplingConnection";

        /// <summary>
        /// Invokes the ReleaseModelCouplingConnection command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer, bool ShouldDeleteCouplingConnection)
        {
            var args = new ReleaseModelCouplingConnectionInvoker();
            args.SetContainer(Container);
            args.SetCouplingClientContainer(CouplingClientContainer);
            args.SetShouldDeleteCouplingConnection(ShouldDeleteCouplingConnection);
            return context.InvokeAsync(Name, args._args);
        }

        /// <summary>
        /// Invokes the ReleaseModelCouplingConnection command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer, bool ShouldDeleteCouplingConnection)
        {
            var args = new ReleaseModelCouplingConnectionInvoker();
            args.SetContainer(Container);
            args.SetCouplingClientContainer(CouplingClientContainer);
            args.SetShouldDeleteCouplingConnection(ShouldDeleteCouplingConnection);
            context.InvokeAsync(Name, args._args).Wait();
        }

        ///<summary>
        /// Creates a ReleaseModelCouplingConnection that can be invoked with commands names.
        ///</summary>
        public static ReleaseModelCouplingConnectionInvoker Create() { return new ReleaseModelCouplingConnectionInvoker(); }
        /// <summary>
        /// Sets the Container parameter on this action.
        /// </summary>
        public ReleaseModelCouplingConnectionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) { _args["Container"] = Container; return this; }

        /// <summary>
        /// Sets the CouplingClientContainer parameter on this action.
        /// </summary>
        public ReleaseModelCouplingConnectionInvoker SetCouplingClientContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingClientContainer) { _args["CouplingClientContainer"] = CouplingClientContainer; return this; }

        /// <summary>
        /// Sets the ShouldDeleteCouplingConnection parameter on this action.
        /// </summary>
        public ReleaseModelCouplingConnectionInvoker SetShouldDeleteCouplingConnection(bool ShouldDeleteCouplingConnection) { _args["ShouldDeleteCouplingConnection"] = ShouldDeleteCouplingConnection; return this; }

        /// <summary>
        /// Invokes the ReleaseModelCouplingConnection command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(Name, _args).Wait(); }
        /// <summary>
        /// Invokes the ReleaseModelCouplingConnection command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(Name, _args); }
    }
}
