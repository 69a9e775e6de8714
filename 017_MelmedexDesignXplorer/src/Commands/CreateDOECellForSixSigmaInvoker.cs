using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateDOECellForSixSigmaInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "CreateDOECellForSixSigma";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the CreateDOECellForSixSigma command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			CreateDOECellForSixSigmaInvoker invoker = new CreateDOECellForSixSigmaInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the CreateDOECellForSixSigma command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			CreateDOECellForSixSigmaInvoker invoker = new CreateDOECellForSixSigmaInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new CreateDOECellForSixSigma command invoker.
        /// </summary>
        public static CreateDOECellForSixSigmaInvoker Create()
        {
            return new CreateDOECellForSixSigmaInvoker();
        }
    }
}
