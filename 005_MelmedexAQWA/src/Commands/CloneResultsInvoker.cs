using System.Collections.Generic;
using CoreDataModelProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using CoreCommands = Melmedex.Core.Commands;

namespace Melmedex.AQWA.Commands
{
	/// <summary>
	/// A class used to invoke the 'CloneResults' command.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class CloneResultsInvoker
	{
		/// <summary>
		/// Gets the command name.
		/// </summary>
		public static string Name = "CloneResults";
		
		private CoreCommands.ArgumentDictionary _args = new CoreCommands.ArgumentDictionary();
		
		/// <summary>
		/// Invokes the command using the provided context.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="Name">The Name argument.</param>
		/// <param name="Container">The Container argument.</param>
		/// <param name="UpstreamContainerMap">The UpstreamContainerMap argument.</param>
		/// <param name="CreatedContainer">The CreatedContainer argument.</param>
		/// <returns>A command asynchronous result.</returns>
		public static CoreCommands.CommandAsyncResult InvokeAsync(CoreCommands.IProtectedContext context,string Name,CoreDataModelProjectSystem.DataContainerReference Container,Dictionary<CoreDataModelProjectSystem.DataContainerReference, CoreDataModelProjectSystem.DataContainerReference> UpstreamContainerMap,CoreCommands.Output<CoreDataModelProjectSystem.DataContainerReference> CreatedContainer)
		{			var ctrl = new CloneResultsInvoker();
			ctrl.SetName(Name);
			ctrl.SetContainer(Container);
			ctrl.SetUpstreamContainerMap(UpstreamContainerMap);
			ctrl.SetCreatedContainer(CreatedContainer);
			return ((CoreCommands.IQueryContext)context).InvokeAsync(CloneResultsInvoker.Name,ctrl._args);
		}
		
		/// <summary>
		/// Invokes the command using the provided context then waits for it to be synchronous.
		/// </summary>
		/// <param name="context">The command context in which to invoke the command.</param>
		/// <param name="Name">The Name argument.</param>
		/// <param name="Container">The Container argument.</param>
		/// <param name="UpstreamContainerMap">The UpstreamContainerMap argument.</param>
		/// <param name="CreatedContainer">The CreatedContainer argument.</param>
		public static void InvokeAndWait(CoreCommands.IProtectedContext context,string Name,CoreDataModelProjectSystem.DataContainerReference Container,Dictionary<CoreDataModelProjectSystem.DataContainerReference, CoreDataModelProjectSystem.DataContainerReference> UpstreamContainerMap,CoreCommands.Output<CoreDataModelProjectSystem.DataContainerReference> CreatedContainer)
		{			var ctrl = new CloneResultsInvoker();
			ctrl.SetName(Name);
			ctrl.SetContainer(Container);
			ctrl.SetUpstreamContainerMap(UpstreamContainerMap);
			ctrl.SetCreatedContainer(CreatedContainer);
			((CoreCommands.IQueryContext)context).InvokeAsync(CloneResultsInvoker.Name,ctrl._args).Wait(); 
		}

		/// <summary>
		/// Creates an instance of CloneResultsInvoker to specify arguments.
		/// </summary>
		/// <returns>A CloneResultsInvoker object.</returns>
		public static CloneResultsInvoker Create()
		{			return new CloneResultsInvoker();
        }

        /// <summary>
        /// Sets the Name argument value.
        /// </summary>
        /// <param name="Name">The Name argument value.</param>
        public CloneResultsInvoker SetName(string Name)
		{			_args["Name"] = Name;
			return this; 
}

        /// <summary>
        /// Sets the Container argument value.
        /// </summary>
        /// <param name="Container">The Container argument value.</param>
        public CloneResultsInvoker SetContainer(CoreDataModelProjectSystem.DataContainerReference Container)
		{			_args["Container"] = Container;
			return this; 
}

        /// <summary>
        /// Sets the UpstreamContainerMap argument value.
        /// </summary>
        /// <param name="UpstreamContainerMap">The UpstreamContainerMap argument value.</param>
        public CloneResultsInvoker SetUpstreamContainerMap(Dictionary<CoreDataModelProjectSystem.DataContainerReference, CoreDataModelProjectSystem.DataContainerReference> UpstreamContainerMap)
		{			_args["UpstreamContainerMap"] = UpstreamContainerMap;
			return this; 
}

        /// <summary>
        /// Sets the CreatedContainer argument value.
        /// </summary>
        /// <param name="CreatedContainer">The CreatedContainer argument value.</param>
        public CloneResultsInvoker SetCreatedContainer(CoreCommands.Output<CoreDataModelProjectSystem.DataContainerReference> CreatedContainer)
		{			_args["CreatedContainer"] = CreatedContainer;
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
