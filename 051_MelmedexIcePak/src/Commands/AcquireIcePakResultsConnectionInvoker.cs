using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AcquireIcePakResultsConnectionInvoker
	{
		public static string Name = "AcquireIcePakResultsConnection";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
		{
			var cmd = new AcquireIcePakResultsConnectionInvoker();
			cmd.SetEntity(Entity);
			cmd.SetDataType(DataType);
			var ConnectionKey = new Output<Guid>();
			cmd.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(AcquireIcePakResultsConnectionInvoker.Name, cmd._args);
			return ConnectionKey;
		}

		public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
		{
			var cmd = new AcquireIcePakResultsConnectionInvoker();
			cmd.SetEntity(Entity);
			cmd.SetDataType(DataType);
			var ConnectionKey = new Output<Guid>();
			cmd.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(AcquireIcePakResultsConnectionInvoker.Name, cmd._args).Wait();
			return ConnectionKey.Get();
		}

		public static AcquireIcePakResultsConnectionInvoker Create()
		{
			return new AcquireIcePakResultsConnectionInvoker();
		}

		public AcquireIcePakResultsConnectionInvoker SetEntity(DataReference Entity)
		{
			this._args[@"Entity"] = Entity;
			return this;
		}

		public AcquireIcePakResultsConnectionInvoker SetDataType(string DataType)
		{
			this._args[@"DataType"] = DataType;
			return this;
		}

		/// <summary>
		///  Set the command argument ConnectionKey.
		///  <param name="ConnectionKey" >an object, a System.Object that can also be assigned the type Melmedex.Core.Commands.Output{System.Guid} is also fine, the value will be set by the command.</param>
		/// </summary>
		public AcquireIcePakResultsConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			this._args[@"ConnectionKey"] = ConnectionKey;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(AcquireIcePakResultsConnectionInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(AcquireIcePakResultsConnectionInvoker.Name, this._args);
		}
	}
}
