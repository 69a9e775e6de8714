using CoreDataModelProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'SaveAQWAPost' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class SaveAQWAPostInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "SaveAQWAPost";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="dcr">The dcr argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference dcr)
		{			var ctrl = new SaveAQWAPostInvoker();
			ctrl.Setdcr(dcr);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="dcr">The dcr argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference dcr)
		{			var ctrl = new SaveAQWAPostInvoker();
			ctrl.Setdcr(dcr);
			((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of SaveAQWAPostInvoker to specify arguments.
		/// </summary>
		/// <returns>A SaveAQWAPostInvoker object.</returns>
		public static SaveAQWAPostInvoker Create()
		{			return new SaveAQWAPostInvoker();
        }

        /// <summary>
        /// Sets the dcr argument value.
        /// </summary>
        /// <param name="dcr">The dcr argument value.</param>
        public SaveAQWAPostInvoker Setdcr(CoreDataModelProjectSystem.DataContainerReference dcr)
		{			_args["dcr"] = dcr;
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
