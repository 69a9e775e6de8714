using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core.Commands
{
	/// <summary>
	/// <para>
	///   This command will launch the FE Modeler Editor (if not already running) and will either import
	///   the list of input meshes or open the currently existing database. 
	///   Note that the Editor can be run in either Interactive mode or Batch mode.
	/// </para>
	/// </summary>
	[Command("Edit", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Default)]
	[DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Edit")]
	public class EditCommand : FEMCommand
	{
		/// <summary>
		/// The container from which the Editor must be launched.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		///   <para>
		///     An optional boolean (True by default) which indicates if the Editor must be launched in Interactive mode 
		///     (with a GUI so that the User can interact with it). If False, the Editor is run in Batch mode.
		///   </para>
		/// </summary>
		[Parameter(Default = true, IsOptional = true)]
		public bool Interactive;

		/// <summary>
		/// Executes the Command.
		/// </summary>
		/// <param name="context">Context object through which to initiate sub commands, etc.</param>
		public override void ExecuteCommand(IFullContext context)
		{
			// Cleared only when a live, running Editor is found; in that case the command just
			// brings it forward and never re-imports or reopens anything.
			bool doesEdLnchExist = true;
			DataModel.EditorConnection connection = Addin.GetFEMEditorConnection(context, Container);
			if (connection != null)
			{
				// An invalid connection is treated like no connection at all, so a fresh Editor is
				// started below.
				if (!connection.IsValid)
				{
					connection = null;
				}
				else if (connection.IsRunning)
				{
					doesEdLnchExist = false;
				}
			}
			
			if (!doesEdLnchExist)
			{
				BringEditorToFrontInvoker.InvokeAndWait(context, Container);
				return;
			}

			// Everything from here to the end of the block runs inside the switcher, including the
			// startup and the import or open of the database.
			using (BusySwitcher swt = new BusySwitcher(connection, Container))
			{
				var model = Addin.GetFEMModel(context, Container);
				var intModel = Addin.GetFEMInternalModel(context, Container);

				// Stays empty unless the status is Imported and the database file exists; that
				// emptiness later decides between importing the meshes and opening the database.
				string existingFemFileName = string.Empty;
				bool retry;
				// Loops at most twice: a missing database resets the status to NotYetImported, and
				// the second pass checks the input meshes instead.
				do
				{
					retry = false;
					var fileStatus = DataModelHelper.GetProperty<ImportationStatus>(context, intModel, "UserFileImported");
					switch (fileStatus)
					{
						case ImportationStatus.NotApplicable:
							throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("It seems that we don't have any input file set. We should have one."));
						case ImportationStatus.CannotImport:
							throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("It seems that we have an input file that cannot be imported. We shouldn't get into this situation."));
						case ImportationStatus.NotYetImported:
						case ImportationStatus.ErrorOccured:
							{
								var inputMeshes = DataModelHelper.GetProperty<System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>>(context, model, "InputMeshes");

								// Every mesh file is checked before the Editor is started; the
								// first missing one publishes an error and leaves the command
								// without launching anything.
								foreach (var mesh in inputMeshes)
								{
									var fileRef = DataModelHelper.GetProperty<Melmedex.Core.DataModel.DataReference>(context, mesh, "FileReference");
									string uri = DataModelHelper.GetProperty<string>(context, fileRef, "Location");
									if (!System.IO.File.Exists(uri))
									{
										string detailedErrorMadr = Melmedex.Core.Locale.Message.Format("FileNotExistDetail", uri);
										Melmedex.Core.Events.StandardMessageEvent cannotImportErrorEvt = new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Error, "FileNotFound", "FEModeler", Melmedex.Core.Locale.Message.Format("The file to edit does not exist."), detailedErrorMadr);
										context.EventManager.PublishAndWait(cannotImportErrorEvt);
										// Returns quietly after reporting, so the caller gets no
										// exception for a missing input file.
										return;
									}
								}

								break;
							}
						case ImportationStatus.Imported:
							existingFemFileName = Addin.GetPropertyForProjectFile(context, model, "FEMFilePath");
							if (!System.IO.File.Exists(existingFemFileName))
							{
								// Without the status reset below, the loop would keep taking this
								// branch; with it, the next pass falls through to the input-mesh
								// check.
								existingFemFileName = string.Empty;
								retry = true;
								ErrorHelper.PublishErrorMessage(Melmedex.Core.Locale.Message.Format("The Editor's database couldn't be found. The Editor may not have been closed properly. The input meshes will be re-imported."));
								DataModelHelper.SetProperty<ImportationStatus>(context, intModel, "UserFileImported", ImportationStatus.NotYetImported);
							}
							break;
						default:
							throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unknown Importation Status"));
					}
				} while (retry);

				// Run the startup sequence
				StartInvoker.InvokeAndWait(context, Container, Interactive, null);

				// Refresh the service connection, which was previously invalid
				connection = Addin.GetFEMEditorConnection(context, Container);
				// The connection is fetched again because the one read before startup was either
				// null or invalid.
				if (connection == null)
				{
					throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("The EditorConnection object should exist."));
				}
				else if (!connection.IsRunning)
				{
					throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("The EditorConnection object exists indeed but should be running."));
				}

				// Backup runs only on this path, so a fresh import never backs up files.
				if (!string.IsNullOrEmpty(existingFemFileName))
				{
					// This means that we have a former FE Modeler file: i.e: that there are some results apart from the inputs in it.
					Addin.BackupFiles(context, Container);

					// Ask the Editor to open it and read its content as It is supposed to be an FE Modeler's database
					connection.CallEditorMember("OpenFile", new object[] { existingFemFileName }, Melmedex.Core.Locale.Message.Format("An error occurred while opening the FE Modeler database \"{0}\"", existingFemFileName));
				}
				else
				{
					// We don't have a FEM File. We have to import the files ourselves.
					ImportCommand.InvokeAndWait(context, Container);
				}
			}
		}

		/// <summary>
		/// Checks that the container argument is of the expected type.
		/// </summary>
		/// <param name="context">Context object through which to query the project.</param>
		public override void ValidateArguments(IFullContext context)
		{
			// The type must match the container type named in the journaling attribute exactly;
			// Equals is ordinal and case-sensitive.
			string containerType = context.Project.GetContainerType(this.Container);
			if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
			{
				throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}
		}
	}
}
