using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SaveInvoker
	{
		public static string Name = "Save";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var cmd = new SaveInvoker();
			cmd.SetContainer(Container);
			return context.InvokeAsync(SaveInvoker.Name, cmd._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var cmd = new SaveInvoker();
			cmd.SetContainer(Container);
			context.InvokeAsync(SaveInvoker.Name, cmd._args).Wait();
		}

		public static SaveInvoker Create()
		{
			return new SaveInvoker();
		}

		public SaveInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(SaveInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(SaveInvoker.Name, this._args);
		}
	}
}
