using CoreDataModelProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'EditSolution' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class EditSolutionInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "EditSolution";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="SolutionContainer">The SolutionContainer argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference SolutionContainer)
		{			var ctrl = new EditSolutionInvoker();
			ctrl.SetSolutionContainer(SolutionContainer);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="SolutionContainer">The SolutionContainer argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,CoreDataModelProjectSystem.DataContainerReference SolutionContainer)
		{			var ctrl = new EditSolutionInvoker();
			ctrl.SetSolutionContainer(SolutionContainer);
			((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of EditSolutionInvoker to specify arguments.
		/// </summary>
		/// <returns>A EditSolutionInvoker object.</returns>
		public static EditSolutionInvoker Create()
		{			return new EditSolutionInvoker();
        }

        /// <summary>
        /// Sets the SolutionContainer argument value.
        /// </summary>
        /// <param name="SolutionContainer">The SolutionContainer argument value.</param>
        public EditSolutionInvoker SetSolutionContainer(CoreDataModelProjectSystem.DataContainerReference SolutionContainer)
		{			_args["SolutionContainer"] = SolutionContainer;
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
