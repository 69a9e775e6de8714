using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SetApplicationTitleInvoker
	{
		public static string Name = "SetApplicationTitle";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string SystemCoordinate, string SystemName)
		{
			var cmd = new SetApplicationTitleInvoker();
			cmd.SetContainer(Container);
			cmd.SetSystemCoordinate(SystemCoordinate);
			cmd.SetSystemName(SystemName);
			return context.InvokeAsync(SetApplicationTitleInvoker.Name, cmd._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string SystemCoordinate, string SystemName)
		{
			var cmd = new SetApplicationTitleInvoker();
			cmd.SetContainer(Container);
			cmd.SetSystemCoordinate(SystemCoordinate);
			cmd.SetSystemName(SystemName);
			context.InvokeAsync(SetApplicationTitleInvoker.Name, cmd._args).Wait();
		}

		public static SetApplicationTitleInvoker Create()
		{
			return new SetApplicationTitleInvoker();
		}

		public SetApplicationTitleInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		public SetApplicationTitleInvoker SetSystemCoordinate(string SystemCoordinate)
		{
			this._args[@"SystemCoordinate"] = SystemCoordinate;
			return this;
		}

		public SetApplicationTitleInvoker SetSystemName(string SystemName)
		{
			this._args[@"SystemName"] = SystemName;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(SetApplicationTitleInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(SetApplicationTitleInvoker.Name, this._args);
		}
	}
}
