using CoreDataModelProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'SaveAqwaExternalProject' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class SaveAqwaExternalProjectInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "SaveAqwaExternalProject";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="container">The container argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference container)
		{			var ctrl = new SaveAqwaExternalProjectInvoker();
			ctrl.Setcontainer(container);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="container">The container argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference container)
		{			var ctrl = new SaveAqwaExternalProjectInvoker();
			ctrl.Setcontainer(container);
			((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of SaveAqwaExternalProjectInvoker to specify arguments.
		/// </summary>
		/// <returns>A SaveAqwaExternalProjectInvoker object.</returns>
		public static SaveAqwaExternalProjectInvoker Create()
		{			return new SaveAqwaExternalProjectInvoker();
        }

        /// <summary>
        /// Sets the container argument value.
        /// </summary>
        /// <param name="container">The container argument value.</param>
        public SaveAqwaExternalProjectInvoker Setcontainer(CoreDataModelProjectSystem.DataContainerReference container)
		{			_args["container"] = container;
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
