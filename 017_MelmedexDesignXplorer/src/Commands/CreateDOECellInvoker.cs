using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateDOECellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "CreateDOECell";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the CreateDOECell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			CreateDOECellInvoker invoker = new CreateDOECellInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the CreateDOECell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			CreateDOECellInvoker invoker = new CreateDOECellInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new CreateDOECell command invoker.
        /// </summary>
        public static CreateDOECellInvoker Create()
        {
            return new CreateDOECellInvoker();
        }
    }
}
