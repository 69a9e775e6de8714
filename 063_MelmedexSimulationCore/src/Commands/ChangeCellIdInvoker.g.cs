using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;



namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Change given cell id to next available cell id.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ChangeCellIdInvoker
	{
		/// <summary>
		/// The name of the command that will be invoked.
		/// </summary>
		public static string Name = "ChangeCellId";

		/// <summary>
		/// Change given cell id to next available cell id.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
        /// <param name="CellId">A 'String' named 'CellId' which is not specified in the Script Command Editor.</param>
        /// <param name="Success">A 'Boolean' named 'Success' which is not specified in the Script Command Editor.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataContainerReference Container, String CellId, Output<bool> Success )
		{
			ChangeCellIdInvoker invoker = new ChangeCellIdInvoker();
			invoker.SetContainer( Container );
			invoker.SetCellId( CellId );
			invoker.SetSuccess( Success );
			return context.InvokeAsync( Name, invoker._args );
		}

		/// <summary>
		/// Change given cell id to next available cell id.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
        /// <param name="CellId">A 'String' named 'CellId' which is not specified in the Script Command Editor.</param>
        /// <param name="Success">A 'Boolean' named 'Success' which is not specified in the Script Command Editor.</param>
		public static void InvokeAndWait( IProtectedContext context, DataContainerReference Container, String CellId, Output<bool> Success )
		{
			ChangeCellIdInvoker invoker = new ChangeCellIdInvoker();
			invoker.SetContainer( Container );
			invoker.SetCellId( CellId );
			invoker.SetSuccess( Success );
			context.InvokeAsync( Name, invoker._args ).Wait();
		}

		/// <summary>
		/// Create an invoker for command ChangeCellId.
		/// </summary>
		public static ChangeCellIdInvoker Create()
		{
			ChangeCellIdInvoker invoker = new ChangeCellIdInvoker();
			return invoker;
		}

		/// <summary>
		/// Sets the 'Container' argument.
		/// </summary>
		/// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public ChangeCellIdInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Sets the 'CellId' argument.
		/// </summary>
		/// <param name="CellId">A 'String' named 'CellId' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public ChangeCellIdInvoker SetCellId(String CellId)
		{
			_args["CellId"] = CellId;
			return this;
		}

		/// <summary>
		/// Sets the 'Success' argument.
		/// </summary>
		/// <param name="Success">An output argument to hold the boolean value of 'Success'.</param>
		/// <returns>The current invoker.</returns>
		public ChangeCellIdInvoker SetSuccess(Output<bool> Success)
		{
			_args["Success"] = Success;
			return this;
		}

		/// <summary>
		/// Invokes the 'ChangeCellId' command with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync( Name, _args ).Wait();
		}

		/// <summary>
		/// Invokes the 'ChangeCellId' command asynchronously with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync( Name, _args );
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
	}
}
