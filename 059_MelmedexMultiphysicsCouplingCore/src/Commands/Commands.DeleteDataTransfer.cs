namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeleteDataTransferInvoker
	{
		public static string Name = "DeleteDataTransfer";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference DataTransfer)
		{
			DeleteDataTransferInvoker invoker = new DeleteDataTransferInvoker();
			invoker.SetDataTransfer(DataTransfer);
			return context.InvokeAsync(Name, invoker._args);
		}
		
		public static void InvokeAndWait(IProtectedContext context, DataReference DataTransfer)
		{
			DeleteDataTransferInvoker invoker = new DeleteDataTransferInvoker();
			invoker.SetDataTransfer(DataTransfer);
			context.InvokeAsync(Name, invoker._args).Wait();
		}	

		public static DeleteDataTransferInvoker Create()
		{
			return new DeleteDataTransferInvoker();
		}

		public DeleteDataTransferInvoker SetDataTransfer(DataReference DataTransfer)
		{
			_args["DataTransfer"] = DataTransfer;
			return this;
		}

		/// <summary>
		/// Invokes the command and waits until the command finishes execution.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		
		/// <summary>
		/// Invokes the command asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	}
}
