using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.ICEMCFD
{
	/// <summary>
	/// Utilities for invoking the RetrieveMeshData command.
	/// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RetrieveMeshDataInvoker
	{
		/// <summary>
		/// Name of the RetrieveMeshData command.
		/// </summary>
		public static string Name = "RetrieveMeshData";

		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Helper method to invoke the RetrieveMeshData command asynchronously.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <param name="Entity">Entity</param>
		/// <param name="ConnectionKey">ConnectionKey</param>
		/// <returns>The output that receives the command's Data.</returns>
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var invoker = new RetrieveMeshDataInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			var Data = new Output<DataReference>();
			invoker.SetData(Data);
			context.InvokeAsync(Name, invoker._args);
			return Data;
		}

		/// <summary>
		/// Helper method to invoke the RetrieveMeshData command and
		/// wait for the result.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <param name="Entity">Entity</param>
		/// <param name="ConnectionKey">ConnectionKey</param>
		/// <returns>The invoked command's Data.</returns>
		public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var invoker = new RetrieveMeshDataInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			var Data = new Output<DataReference>();
			invoker.SetData(Data);
			context.InvokeAsync(Name, invoker._args).Wait();
			return Data.Get();
		}

		/// <summary>
		/// Create an invoker with the RetrieveMeshData command.
		/// </summary>
		/// <returns>An invoker for the RetrieveMeshData command.</returns>
		public static RetrieveMeshDataInvoker Create()
		{
			return new RetrieveMeshDataInvoker();
		}

		/// <summary>
		/// Entity
		/// </summary>
		/// <param name="Entity">Entity</param>
		/// <returns>This invoker.</returns>
		public RetrieveMeshDataInvoker SetEntity(DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// ConnectionKey
		/// </summary>
		/// <param name="ConnectionKey">ConnectionKey</param>
		/// <returns>This invoker.</returns>
		public RetrieveMeshDataInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Data
		/// </summary>
		/// <param name="Data">Data</param>
		/// <returns>This invoker.</returns>
		public RetrieveMeshDataInvoker SetData(Output<DataReference> Data)
		{
			_args["Data"] = Data;
			return this;
		}

		/// <summary>
		/// Invoke the RetrieveMeshData command and wait for the result.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invoke the RetrieveMeshData command asynchronously.
		/// </summary>
		/// <param name="context">The context where the command will be invoked.</param>
		/// <returns>A command result.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	}
}
