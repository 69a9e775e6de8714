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
    public class InvalidateCoupledUpdateInvoker
    {

        ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "InvalidateCoupledUpdate";

        /// <summary>
        /// Invokes the InvalidateCoupledUpdate command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var args = new InvalidateCoupledUpdateInvoker();
            args.SetContainer(Container);
            return context.InvokeAsync(Name, args._args);
        }

        /// <summary>
        /// Invokes the InvalidateCoupledUpdate command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var args = new InvalidateCoupledUpdateInvoker();
            args.SetContainer(Container);
            context.InvokeAsync(Name, args._args).Wait();
        }

        ///<summary>
        /// Creates a InvalidateCoupledUpdate that can be invoked with commands names.
        ///</summary>
        public static InvalidateCoupledUpdateInvoker Create() { return new InvalidateCoupledUpdateInvoker(); }
        /// <summary>
        /// Sets the Container parameter on this action.
        /// </summary>
        public InvalidateCoupledUpdateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) { _args["Container"] = Container; return this; }

        /// <summary>
        /// Invokes the InvalidateCoupledUpdate command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(Name, _args).Wait(); }
        /// <summary>
        /// Invokes the InvalidateCoupledUpdate command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(Name, _args); }
    }
}
