using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ReleaseIcePakResultsConnectionInvoker
	{
		public static string Name = "ReleaseIcePakResultsConnection";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var cmd = new ReleaseIcePakResultsConnectionInvoker();
			cmd.SetEntity(Entity);
			cmd.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(ReleaseIcePakResultsConnectionInvoker.Name, cmd._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			var cmd = new ReleaseIcePakResultsConnectionInvoker();
			cmd.SetEntity(Entity);
			cmd.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(ReleaseIcePakResultsConnectionInvoker.Name, cmd._args).Wait();
		}

		public static ReleaseIcePakResultsConnectionInvoker Create()
		{
			return new ReleaseIcePakResultsConnectionInvoker();
		}

		public ReleaseIcePakResultsConnectionInvoker SetEntity(DataReference Entity)
		{
			this._args[@"Entity"] = Entity;
			return this;
		}

		/// <summary>
		///  Set the command argument ConnectionKey.
		///  <param name="ConnectionKey" >an object, a System.Object that can also be assigned the type System.Guid is also fine.</param>
		/// </summary>
		public ReleaseIcePakResultsConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			this._args[@"ConnectionKey"] = ConnectionKey;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(ReleaseIcePakResultsConnectionInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(ReleaseIcePakResultsConnectionInvoker.Name, this._args);
		}
	}
}
