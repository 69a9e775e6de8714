using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ObsoleteGetGoalQueryInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "ObsoleteGetGoalQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        ///  Executes the process driver script with the specified parameters.
        /// </summary>
        static public CommandAsyncResult InvokeAsync(IQueryContext context
        )
        {
            var invoker = new ObsoleteGetGoalQueryInvoker();

            return context.InvokeAsync(Name, invoker._args);
        }

        static public void InvokeAndWait(IQueryContext context
        )
        {
            var invoker = new ObsoleteGetGoalQueryInvoker();

            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns a new instance of the ObsoleteGetGoalQueryInvoker
        /// </summary>
        static public ObsoleteGetGoalQueryInvoker Create()
        {
            return new ObsoleteGetGoalQueryInvoker();
        }


    }

}
