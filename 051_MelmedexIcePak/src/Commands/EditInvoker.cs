using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class EditInvoker
	{
		public static string Name = "Edit";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool Interactive, string SystemCoordinate)
		{
			var cmd = new EditInvoker();
			cmd.SetContainer(Container);
			cmd.SetInteractive(Interactive);
			cmd.SetSystemCoordinate(SystemCoordinate);
			return context.InvokeAsync(EditInvoker.Name, cmd._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool Interactive, string SystemCoordinate)
		{
			var cmd = new EditInvoker();
			cmd.SetContainer(Container);
			cmd.SetInteractive(Interactive);
			cmd.SetSystemCoordinate(SystemCoordinate);
			context.InvokeAsync(EditInvoker.Name, cmd._args).Wait();
		}

		public static EditInvoker Create()
		{
			return new EditInvoker();
		}

		public EditInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		public EditInvoker SetInteractive(bool Interactive)
		{
			this._args[@"Interactive"] = Interactive;
			return this;
		}

		public EditInvoker SetSystemCoordinate(string SystemCoordinate)
		{
			this._args[@"SystemCoordinate"] = SystemCoordinate;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(EditInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(EditInvoker.Name, this._args);
		}
	}
}
