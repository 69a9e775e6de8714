using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This class exists for convenient invocation of the `InitializeAddin` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InitializeAddinInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            InitializeAddinInvoker invoker = new InitializeAddinInvoker();
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        public static void InvokeAndWait(IProtectedContext context)
        {
            InitializeAddinInvoker invoker = new InitializeAddinInvoker();
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static InitializeAddinInvoker Create()
        {
            return new InitializeAddinInvoker();
        }

        /// <summary>
        /// The name of the command being wrapped.
        /// </summary>
        public static string Name = "InitializeAddin";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
