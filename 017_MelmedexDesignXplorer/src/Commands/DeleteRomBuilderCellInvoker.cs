using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeleteRomBuilderCellInvoker
	{
		/// <summary>
		/// Name of the command as known by the scripting engine.
		/// </summary>
        public static string Name = "DeleteRomBuilderCell";
		private ArgumentDictionary _args = new ArgumentDictionary();

        public DeleteRomBuilderCellInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

		/// <summary>
		/// Invoke the DeleteRomBuilderCell command and wait for it to finish.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			DeleteRomBuilderCellInvoker invoker = new DeleteRomBuilderCellInvoker();
			invoker.SetContainer(Container);
			((IQueryContext)context).InvokeAsync(Name, invoker._args ).Wait();
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args ).Wait();
		}

		/// <summary>
		/// Invoke the DeleteRomBuilderCell command asynchronously.
		/// </summary>
		/// <param name="context">Context against which to invoke the command.</param>
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			DeleteRomBuilderCellInvoker invoker = new DeleteRomBuilderCellInvoker();
			invoker.SetContainer(Container);
			return ((IQueryContext)context).InvokeAsync(Name, invoker._args );
		}

		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args );
		}

        /// <summary>
        /// Create a new DeleteRomBuilderCell command invoker.
        /// </summary>
        public static DeleteRomBuilderCellInvoker Create()
        {
            return new DeleteRomBuilderCellInvoker();
        }
    }
}
