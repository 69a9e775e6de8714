namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DuplicateDataTransferInvoker
	{
		public static string Name = "DuplicateDataTransfer";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference DataTransfer)
		{
			DuplicateDataTransferInvoker invoker = new DuplicateDataTransferInvoker();
			invoker.SetDataTransfer(DataTransfer);
			Output<DataReference> DuplicatedDataTransfer = new Output<DataReference>();
			invoker.SetDuplicatedDataTransfer(DuplicatedDataTransfer);
			context.InvokeAsync(Name, invoker._args);
			return DuplicatedDataTransfer;
		}
		
		public static DataReference InvokeAndWait(IProtectedContext context, DataReference DataTransfer)
		{
			DuplicateDataTransferInvoker invoker = new DuplicateDataTransferInvoker();
			invoker.SetDataTransfer(DataTransfer);
			Output<DataReference> DuplicatedDataTransfer = new Output<DataReference>();
			invoker.SetDuplicatedDataTransfer(DuplicatedDataTransfer);
			context.InvokeAsync(Name, invoker._args).Wait();
			return DuplicatedDataTransfer.Get();
		}	

		public static DuplicateDataTransferInvoker Create()
		{
			return new DuplicateDataTransferInvoker();
		}

		public DuplicateDataTransferInvoker SetDataTransfer(DataReference DataTransfer)
		{
			_args["DataTransfer"] = DataTransfer;
			return this;
		}

		public DuplicateDataTransferInvoker SetDuplicatedDataTransfer(Output<DataReference> DuplicatedDataTransfer)
		{
			_args["DuplicatedDataTransfer"] = DuplicatedDataTransfer;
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
