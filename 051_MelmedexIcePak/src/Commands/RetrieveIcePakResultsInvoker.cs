using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RetrieveIcePakResultsInvoker
	{
		public static string Name = "RetrieveIcePakResults";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var cmd = new RetrieveIcePakResultsInvoker();
			cmd.SetEntity(Entity);
			cmd.SetConnectionKey(ConnectionKey);
			var Data = new Output<DataReference>();
			cmd.SetData(Data);
			context.InvokeAsync(RetrieveIcePakResultsInvoker.Name, cmd._args);
			return Data;
		}

		public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var cmd = new RetrieveIcePakResultsInvoker();
			cmd.SetEntity(Entity);
			cmd.SetConnectionKey(ConnectionKey);
			var Data = new Output<DataReference>();
			cmd.SetData(Data);
			context.InvokeAsync(RetrieveIcePakResultsInvoker.Name, cmd._args).Wait();
			return Data.Get();
		}

		public static RetrieveIcePakResultsInvoker Create()
		{
			return new RetrieveIcePakResultsInvoker();
		}

		public RetrieveIcePakResultsInvoker SetEntity(DataReference Entity)
		{
			this._args[@"Entity"] = Entity;
			return this;
		}

		/// <summary>
		///  Set the command argument ConnectionKey.
		///  <param name="ConnectionKey" >an object, a System.Object that can also be assigned the type Melmedex.Core.Commands.Output{System.Guid} is also fine, the value will be set by the command.</param>
		/// </summary>
		public RetrieveIcePakResultsInvoker SetConnectionKey(object ConnectionKey)
		{
			this._args[@"ConnectionKey"] = ConnectionKey;
			return this;
		}

		public RetrieveIcePakResultsInvoker SetData(Output<DataReference> Data)
		{
			this._args[@"Data"] = Data;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(RetrieveIcePakResultsInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(RetrieveIcePakResultsInvoker.Name, this._args);
		}
	}
}
