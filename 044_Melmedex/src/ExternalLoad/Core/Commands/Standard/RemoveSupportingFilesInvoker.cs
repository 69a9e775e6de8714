using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using A = Melmedex.Core;
#pragma warning restore 1591

namespace Melmedex.ExternalLoad.Core.Commands.Standard
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveSupportingFilesInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        #region Execution methods
        /// <summary>
        /// The name of this command.
        /// </summary>
        public static string Name = "RemoveSupportingFiles";

        /// <summary>
        /// Run this command asynchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="FileDataProperty"></param>
        public static A.Commands.CommandAsyncResult InvokeAsync(A.Commands.IProtectedContext context, A.DataModel.DataReference FileDataProperty)
        {
            var invoker = new RemoveSupportingFilesInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Run this command synchronously.
        /// </summary>
        /// <param name="context">A context in which to run the command.</param>
        /// <param name="FileDataProperty"></param>
        public static void InvokeAndWait(A.Commands.IProtectedContext context, A.DataModel.DataReference FileDataProperty)
        {
            var invoker = new RemoveSupportingFilesInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an instance of the invoker, which can then be customized with specific argument values.
        /// </summary>
        public static RemoveSupportingFilesInvoker Create()
        {
            return new RemoveSupportingFilesInvoker();
        }
        #endregion
        #region Setters for each argument, which return the invoker itself
        public RemoveSupportingFilesInvoker SetFileDataProperty(A.DataModel.DataReference FileDataProperty)
        {
            _args["FileDataProperty"] = FileDataProperty;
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
