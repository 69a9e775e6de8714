using CoreDataModelProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'SolveAQWA' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class SolveAQWAInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "SolveAQWA";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="Container">The Container argument.</param>
		/// <param name="ModelContainer">The ModelContainer argument.</param>
		/// <param name="StaticOnly">The StaticOnly argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference Container,CoreDataModelProjectSystem.DataContainerReference ModelContainer,bool StaticOnly)
		{			var ctrl = new SolveAQWAInvoker();
			ctrl.SetContainer(Container);
			ctrl.SetModelContainer(ModelContainer);
			ctrl.SetStaticOnly(StaticOnly);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="Container">The Container argument.</param>
		/// <param name="ModelContainer">The ModelContainer argument.</param>
		/// <param name="StaticOnly">The StaticOnly argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference Container,CoreDataModelProjectSystem.DataContainerReference ModelContainer,bool StaticOnly)
		{			var ctrl = new SolveAQWAInvoker();
			ctrl.SetContainer(Container);
			ctrl.SetModelContainer(ModelContainer);
			ctrl.SetStaticOnly(StaticOnly);
			((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of SolveAQWAInvoker to specify arguments.
		/// </summary>
		/// <returns>A SolveAQWAInvoker object.</returns>
		public static SolveAQWAInvoker Create()
		{			return new SolveAQWAInvoker();
        }

        /// <summary>
        /// Sets the Container argument value.
        /// </summary>
        /// <param name="Container">The Container argument value.</param>
        public SolveAQWAInvoker SetContainer(CoreDataModelProjectSystem.DataContainerReference Container)
		{			_args["Container"] = Container;
			return this; 
}

        /// <summary>
        /// Sets the ModelContainer argument value.
        /// </summary>
        /// <param name="ModelContainer">The ModelContainer argument value.</param>
        public SolveAQWAInvoker SetModelContainer(CoreDataModelProjectSystem.DataContainerReference ModelContainer)
		{			_args["ModelContainer"] = ModelContainer;
			return this; 
}

        /// <summary>
        /// Sets the StaticOnly argument value.
        /// </summary>
        /// <param name="StaticOnly">The StaticOnly argument value.</param>
        public SolveAQWAInvoker SetStaticOnly(bool StaticOnly)
		{			_args["StaticOnly"] = StaticOnly;
			return this; 
}

		/// <summary>
		/// Invokes the command using the provided command context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		public void InvokeAndWait(CoreCommands.IProtectedContext context)
		{			((CoreCommands.IQueryContext)context).InvokeAsync(Name, this._args).Wait();
		}
		
		/// <summary>
		/// Invokes the command using the provided command context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <returns>A CommandAsyncResult object.</returns>
		public CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context)
		{			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name, this._args);
        }
	}
}
