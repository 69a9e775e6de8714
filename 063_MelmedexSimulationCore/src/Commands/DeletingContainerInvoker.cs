using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Raised on deleting a container and deletes the file associated with the container
	/// </summary>
	/// <param name="Container">Data container being deleted</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeletingContainerInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "DeletingContainer";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container

		)
		{
            DeletingContainerInvoker _instance = new DeletingContainerInvoker();
			
            _instance.SetContainer(Container);
			
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args);
		}
		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container

		)
		{
            DeletingContainerInvoker _instance = new DeletingContainerInvoker();
			_instance.SetContainer(Container);
			
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args).Wait();

		}


		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static DeletingContainerInvoker Create()
		{
			return new DeletingContainerInvoker();
		}

		/// <summary>
		/// Sets Data container being deleted
		/// </summary>
		public DeletingContainerInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
	
}
