using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEMCFD
{
	/// <summary>
	/// Utilities for invoking the CreateContainer command.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateContainerInvoker
	{
		/// <summary>
		/// Name of the CreateContainer command.
		/// </summary>
		public static string Name = "CreateContainer";

		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Helper method to invoke the CreateContainer command asynchronously.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <param name="Name">Name</param>
		/// <param name="CreatedContainer">CreatedContainer</param>
		/// <returns>A command result.</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
		{
			var invoker = new CreateContainerInvoker();
			invoker.SetName(Name);
			invoker.SetCreatedContainer(CreatedContainer);
			return context.InvokeAsync(CreateContainerInvoker.Name, invoker._args);
		}

		/// <summary>
		/// Helper method to invoke the CreateContainer command and
		/// wait for the result.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <param name="Name">Name</param>
		/// <param name="CreatedContainer">CreatedContainer</param>
		public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
		{
			var invoker = new CreateContainerInvoker();
			invoker.SetName(Name);
			invoker.SetCreatedContainer(CreatedContainer);
			context.InvokeAsync(CreateContainerInvoker.Name, invoker._args).Wait();
		}

		/// <summary>
		/// Create an invoker with the CreateContainer command.
		/// </summary>
		/// <returns>An invoker for the CreateContainer command.</returns>
		public static CreateContainerInvoker Create()
		{
			return new CreateContainerInvoker();
		}

		/// <summary>
		/// Name
		/// </summary>
		/// <param name="Name">Name</param>
		/// <returns>This invoker.</returns>
		public CreateContainerInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}

		/// <summary>
		/// CreatedContainer
		/// </summary>
		/// <param name="CreatedContainer">CreatedContainer</param>
		/// <returns>This invoker.</returns>
		public CreateContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
		{
			_args["CreatedContainer"] = CreatedContainer;
			return this;
		}

		/// <summary>
		/// Invoke the CreateContainer command and wait for the result.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke the CreateContainer command asynchronously.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <returns>A command result.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	}
}
