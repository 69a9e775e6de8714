using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DuplicateDirectOptimizationCellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "DuplicateDirectOptimizationCell";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the DuplicateDirectOptimizationCell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDirectOptimizationCellInvoker invoker = new DuplicateDirectOptimizationCellInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the DuplicateDirectOptimizationCell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDirectOptimizationCellInvoker invoker = new DuplicateDirectOptimizationCellInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new DuplicateDirectOptimizationCell command invoker.
        /// </summary>
        public static DuplicateDirectOptimizationCellInvoker Create()
        {
            return new DuplicateDirectOptimizationCellInvoker();
        }
    }
}
