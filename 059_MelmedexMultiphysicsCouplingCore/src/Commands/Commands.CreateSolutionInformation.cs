namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateSolutionInformationInvoker
	{
		public static string Name = "CreateSolutionInformation";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, string SolutionInformationFilePath)
		{
			CreateSolutionInformationInvoker invoker = new CreateSolutionInformationInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetSolutionInformationFilePath(SolutionInformationFilePath);
			Output<DataReference> SolutionInformation = new Output<DataReference>();
			invoker.SetSolutionInformation(SolutionInformation);
			context.InvokeAsync(CreateSolutionInformationInvoker.Name, invoker._args);
			return SolutionInformation;
		}
		
		public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, string SolutionInformationFilePath)
		{
			CreateSolutionInformationInvoker invoker = new CreateSolutionInformationInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetSolutionInformationFilePath(SolutionInformationFilePath);
			Output<DataReference> SolutionInformation = new Output<DataReference>();
			invoker.SetSolutionInformation(SolutionInformation);
			context.InvokeAsync(CreateSolutionInformationInvoker.Name, invoker._args).Wait();
			return SolutionInformation.Get();
		}	

		public static CreateSolutionInformationInvoker Create()
		{
			return new CreateSolutionInformationInvoker();
		}

		public CreateSolutionInformationInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public CreateSolutionInformationInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}

		public CreateSolutionInformationInvoker SetSolutionInformationFilePath(string SolutionInformationFilePath)
		{
			_args["SolutionInformationFilePath"] = SolutionInformationFilePath;
			return this;
		}

		public CreateSolutionInformationInvoker SetSolutionInformation(Output<DataReference> SolutionInformation)
		{
			_args["SolutionInformation"] = SolutionInformation;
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
