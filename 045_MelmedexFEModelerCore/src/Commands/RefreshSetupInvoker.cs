using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RefreshSetupInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference Container, bool EffectivelyImport, bool Interactive, bool LeaveEditorOpened)
		{
			RefreshSetupInvoker refreshSetupInvoker = new RefreshSetupInvoker();
			refreshSetupInvoker.SetContainer(Container);
			refreshSetupInvoker.SetEffectivelyImport(EffectivelyImport);
			refreshSetupInvoker.SetInteractive(Interactive);
			refreshSetupInvoker.SetLeaveEditorOpened(LeaveEditorOpened);
			return context.InvokeAsync(RefreshSetupInvoker.Name, refreshSetupInvoker._args);
		}

		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference Container, bool EffectivelyImport, bool Interactive, bool LeaveEditorOpened)
		{
			RefreshSetupInvoker refreshSetupInvoker = new RefreshSetupInvoker();
			refreshSetupInvoker.SetContainer(Container);
			refreshSetupInvoker.SetEffectivelyImport(EffectivelyImport);
			refreshSetupInvoker.SetInteractive(Interactive);
			refreshSetupInvoker.SetLeaveEditorOpened(LeaveEditorOpened);
			CommandAsyncResult _ = context.InvokeAsync(RefreshSetupInvoker.Name, refreshSetupInvoker._args);
			_.Wait();
		}

		public static RefreshSetupInvoker Create()
		{
			return new RefreshSetupInvoker();
		}

		public RefreshSetupInvoker SetContainer(DataContainerReference Container)
		{
			this._args["Container"] = Container;
			return this;
		}

		public RefreshSetupInvoker SetEffectivelyImport(bool EffectivelyImport)
		{
			this._args["EffectivelyImport"] = EffectivelyImport;
			return this;
		}

		public RefreshSetupInvoker SetInteractive(bool Interactive)
		{
			this._args["Interactive"] = Interactive;
			return this;
		}

		public RefreshSetupInvoker SetLeaveEditorOpened(bool LeaveEditorOpened)
		{
			this._args["LeaveEditorOpened"] = LeaveEditorOpened;
			return this;
		}

		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			CommandAsyncResult _ = context.InvokeAsync(RefreshSetupInvoker.Name, this._args);
			_.Wait();
		}

		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(RefreshSetupInvoker.Name, this._args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "RefreshSetup";
	}
}
