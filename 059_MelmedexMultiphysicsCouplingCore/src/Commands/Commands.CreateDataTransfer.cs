namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateDataTransferInvoker
	{
		public static string Name = "CreateDataTransfer";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, DataReference SourceParticipant, DataReference SourceRegion, DataReference SourceVariable, DataReference TargetParticipant, DataReference TargetRegion, DataReference TargetVariable)
		{
			CreateDataTransferInvoker invoker = new CreateDataTransferInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetSourceParticipant(SourceParticipant);
			invoker.SetSourceRegion(SourceRegion);
			invoker.SetSourceVariable(SourceVariable);
			invoker.SetTargetParticipant(TargetParticipant);
			invoker.SetTargetRegion(TargetRegion);
			invoker.SetTargetVariable(TargetVariable);
			Output<DataReference> DataTransfer = new Output<DataReference>();
			invoker.SetDataTransfer(DataTransfer);
			context.InvokeAsync(CreateDataTransferInvoker.Name, invoker._args);
			return DataTransfer;
		}
		
		public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, DataReference SourceParticipant, DataReference SourceRegion, DataReference SourceVariable, DataReference TargetParticipant, DataReference TargetRegion, DataReference TargetVariable)
		{
			CreateDataTransferInvoker invoker = new CreateDataTransferInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetSourceParticipant(SourceParticipant);
			invoker.SetSourceRegion(SourceRegion);
			invoker.SetSourceVariable(SourceVariable);
			invoker.SetTargetParticipant(TargetParticipant);
			invoker.SetTargetRegion(TargetRegion);
			invoker.SetTargetVariable(TargetVariable);
			Output<DataReference> DataTransfer = new Output<DataReference>();
			invoker.SetDataTransfer(DataTransfer);
			context.InvokeAsync(CreateDataTransferInvoker.Name, invoker._args).Wait();
			return DataTransfer.Get();
		}	

		public static CreateDataTransferInvoker Create()
		{
			return new CreateDataTransferInvoker();
		}

		public CreateDataTransferInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public CreateDataTransferInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}

		public CreateDataTransferInvoker SetSourceParticipant(DataReference SourceParticipant)
		{
			_args["SourceParticipant"] = SourceParticipant;
			return this;
		}

		public CreateDataTransferInvoker SetSourceRegion(DataReference SourceRegion)
		{
			_args["SourceRegion"] = SourceRegion;
			return this;
		}

		public CreateDataTransferInvoker SetSourceVariable(DataReference SourceVariable)
		{
			_args["SourceVariable"] = SourceVariable;
			return this;
		}

		public CreateDataTransferInvoker SetTargetParticipant(DataReference TargetParticipant)
		{
			_args["TargetParticipant"] = TargetParticipant;
			return this;
		}

		public CreateDataTransferInvoker SetTargetRegion(DataReference TargetRegion)
		{
			_args["TargetRegion"] = TargetRegion;
			return this;
		}

		public CreateDataTransferInvoker SetTargetVariable(DataReference TargetVariable)
		{
			_args["TargetVariable"] = TargetVariable;
			return this;
		}

		public CreateDataTransferInvoker SetDataTransfer(Output<DataReference> DataTransfer)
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
