using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Create Setup Data Transfer Entity.
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class CreateSetupDataTransferEntityInvoker
	{
		/// <summary>
		/// The name of the command that will be invoked.
		/// </summary>
		public static string Name = "CreateSetupDataTransferEntity";

		/// <summary>
		/// Create Setup Data Transfer Entity.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
        /// <param name="TransferComponentName">A 'String' named 'TransferComponentName' which is not specified in the Script Command Editor.</param>
        /// <returns>The result of the asynchronous operation. See also <see cref="IAsyncResult" />.</returns>
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataContainerReference Container, String TransferComponentName )
		{
			CreateSetupDataTransferEntityInvoker invoker = new CreateSetupDataTransferEntityInvoker();
			invoker.SetContainer( Container );
			invoker.SetTransferComponentName( TransferComponentName );
			return context.InvokeAsync( Name, invoker._args );
		}

		/// <summary>
		/// Create Setup Data Transfer Entity.
		/// </summary>
        /// <param name="context">The command context on which the command will be invoked.</param>
        /// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
        /// <param name="TransferComponentName">A 'String' named 'TransferComponentName' which is not specified in the Script Command Editor.</param>
		public static void InvokeAndWait( IProtectedContext context, DataContainerReference Container, String TransferComponentName )
		{
			CreateSetupDataTransferEntityInvoker invoker = new CreateSetupDataTransferEntityInvoker();
			invoker.SetContainer( Container );
			invoker.SetTransferComponentName( TransferComponentName );
			context.InvokeAsync( Name, invoker._args ).Wait();
		}

		/// <summary>
		/// Create an invoker for command CreateSetupDataTransferEntity.
		/// </summary>
		public static CreateSetupDataTransferEntityInvoker Create()
		{
			CreateSetupDataTransferEntityInvoker invoker = new CreateSetupDataTransferEntityInvoker();
			return invoker;
		}

		/// <summary>
		/// Sets the 'Container' argument.
		/// </summary>
		/// <param name="Container">A 'DataContainerReference' named 'Container' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public CreateSetupDataTransferEntityInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		/// <summary>
		/// Sets the 'TransferComponentName' argument.
		/// </summary>
		/// <param name="TransferComponentName">A 'String' named 'TransferComponentName' which is not specified in the Script Command Editor.</param>
		/// <returns>The current invoker.</returns>
		public CreateSetupDataTransferEntityInvoker SetTransferComponentName(String TransferComponentName)
		{
			_args["TransferComponentName"] = TransferComponentName;
			return this;
		}

		/// <summary>
		/// Invokes the 'CreateSetupDataTransferEntity' command with the arguments provided at class creation.
		/// </summary>
        /// <param name="context">The command context on which this command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync( Name, _args ).Wait();
		}

		/// <summary>
		/// Invokes the 'CreateSetupDataTransferEntity' command asynchronously with the arguments provided at class creation.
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
