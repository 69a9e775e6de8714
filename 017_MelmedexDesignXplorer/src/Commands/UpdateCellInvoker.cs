using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpdateCellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "UpdateCell";
		private ArgumentDictionary _args = new ArgumentDictionary();

        public UpdateCellInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

		/// <summary>
		/// Invoke the UpdateCell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			UpdateCellInvoker invoker = new UpdateCellInvoker();
			invoker.SetContainer(Container);
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args ).Wait();
		}

		/// <summary>
		/// Invoke the UpdateCell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			UpdateCellInvoker invoker = new UpdateCellInvoker();
			invoker.SetContainer(Container);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args );
		}

        /// <summary>
        /// Create a new UpdateCell command invoker.
        /// </summary>
        public static UpdateCellInvoker Create()
        {
            return new UpdateCellInvoker();
        }
    }
}
