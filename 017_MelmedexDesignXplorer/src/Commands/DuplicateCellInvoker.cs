using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DuplicateCellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "DuplicateCell";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the DuplicateCell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateCellInvoker invoker = new DuplicateCellInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the DuplicateCell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateCellInvoker invoker = new DuplicateCellInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new DuplicateCell command invoker.
        /// </summary>
        public static DuplicateCellInvoker Create()
        {
            return new DuplicateCellInvoker();
        }
    }
}
