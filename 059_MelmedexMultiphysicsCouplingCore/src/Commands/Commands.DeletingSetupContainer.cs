namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeletingSetupContainerInvoker
	{
		public static string Name = "DeletingSetupContainer";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			DeletingSetupContainerInvoker invoker = new DeletingSetupContainerInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(Name, invoker._args);
		}
		
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			DeletingSetupContainerInvoker invoker = new DeletingSetupContainerInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(Name, invoker._args).Wait();
		}	

		public static DeletingSetupContainerInvoker Create()
		{
			return new DeletingSetupContainerInvoker();
		}

		public DeletingSetupContainerInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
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
