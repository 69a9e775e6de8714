using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.Commands
{
	/// <summary>
	/// <para>
	/// The Exit command will close the potentially opened Editor associated with the Container argument.
	/// </para>
	/// </summary>
	[Command("Exit", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Default)]
	[DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Exit")]
	public class ExitCommand : FEMCommand
	{
		/// <summary>
		/// The container which Editor needs to be closed
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// <para>Optional argument when exiting the Editor.</para>
		/// <list>
		///  <listheader><term>Available options, enumerated type:</term></listheader>
		///   <item>
		///     <term>0 SaveAndExit  (Default)</term>
		///     <description>Save the project before exiting.</description>
		///   </item>
		///   <item>
		///     <term>1 ExitWithoutSaving</term>
		///     <description>Exit without saving</description>
		///   </item>
		///   <item>
		///     <term>2 Kill</term>
		///     <description>Kill process without saving</description>
		///   </item>
		/// </list>
		/// </summary>
		[Parameter(IsOptional = true, Default = ExitOptions.SaveAndExit, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Core)]
		public ExitOptions Option;

		public ExitCommand SetContainer(DataContainerReference container) { Container = container; return this; }

		public ExitCommand SetOption(ExitOptions option) { Option = option; return this; }
		
		/// <summary>
		/// <para>Optional argument when exiting the Editor.</para>
		/// <list>
		///  <listheader><term>Available options are:</term></listheader>
		///   <item><term>0 - SaveAndExit</term>
		///   <description>Save the project before exiting.</description></item>
		///   <item><term>1 - ExitWithoutSaving</term>
		///   <description>Exit without saving</description></item>
		///   <item><term>2 - Kill</term>
		///   <description>Kill process without saving</description></item>
		/// </list>
		/// </summary>
		public enum ExitOptions
		{
			/// <summary>
			/// <term>0 - SaveAndExit</term>
			/// <description>Save the project before exiting</description>
			/// </summary>
			SaveAndExit,
			
			/// <summary>
			/// <term>1 - ExitWithoutSaving</term>
			/// <description>Exit without saving</description>
			/// </summary>
			ExitWithoutSaving,

			/// <summary>
			/// <term>2 - Kill</term>
			/// <description>Kill process without saving</description>
			/// </summary>
			Kill,

			/// <summary>
			/// <term>3 - FinishInteractions</term>
			/// <description>Let the Editor finish its interactions, save and exit (the host is exiting)</description>
			/// </summary>
			FinishInteractions,
		}

		/// <summary>
		/// Executes the Command.
		/// </summary>
		/// <param name="context">Context object through which to initiate sub commands, etc.</param>
		public override void ExecuteCommand(IFullContext context)
		{
			// SaveAndExit and ExitWithoutSaving share one path; CloseEditor reads Option again to
			// decide whether saving is disabled.
			switch (Option)
			{
				case ExitOptions.SaveAndExit:
				case ExitOptions.ExitWithoutSaving:
				case ExitOptions.FinishInteractions:
					CloseEditor(context);
					break;

				case ExitOptions.Kill:
					KillEditor(context);
					break;

				default:
					// Reached only for a numeric value outside the three enum members, since an
					// enum parameter can hold any integer.
					throw new System.InvalidOperationException("Unknown Option for the Exit command");
			}
		}

		/// <summary>
		/// Checks that the container argument is of the expected type.
		/// </summary>
		/// <param name="context">Context object through which to query the project.</param>
		public override void ValidateArguments(IFullContext context)
		{
			// Same check as the Edit command; the expected string has to match the type in the
			// journaling attribute.
			string containerType = context.Project.GetContainerType(this.Container);
			if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
			{
				throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}
		}

		private void CloseEditor(IFullContext context)
		{
			// The busyness check runs before the connection lookup, so it applies even when no
			// Editor exists.
			CheckForEditorBusyness(context, this.Container);

			DataModel.EditorConnection editorConnection = Addin.GetFEMEditorConnection(context, Container);
			// With no connection there is nothing to close, so the command ends without error.
			if (editorConnection == null) return;

			// A connection to an Editor that is not running is left untouched.
			if (editorConnection.IsRunning)
			{
				bool savingDisabled = (this.Option == ExitOptions.ExitWithoutSaving) ? true : false;
				editorConnection.CloseEditor(savingDisabled);
			}			
		}

		/// <summary>
		/// Kill skips both the busyness check and the running check, and saves nothing.
		/// </summary>
		private void KillEditor(IFullContext context)
		{
			DataModel.EditorConnection editorConnection = Addin.GetFEMEditorConnection(context, Container);
			if (editorConnection == null) return;
			
			editorConnection.KillEditor();
		}
	}
}
