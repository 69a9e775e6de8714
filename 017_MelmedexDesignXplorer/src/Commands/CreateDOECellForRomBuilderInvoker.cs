using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateDOECellForRomBuilderInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "CreateDOECellForRomBuilder";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the CreateDOECellForRomBuilder command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			CreateDOECellForRomBuilderInvoker invoker = new CreateDOECellForRomBuilderInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the CreateDOECellForRomBuilder command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			CreateDOECellForRomBuilderInvoker invoker = new CreateDOECellForRomBuilderInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new CreateDOECellForRomBuilder command invoker.
        /// </summary>
        public static CreateDOECellForRomBuilderInvoker Create()
        {
            return new CreateDOECellForRomBuilderInvoker();
        }
    }
}
