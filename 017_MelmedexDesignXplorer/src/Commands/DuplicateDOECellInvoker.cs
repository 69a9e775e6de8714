using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DuplicateDOECellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "DuplicateDOECell";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the DuplicateDOECell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDOECellInvoker invoker = new DuplicateDOECellInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the DuplicateDOECell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDOECellInvoker invoker = new DuplicateDOECellInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new DuplicateDOECell command invoker.
        /// </summary>
        public static DuplicateDOECellInvoker Create()
        {
            return new DuplicateDOECellInvoker();
        }
    }
}
