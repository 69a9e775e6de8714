using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RefreshCellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "RefreshCell";
		private ArgumentDictionary _args = new ArgumentDictionary();

        public RefreshCellInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

		/// <summary>
		/// Invoke the RefreshCell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			RefreshCellInvoker invoker = new RefreshCellInvoker();
			invoker.SetContainer(Container);
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args ).Wait();
		}

		/// <summary>
		/// Invoke the RefreshCell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			RefreshCellInvoker invoker = new RefreshCellInvoker();
			invoker.SetContainer(Container);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args );
		}

        /// <summary>
        /// Create a new RefreshCell command invoker.
        /// </summary>
        public static RefreshCellInvoker Create()
        {
            return new RefreshCellInvoker();
        }
    }
}
