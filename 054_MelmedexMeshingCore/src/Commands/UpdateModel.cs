/*
 * Runs a mesh update for one meshing model container. The editor-busy check comes first, then the
 * model is resent, and for systems whose base name is ICE a panel-mesh script is run before the
 * main update. Unless the cell then needs attention, the meshing application is started and asked
 * to update the model. Transfer data for downstream cells is generated next, and the cell's
 * output-generated flag is set. Any failure may close or save-and-close the editor before the
 * exception is rethrown. Once the update begins, a cancellation handler tells the meshing
 * application to stop processing.
 */
#region Using directives

using System;
using System.Collections.ObjectModel;

using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Math;

using Melviren.Meshing.RemoteItf;
using Melmedex.Core.Units;
using System.IO;

#endregion

namespace Melmedex.Meshing.Core.Commands
{
	[Command( "UpdateModel", Namespace = "Meshing", Exposure = ExposureLevel.Windows )]
	public class UpdateModel : Addins.Infrastructure.CommandUtilities.CommandHelper
	{

		#region Parameters

		/// <summary>
		/// Container whose model is updated; ValidateArguments accepts only the SimulationModel
		/// container type.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		public long Modified;

		/// <summary>
		/// Passed to CanShutdownBatchModeMechanicalEditor to decide whether the batch-mode editor
		/// may be saved and closed after this update.
		/// </summary>
		[Parameter]
		public ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

		#endregion

		#region Execute

		public override void ExecuteCommand( IFullContext context )
		{
			try
			{
				// ProgressHelper is disposed when the block ends, but CloseSubProgress runs only
				// at the end of a completed update, not on early returns.
				using( ProgressHelper progressHelper = new ProgressHelper( context.ProgressMonitor, true ) )
				{
					//Fast way of preventing any Model Updates if the Mechanical Editor is already busy (or Actively updating a Model)
					Addin.ThrowBusyExceptionIfMechanicalEditorBusy( context, Container );

					AddinTracing.WriteLineIf( AddinTracing.MessageTracing.Info, String.Format( "Updating model container {0} in design point {1}.", Container, GetActiveDesignPointQuery.InvokeAndWait( context ) ) );

					// The state is captured before RefreshModel resets the cell, so the ICE script
					// can still learn whether the geometry was modified.
					State prevContainerState = StateHelper.GetCellState(context, Container);

					//Reset the Cell State to make sure the entire model (using ModelPropertyProvider) is resent to the DM
					RefreshModel.InvokeAndWait( context, Container, null, true );

					// Get the DataSourceHelper to use
					DataSourceHelper dataSourceHelper = new DataSourceHelper( context );

					bool isICE = IsICEngineSystem(context);
					if (isICE == true)
					{
						ICEExecuteScriptCommand(context, prevContainerState);
					}

					// The state is re-read after the ICE script; AttentionRequired skips the whole
					// update silently, with no exception.
					State newContainerState = StateHelper.GetCellState(context, Container);
					bool allIsWell = true;
					if (newContainerState.Equals(State.AttentionRequired))
					{
						allIsWell = false;
					}

					if (allIsWell)
					{
						if (progressHelper.CancelledOrInterrupted)
						{
							return;
						}

						// Subscribed only after the cancellation check, so a cancel raised from
						// here onward stops the meshing application's processing.
						context.CommandCancellationStatusChanged += context_CommandCancellationStatusChanged;

						// An imported mesh needs no update, so the command ends here after the
						// model refresh.
						if (Addin.IsItAnImportedMesh(Container, context))
						{
							return;
						}

						DataReference modelRef = dataSourceHelper.GetEntity(Container, "MechanicalModel");
						DataReference geometryRef = dataSourceHelper.GetEntity(Container, "Geometry");
						// The SimulationConnection entity lives in the MechanicalModel's own
						// container, not in Container.
						DataReference simulationConnection = dataSourceHelper.GetEntity(modelRef.Container, "SimulationConnection");
						DataReference meshingMeshRef = dataSourceHelper.GetEntity(Container, "MeshingMesh");

						// Mesh output provider data is created before the update so that it exists
						// when transfer data is generated.
						CreateModelContainer.CreateGeneratedMeshOutputProviderMeshData(context, Container);
						CreateModelContainer.CreateMeshOutputForAQWAModelProviderMeshData(context, Container);

						SimulationConnection simConnection = Addin.GetSimulationConnectionObject( context, simulationConnection );
						progressHelper.InitializeConnection( simConnection );

						// Starts the simulation process and initializes it; without a meshing API
						// afterwards, no update can be sent, hence the user exception.
						ExternalProcessHandlers.StartAndInitializeSimulation( context, modelRef.Container, true, true );
						if( simConnection.MeshingApplicationApi == null )
						{
							throw new Addins.Infrastructure.Exceptions.AddinUserException( Message.Format( "No connection to Meshing established!" ) );
						}

						PreferenceHelper.UpdateGeometryImportPreferences( context, simulationConnection );

						// ModelId is the key that the meshing API uses for the
						// SetDesignpointUpdate and UpdateModel calls.
						int modelId = DataModelHelper.GetProperty<int>( context, modelRef, "ModelId" );
						DataReference systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer( context, Container );
						FilterAnalysisEvent filterAnalysisEvent = new FilterAnalysisEvent( context, systemReference );
						filterAnalysisEvent.FilterAnalysis();

						if (progressHelper.CancelledOrInterrupted)
						{
							return;
						}
						// Queued batch-mode exceptions are cleared first, so a failed update
						// publishes only those raised during this call.
						Addin.ClearQueuedMechanicalEditorBatchModeExceptions( context );
						if( simConnection.IsInDesignPointUpdate )
						{
							simConnection.MeshingApplicationApi.SetDesignpointUpdate( modelId, true );
						}
						CellUpdateStatus updateStatus = simConnection.MeshingApplicationApi.UpdateModel( modelId );

						// Only ESS_UPDATE_FAILED is treated as failure; the message depends on
						// whether the editor is running with a UI.
						if( updateStatus == CellUpdateStatus.ESS_UPDATE_FAILED )
						{
							Addin.PublishQueuedMechanicalEditorBatchModeExceptions( context );

							throw new AddinUserException( Addin.FormatUpdateErrorMessage( context, Container, simConnection.IsRunningUI() ) );
						}

						// Either generate the information for the addins or clean up .
						try
						{
							// Clearing again means that if transfer data fails, only exceptions
							// from GenerateTransferData are published, and the original error is
							// kept as the inner exception.
							Addin.ClearQueuedMechanicalEditorBatchModeExceptions( context );
							DataTransferHelper.GenerateTransferData( context, Container );
						}
						catch( Exception e )
						{
							Addin.PublishQueuedMechanicalEditorBatchModeExceptions( context );

							throw new AddinUserException( Addin.FormatUpdateErrorMessage( context, Container, simConnection.IsRunningUI() ), e );
						}

						simConnection.PopulateCachedValues();

						// Transfer data present sets the flag to true. With no transfer data, it
						// becomes false only when the project cell is not UpToDate while
						// Mechanical reports UpToDate. Otherwise the flag is left unchanged.
						if( StateHelper.ContainerHasTransferData( context, Container ) )
						{
							StateHelper.SetCellOutputsGenerated( context, modelRef, true );
						}
						else if( StateHelper.GetCellState( context, Container ) != State.UpToDate && StateHelper.GetCellStateFromMechanical( context, Container ) == State.UpToDate )
						{
							StateHelper.SetCellOutputsGenerated( context, modelRef, false );
						}

						if( Addin.CanShutdownBatchModeMechanicalEditor( context, Container, RemainingDownstreamContainers ) )
						{
							ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor( context, Container );
						}

						// For ICE systems the surface mesh file is saved only after a completed
						// update.
						if (isICE == true)
						{
							ICEInvokeSaveMSHCommand( context );
						}

						progressHelper.CloseSubProgress();
					}
				}
			}
			catch( Exception e )
			{
				// A license-failure message closes the editor without saving; a terminable
				// batch-mode editor is saved and closed instead. Either way the exception is
				// rethrown unchanged.
				if( e.Message.Contains(Addin.GetDoesntHaveValidLicenseErrorMessageSimple()))
				{
					//Mechanical Editor was closed intentionally - don't save anything
					ExternalProcessHandlers.CloseSimulationEditor( context, Container );
				}

				else if( Addin.IsMechanicalEditorInTerminableBatchMode( context, Container, false ) )
				{
					ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor( context, Container );
				}

				throw;
			}
		}
		/// <summary>
		/// Rejects any container whose type is not exactly the meshing addin's SimulationModel,
		/// before execution starts.
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
			string containerTypeName = context.Project.GetContainerType(Container);
			if (!containerTypeName.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
			{
				throw new InvalidOperationException( Message.Format( "Invalid Parameter Argument: The container type does not match the expected type."));
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Acts only when the cancellation status becomes Active, and calls StopProcessing only if
		/// the simulation connection is running.
		/// </summary>
		private void context_CommandCancellationStatusChanged(object sender, Melmedex.Core.Commands.CommandCancellationStatusChangedEventArgs e)
		{
			IFullContext context = e.Context;
			CommandCancellationStatus status = e.Status;
			{
				if (CommandCancellationStatus.Active == status)
				{
					DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
					// Find the SimulationConnection from the MechanicalModel of the Container
					DataReference modelRef = dataSourceHelper.GetEntity(Container, "MechanicalModel");
					DataReference simulationConnection = dataSourceHelper.GetEntity(modelRef.Container, "SimulationConnection");

					var simConnection = Addin.GetSimulationConnectionObject(context, simulationConnection) as SimulationConnection;

					if (simConnection.IsRunning())
					{
						// Cancel the sim connection
						simConnection.MeshingApplicationApi.StopProcessing();
					}
				}
			}
		}

		/// <summary>
		/// Only ProgressStatus.Cancelled counts here; other statuses return false.
		/// </summary>
		private bool IsCancelled( IProgressMonitor progress )
		{
			return progress.ProgressStatus == ProgressStatus.Cancelled;
		}

		/// <summary>
		/// Walks container to master component to system; a missing component or system, or any
		/// base name other than ICE, yields false.
		/// </summary>
		private bool IsICEngineSystem( IFullContext context )
		{
			bool isICE = false;

			DataReference componentRef = null;
			DataReference systemRef = null;

			componentRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container);
			if (componentRef != null) { systemRef = GetSystemForComponentQuery.InvokeAndWait(context, componentRef); }
			if (systemRef != null && systemRef.BaseName == "ICE")
			{
				isICE = true;
			}

			return isICE;
		}

		/// <summary>
		/// Builds a JavaScript call into the DS applet that sets up and generates the panel mesh.
		/// The call is sent and waited on, and then the named-selection error file is checked.
		/// </summary>
		private void ICEExecuteScriptCommand(IFullContext context, State initialState)
		{
			DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
			DataReference systemTypeRef = dataSourceHelper.GetEntity(Container, "MechanicalSystemType");

			// Null becomes empty. A non-empty value gets the reference size in mm appended when it
			// is positive; for example, "A;B" with a 2 mm size becomes "A;B;RefSize-2".
			string panelDispValues = (string)GetEntityPropertyQuery.InvokeAndWait(systemTypeRef, "ICEngineMeshPanelValues");
			if (panelDispValues == null)
			{
				panelDispValues = "";
			}
			else if (panelDispValues != "")
			{
				Quantity elementSizeQuantity = (Quantity)GetEntityPropertyQuery.InvokeAndWait(systemTypeRef, "RefMeshSize");
				if (elementSizeQuantity.GetConvertedValue("mm") > 0)
				{
					panelDispValues = panelDispValues + ";RefSize-" + elementSizeQuantity.GetConvertedValue("mm");
				}
			}

			string panelSetState = "";
			// Only GeometryModified is forwarded to the script; any other prior state sends an
			// empty string.
			if (initialState == State.GeometryModified)
			{
				panelSetState = "GeometryModified";
			}

			string solverName = ICEGetSolver(context);
			string mshFilePath = ICEGetForteMshFilePath(context);

			string scriptString = "";
			string NSCheckMSNamesFile = ICEGetDMNSFilePath(context);

			string NSCheckMSNamesErrorPath = NSCheckMSNamesFile + ".MSH.Error";

			// Backslashes and double quotes are escaped because the values are placed inside a
			// JavaScript string literal; a value like a"b becomes a\"b.
			string scriptPanelValues = panelDispValues.Replace(@"\", @"\\").Replace("\"", "\\\"");

			// The Forte branch passes the solver name and the .msh path. Every other solver passes
			// the named-selection check paths and the geometry-modified flag instead.
			if (solverName == "Forte")
			{
				scriptString = "var ICEDS = WB.AppletList.Applet(\"DSApplet\").App; " +
					"if(typeof(ICEDS.Script.wbAddinScriptObject) != \"number\") " +
					"{ICEDS.Script.wbAddinScriptObject.ICEngineSetSolverParameters(\"" + solverName + "\",\"" + mshFilePath + "\");" +
					"ICEDS.Script.wbAddinScriptObject.ICEngineSetupAndGenerateMesh(\"" + scriptPanelValues + "\");" +   //Start the Panel Mesh operation
					"}";
			}
			else
			{
				scriptString = "var ICEDS = WB.AppletList.Applet(\"DSApplet\").App; " +
					"if(typeof(ICEDS.Script.wbAddinScriptObject) != \"number\") " +
					"{ICEDS.Script.wbAddinScriptObject.ICEngineSetNSCheckPaths(\"" + NSCheckMSNamesFile + "\",\"" + NSCheckMSNamesErrorPath + "\");" +
					"ICEDS.Script.wbAddinScriptObject.ICEngineSetGeometryModified(\"" + panelSetState + "\");" +
					"ICEDS.Script.wbAddinScriptObject.ICEngineSetupAndGenerateMesh(\"" + scriptPanelValues + "\");" +   //Start the Panel Mesh operation
					"}";
			}


			// Blocks until the script has run, so the error file read below reflects this mesh
			// generation.
			SendCommand.InvokeAndWait(Container, scriptString, "Javascript");

			// Get the contents of the file
			string msNamesIssueString = "";
			// Each line of the error file is joined with ", "; for example, lines NS1 and NS2 give
			// "NS1, NS2". A missing or unreadable file leaves the string empty.
			try
			{
				// Pass the file path and file name to the StreamReader constructor
				StreamReader sr = new StreamReader(NSCheckMSNamesErrorPath);

				string tempString;
				bool firstPass = true;

				// Continue to read until you reach end of file
				while ((tempString = sr.ReadLine()) != null)
				{
					if (firstPass == true)
					{
						firstPass = false;
						msNamesIssueString = tempString;
					}
					else
					{
						msNamesIssueString = msNamesIssueString + ", " + tempString;
					}
				}

				// close the file
				sr.Close();
			}
			catch
			{
				//Ignore file issues
			}
			// Any reported named selection aborts the update with a user exception listing them.
			if (msNamesIssueString != "")
			{
				msNamesIssueString = "Named Selections: " + msNamesIssueString + " are not transferred from Geometry to Meshing. This could be due to topolgy mapping failure during regeneration. Reset of Mesh cell should resolve this issue, but you will loose the previous mesh settings.";
				throw new AddinUserException(msNamesIssueString);
			}
		}


		/// <summary>
		/// Returns an empty string for non-ICE systems. Otherwise ICSolver 0 maps to Fluent and any
		/// other value to Forte.
		/// </summary>
		private string ICEGetSolver(IFullContext context)
		{
			string solverName = "";

			DataReference componentRef = null;
			DataReference systemRef = null;

			componentRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, Container);
			if (componentRef != null) { systemRef = GetSystemForComponentQuery.InvokeAndWait(context, componentRef); }
			if (systemRef != null && systemRef.BaseName == "ICE")
			{
				DataContainerReference geometryContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(systemRef, "ICE");
				DataReference iceDataRef = null;
				// The read lock covers only the lookup of ICEData references; the first one found
				// is used.
				using (context.ContainerReadLock(geometryContainerRef))
				{
					iceDataRef = context.Project.GetDataReferencesByType(geometryContainerRef, "ICEData")[0];
				}
				int icSolver = (int)GetEntityPropertyQuery.InvokeAndWait(iceDataRef, "ICSolver");
				if (icSolver == 0)
				{
					solverName = "Fluent";
				}
				else
				{
					solverName = "Forte";
				}
			}
			return solverName;
		}

		/// <summary>
		/// Builds the surface mesh path in the ICE addin folder of the design point work directory;
		/// separators are doubled so the path survives embedding in the script literal.
		/// </summary>
		private string ICEGetForteMshFilePath(IFullContext context)
		{
			string baseDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
			string modelDirName = context.Project.FileManager.DesignPointWorkDirectoryName;

			string addinDirectory = context.Project.FileManager.GetAddinDirectoryPath(modelDirName, baseDirName, "ICE", true);

			string fileName = "ice-surface-mesh.msh";

			string MSHPath = Path.Combine(addinDirectory, fileName);

			MSHPath = MSHPath.Replace(@"\", @"\\");
			MSHPath = MSHPath.Replace("//", "////");

			return MSHPath;
		}

		/// <summary>
		/// Same addin folder as the .msh path plus an ICETempFiles subfolder. The error path is
		/// this already-escaped path plus ".MSH.Error".
		/// </summary>
		private string ICEGetDMNSFilePath(IFullContext context)
		{
			string baseDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
			string modelDirName = context.Project.FileManager.DesignPointWorkDirectoryName;

			string addinDirectory = context.Project.FileManager.GetAddinDirectoryPath(modelDirName, baseDirName, "ICE", true);
			string DMNSDirectory = "ICETempFiles";

			string DMNSPath = Path.Combine(addinDirectory, DMNSDirectory);

			string fileName = "iceSurfaceNSDM.txt";

			DMNSPath = Path.Combine(DMNSPath, fileName);

			DMNSPath = DMNSPath.Replace(@"\", @"\\");
			DMNSPath = DMNSPath.Replace("//", "////");

			return DMNSPath;
		}

		/// <summary>
		/// The ICESaveMSHFile command is started asynchronously but waited on, so the save finishes
		/// before ExecuteCommand returns; nothing is invoked when Container is null.
		/// </summary>
		private void ICEInvokeSaveMSHCommand(IFullContext context)
		{
			ArgumentDictionary argDic = new ArgumentDictionary { { "contRef", Container } };
			if (Container != null)
			{
				context.InvokeAsync("ICEngine.ICESaveMSHFile", argDic).Wait(); 
			}
		}

		#endregion

	}
}
