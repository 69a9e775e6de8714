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
    public class ModelCouplingClientReadyForUpdateInvoker
    {

        ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "ModelCouplingClientReadyForUpdate";

        /// <summary>
        /// Invokes the ModelCouplingClientReadyForUpdate command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var args = new ModelCouplingClientReadyForUpdateInvoker();
            args.SetContainer(Container);
            return context.InvokeAsync(Name, args._args);
        }

        /// <summary>
        /// Invokes the ModelCouplingClientReadyForUpdate command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var args = new ModelCouplingClientReadyForUpdateInvoker();
            args.SetContainer(Container);
            context.InvokeAsync(Name, args._args).Wait();
        }

        ///<summary>
        /// Creates a ModelCouplingClientReadyForUpdate that can be invoked with commands names.
        ///</summary>
        public static ModelCouplingClientReadyForUpdateInvoker Create() { return new ModelCouplingClientReadyForUpdateInvoker(); }
        /// <summary>
        /// Sets the Container parameter on this action.
        /// </summary>
        public ModelCouplingClientReadyForUpdateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) { _args["Container"] = Container; return this; }

        /// <summary>
        /// Invokes the ModelCouplingClientReadyForUpdate command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(Name, _args).Wait(); }
        /// <summary>
        /// Invokes the ModelCouplingClientReadyForUpdate command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(Name, _args); }
    }
}
