using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpdateSetupInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference Container)
		{
			UpdateSetupInvoker updateSetupInvoker = new UpdateSetupInvoker();
			updateSetupInvoker.SetContainer(Container);
			return context.InvokeAsync(UpdateSetupInvoker.Name, updateSetupInvoker._args);
		}

		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference Container)
		{
			UpdateSetupInvoker updateSetupInvoker = new UpdateSetupInvoker();
			updateSetupInvoker.SetContainer(Container);
			CommandAsyncResult _ = context.InvokeAsync(UpdateSetupInvoker.Name, updateSetupInvoker._args);
			_.Wait();
		}

		public static UpdateSetupInvoker Create()
		{
			return new UpdateSetupInvoker();
		}

		public UpdateSetupInvoker SetContainer(DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			CommandAsyncResult _ = context.InvokeAsync(UpdateSetupInvoker.Name, this._args);
			_.Wait();
		}

		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(UpdateSetupInvoker.Name, this._args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "UpdateSetup";
	}
}
