using Melmedex.Core.Commands;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DuplicateDOECellForSixSigmaInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "DuplicateDOECellForSixSigma";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invoke the DuplicateDOECellForSixSigma command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDOECellForSixSigmaInvoker invoker = new DuplicateDOECellForSixSigmaInvoker();
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		/// <summary>
		/// Invoke the DuplicateDOECellForSixSigma command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			DuplicateDOECellForSixSigmaInvoker invoker = new DuplicateDOECellForSixSigmaInvoker();
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

        /// <summary>
        /// Create a new DuplicateDOECellForSixSigma command invoker.
        /// </summary>
        public static DuplicateDOECellForSixSigmaInvoker Create()
        {
            return new DuplicateDOECellForSixSigmaInvoker();
        }
    }
}
