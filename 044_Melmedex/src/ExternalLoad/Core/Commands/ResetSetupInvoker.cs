using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using A = Melmedex.Core;
#pragma warning restore 1591

namespace Melmedex.ExternalLoad.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetSetupInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        #region Execution methods
        /// <summary>
        /// The name of this command.
        /// </summary>
        public static string Name = "ResetSetup";

        /// <summary>
        /// Run this command asynchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="Container"></param>
        public static A.Commands.CommandAsyncResult InvokeAsync(A.Commands.IProtectedContext context, A.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new ResetSetupInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Run this command synchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="Container"></param>
        public static void InvokeAndWait(A.Commands.IProtectedContext context, A.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new ResetSetupInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an instance of the invoker, which can then be customized with specific argument values.
        /// </summary>
        public static ResetSetupInvoker Create()
        {
            return new ResetSetupInvoker();
        }
        #endregion
        #region Setters for each argument, which return the invoker itself
        public ResetSetupInvoker SetContainer(A.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        #endregion
        #region IQueryExecution method implementations that call the static methods on Name
        public void InvokeAndWait(A.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public A.Commands.CommandAsyncResult InvokeAsync(A.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion
    }
}
