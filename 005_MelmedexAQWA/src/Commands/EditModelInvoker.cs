using CoreDataModelProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'EditModel' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class EditModelInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "EditModel";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="Container">The Container argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference Container)
		{			var ctrl = new EditModelInvoker();
			ctrl.SetContainer(Container);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="Container">The Container argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference Container)
		{			var ctrl = new EditModelInvoker();
			ctrl.SetContainer(Container);
			((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of EditModelInvoker to specify arguments.
		/// </summary>
		/// <returns>A EditModelInvoker object.</returns>
		public static EditModelInvoker Create()
		{			return new EditModelInvoker();
        }

        /// <summary>
        /// Sets the Container argument value.
        /// </summary>
        /// <param name="Container">The Container argument value.</param>
        public EditModelInvoker SetContainer(CoreDataModelProjectSystem.DataContainerReference Container)
		{			_args["Container"] = Container;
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
