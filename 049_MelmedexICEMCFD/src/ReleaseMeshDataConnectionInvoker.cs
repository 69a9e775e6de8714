using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.ICEMCFD
{
	/// <summary>
	/// Utilities for invoking the ReleaseMeshDataConnection command.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ReleaseMeshDataConnectionInvoker
	{
		/// <summary>
		/// Name of the ReleaseMeshDataConnection command.
		/// </summary>
		public static string Name = "ReleaseMeshDataConnection";

		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Helper method to invoke the ReleaseMeshDataConnection command asynchronously.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <param name="Entity">Entity</param>
		/// <param name="ConnectionKey">ConnectionKey</param>
		/// <returns>A command result.</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var invoker = new ReleaseMeshDataConnectionInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(Name, invoker._args);
		}

		/// <summary>
		/// Helper method to invoke the ReleaseMeshDataConnection command and
		/// wait for the result.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <param name="Entity">Entity</param>
		/// <param name="ConnectionKey">ConnectionKey</param>
		public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var invoker = new ReleaseMeshDataConnectionInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(Name, invoker._args).Wait();
		}

		/// <summary>
		/// Create an invoker with the ReleaseMeshDataConnection command.
		/// </summary>
		/// <returns>An invoker for the ReleaseMeshDataConnection command.</returns>
		public static ReleaseMeshDataConnectionInvoker Create()
		{
			return new ReleaseMeshDataConnectionInvoker();
		}

		/// <summary>
		/// Entity
		/// </summary>
		/// <param name="Entity">Entity</param>
		/// <returns>This invoker.</returns>
		public ReleaseMeshDataConnectionInvoker SetEntity(DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// ConnectionKey
		/// </summary>
		/// <param name="ConnectionKey">ConnectionKey</param>
		/// <returns>This invoker.</returns>
		public ReleaseMeshDataConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Invoke the ReleaseMeshDataConnection command and wait for the result.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke the ReleaseMeshDataConnection command asynchronously.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <returns>A command result.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	}
}
