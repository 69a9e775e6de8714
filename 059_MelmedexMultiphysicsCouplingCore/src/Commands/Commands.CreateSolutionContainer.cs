namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateSolutionContainerInvoker
	{
		public static string Name = "CreateSolutionContainer";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, object AllSystemProperties)
		{
			CreateSolutionContainerInvoker invoker = new CreateSolutionContainerInvoker();
			invoker.SetName(Name);
			invoker.SetSystem(System);
			invoker.SetCreatedContainer(CreatedContainer);
			invoker.SetAllSystemProperties(AllSystemProperties);
			return context.InvokeAsync(CreateSolutionContainerInvoker.Name, invoker._args);
		}
		
		public static void InvokeAndWait(IProtectedContext context, string Name, DataReference System, Output<DataContainerReference> CreatedContainer, object AllSystemProperties)
		{
			CreateSolutionContainerInvoker invoker = new CreateSolutionContainerInvoker();
			invoker.SetName(Name);
			invoker.SetSystem(System);
			invoker.SetCreatedContainer(CreatedContainer);
			invoker.SetAllSystemProperties(AllSystemProperties);
			context.InvokeAsync(CreateSolutionContainerInvoker.Name, invoker._args).Wait();
		}	

		public static CreateSolutionContainerInvoker Create()
		{
			return new CreateSolutionContainerInvoker();
		}

		public CreateSolutionContainerInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}

		public CreateSolutionContainerInvoker SetSystem(DataReference System)
		{
			_args["System"] = System;
			return this;
		}

		public CreateSolutionContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
		{
			_args["CreatedContainer"] = CreatedContainer;
			return this;
		}

		public CreateSolutionContainerInvoker SetAllSystemProperties(object AllSystemProperties)
		{
			_args["AllSystemProperties"] = AllSystemProperties;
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
