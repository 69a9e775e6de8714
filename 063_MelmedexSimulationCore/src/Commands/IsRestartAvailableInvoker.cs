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
    public class IsRestartAvailableInvoker
    {

        ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "IsRestartAvailable";

        /// <summary>
        /// Invokes the IsRestartAvailable command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object RestartAvailable)
        {
            var args = new IsRestartAvailableInvoker();
            args.SetContainer(Container);
            args.SetRestartAvailable(RestartAvailable);
            return context.InvokeAsync(Name, args._args);
        }

        /// <summary>
        /// Invokes the IsRestartAvailable command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object RestartAvailable)
        {
            var args = new IsRestartAvailableInvoker();
            args.SetContainer(Container);
            args.SetRestartAvailable(RestartAvailable);
            context.InvokeAsync(Name, args._args).Wait();
        }

        ///<summary>
        /// Creates a IsRestartAvailable that can be invoked with commands names.
        ///</summary>
        public static IsRestartAvailableInvoker Create() { return new IsRestartAvailableInvoker(); }
        /// <summary>
        /// Sets the Container parameter on this action.
        /// </summary>
        public IsRestartAvailableInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) { _args["Container"] = Container; return this; }

        /// <summary>
        /// Sets the RestartAvailable parameter on this action.
        /// </summary>
        public IsRestartAvailableInvoker SetRestartAvailable(object RestartAvailable) { _args["RestartAvailable"] = RestartAvailable; return this; }

        /// <summary>
        /// Invokes the IsRestartAvailable command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(Name, _args).Wait(); }
        /// <summary>
        /// Invokes the IsRestartAvailable command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(Name, _args); }
    }
}
