using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class EnableUpdateInvoker
	{
		public static string Name = "EnableUpdate";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var cmd = new EnableUpdateInvoker();
			cmd.SetContainer(Container);
			return context.InvokeAsync(EnableUpdateInvoker.Name, cmd._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var cmd = new EnableUpdateInvoker();
			cmd.SetContainer(Container);
			context.InvokeAsync(EnableUpdateInvoker.Name, cmd._args).Wait();
		}

		public static EnableUpdateInvoker Create()
		{
			return new EnableUpdateInvoker();
		}

		public EnableUpdateInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(EnableUpdateInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(EnableUpdateInvoker.Name, this._args);
		}
	}
}
