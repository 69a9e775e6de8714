using CoreDataModelProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'ProcessAQWAModelSavedList' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class ProcessAQWAModelSavedListInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "ProcessAQWAModelSavedList";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="ModelContainer">The ModelContainer argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference ModelContainer)
		{			var ctrl = new ProcessAQWAModelSavedListInvoker();
			ctrl.SetModelContainer(ModelContainer);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="ModelContainer">The ModelContainer argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference ModelContainer)
		{			var ctrl = new ProcessAQWAModelSavedListInvoker();
			ctrl.SetModelContainer(ModelContainer);
			((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of ProcessAQWAModelSavedListInvoker to specify arguments.
		/// </summary>
		/// <returns>A ProcessAQWAModelSavedListInvoker object.</returns>
		public static ProcessAQWAModelSavedListInvoker Create()
		{			return new ProcessAQWAModelSavedListInvoker();
        }

        /// <summary>
        /// Sets the ModelContainer argument value.
        /// </summary>
        /// <param name="ModelContainer">The ModelContainer argument value.</param>
        public ProcessAQWAModelSavedListInvoker SetModelContainer(CoreDataModelProjectSystem.DataContainerReference ModelContainer)
		{			_args["ModelContainer"] = ModelContainer;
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
