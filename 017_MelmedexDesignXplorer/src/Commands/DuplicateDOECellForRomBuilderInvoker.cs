using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DuplicateDOECellForRomBuilderInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "DuplicateDOECellForRomBuilder";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the DuplicateDOECellForRomBuilder command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDOECellForRomBuilderInvoker invoker = new DuplicateDOECellForRomBuilderInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the DuplicateDOECellForRomBuilder command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDOECellForRomBuilderInvoker invoker = new DuplicateDOECellForRomBuilderInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new DuplicateDOECellForRomBuilder command invoker.
        /// </summary>
        public static DuplicateDOECellForRomBuilderInvoker Create()
        {
            return new DuplicateDOECellForRomBuilderInvoker();
        }
    }
}
