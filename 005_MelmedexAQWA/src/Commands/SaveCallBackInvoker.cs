using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'SaveCallBack' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class SaveCallBackInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "SaveCallBack";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="saveAs">The saveAs argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,int saveAs)
		{			var ctrl = new SaveCallBackInvoker();
			ctrl.SetsaveAs(saveAs);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="saveAs">The saveAs argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,int saveAs)
		{			var ctrl = new SaveCallBackInvoker();
			ctrl.SetsaveAs(saveAs);
			((CoreCommands.IQueryContext)context).InvokeAsync(Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of SaveCallBackInvoker to specify arguments.
		/// </summary>
		/// <returns>A SaveCallBackInvoker object.</returns>
		public static SaveCallBackInvoker Create()
		{			return new SaveCallBackInvoker();
        }

        /// <summary>
        /// Sets the saveAs argument value.
        /// </summary>
        /// <param name="saveAs">The saveAs argument value.</param>
        public SaveCallBackInvoker SetsaveAs(int saveAs)
		{			_args["saveAs"] = saveAs;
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
