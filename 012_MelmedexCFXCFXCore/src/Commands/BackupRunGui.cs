namespace Melmedex.CFX.CFXCore.Commands
{
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.UI;
	using Melmedex.UI.Attributes;
	using Stms = Melmedex.CFX.Foundation.Commands;


	/// <summary>
	/// GUI operation for Stms.BackupRunCommand Command.
	/// </summary>
	[GuiOperation("Backup Run", ImageName = "CFX", AllowNestedOperations = true)]
	[Visibility(AttributeOptions.IsHidden | AttributeOptions.IsAbstract)]
	public class BackupRunGui : Foundation.Commands.ArgumentedGuiOperationBase
	{
		/// <summary>Constant containing the name of parameter 'Container'</summary>
		public const string ContainerArgument = "Container";
		/// <summary>Constant containing the name of parameter 'DirectoryPath'</summary>
		public const string DirectoryArgument = "DirectoryPath";

		/// <summary>
		/// Executes the operation using the specified command context and operation arguments.
		/// </summary>
		public override void Invoke(GuiOperationContext context, GuiOperationArgs args)
		{
			// The argument names must match the command's field names, or these lookups will not
			// find the values.
			DataContainerReference container = (DataContainerReference)args[ContainerArgument];
			string dirpath = (string)args[DirectoryArgument];

			// The directory path is not checked here; the command itself validates it.
			if (container == null)
				throw new System.InvalidOperationException("Cannot invoke operation without Container defined.");

			// Recording is disabled so the inner command is not written to the journal as a
			// separate step.
			using (context.CommandContext.DisableRecording())
			{
				// A timeout of -1 waits with no limit until the command suspends or finishes.
				Stms.BackupRunInvoker.InvokeAsync(context.CommandContext, container, dirpath).WaitForSuspendOrComplete(-1, true);
			}
		}
	} // class
} // namespace
