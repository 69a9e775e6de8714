/*
 * Wraps an ISimulationHelper remote proxy so that the project side reaches Mechanical through one
 * RemotingApiHelper built in the constructor. Most public methods put their arguments into a
 * lambda and pass it, with a localized text from Message.Format, to one of the helper's variants:
 * FatalApiMethodInvalidOperationException, FatalApiMethodUserError, NonfatalApiMethod,
 * NoErrorApiMethod or NoErrorApiMethodIndicateSuccess. The variant chosen for each method decides
 * how a failed remote call is handled. The only shared mutable state is a lock-guarded reference
 * count that turns nested AllowBusyAPICall requests into one remote toggle on the first enable and
 * one on the last disable. Ref and out parameters go through locals because a lambda cannot
 * capture them, and StopProcessing and InterruptProcessing call the proxy without the helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melviren.Simulation.RemoteItf;
using Melviren.ModelConverter.RemoteLib;
using Melmedex.Addins.Infrastructure.Remoting;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using CellUpdateStatus = Melviren.Simulation.RemoteItf.CellUpdateStatus;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
namespace Melmedex.Simulation.Core
{
	/// <summary>
	/// Holds the proxy and the helper for its whole lifetime. The proxy is stored as given and also
	/// exposed through SimulationWB2API, so code holding this wrapper can reach the proxy without
	/// going through the helper.
	/// </summary>
	public class ISimulationHelperWrapper
	{
		/// <summary>
		/// Can be passed true to revert back to original setting.
		/// This property forwards the call to the
		/// simulation helper through remoting
		/// </summary>
		/// <value>A value indicating whether Mechanical is busy/allows Busy API calls.</value>
		public bool AllowBusyAPICall
		{
			// Reads the count under the same lock the setter uses, so a reader never sees it
			// halfway through an update. The result is true while at least one enable request has
			// not yet been matched by a false.
			get
			{
				bool allowBusyAPICall = false;

				lock (_AllowBusyAPICallLock)
				{
					allowBusyAPICall = _AllowBusyAPICallReferenceCount > 0;
				}

				return allowBusyAPICall;
			}

			// Each true raises the nesting count by one and each false lowers it by one. The
			// remote SetAllowBusyAPICall is sent only when the count goes from 0 to 1 or from 1 to
			// 0. Example: assigning true, true, false, false moves the count through 1, 2, 1, 0;
			// it sends true on the first assignment, nothing on the next two, and false on the
			// last.
			set
			{
				// The lock covers both the count change and the remote call. Without it, two
				// threads could both see zero and both send the enable, or an enable could slip in
				// between the last disable's decrement and its remote call.
				lock (_AllowBusyAPICallLock)
				{
					if (value)
					{
						// Increment nested counter to first act upon transition.
						// Transition:  from busy API calls not allowed to allowed
						if (_AllowBusyAPICallReferenceCount == 0)
						{
							// The enable is sent while the count is still zero, before it is
							// raised. A nested true that finds the count above zero only
							// increments it.
							_RemotingAPIHelper.NoErrorApiMethod(() => SimulationWB2API.SetAllowBusyAPICall(true));
						}

						_AllowBusyAPICallReferenceCount++;
					}
					else
					{
						// Be in range
						if (_AllowBusyAPICallReferenceCount > 0)
						{
							// A false while the count is already zero is ignored. This keeps the
							// count from going below zero and stops a second remote disable from
							// being sent.
							_AllowBusyAPICallReferenceCount--;

							// Transition: from busy API calls allowed to not allowed
							if (_AllowBusyAPICallReferenceCount == 0)
							{
								// Runs after the decrement and only when this false released the
								// last outstanding enable.
								_RemotingAPIHelper.NoErrorApiMethod(() => SimulationWB2API.SetAllowBusyAPICall(false));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Provides a public access to the API
		/// </summary>
		/// <value>The simulation wb2 API.</value>
		public ISimulationHelper SimulationWB2API
		{
			// Returns the proxy given to the constructor. Calls made on it directly do not pass
			// through _RemotingAPIHelper.
			get
			{
				return simulationWB2API;
			}
		}

		// Remoting API helper instance
		private RemotingApiHelper _RemotingAPIHelper;

		/// <summary>
		/// Indicates if Mechanical acquired a license to work withit.
		/// </summary>
		public bool MechanicalHasLicense;

		#region NestedRequestsSupport

		/// <summary>
		/// Lock object for _AllowBusyAPICallReferenceCount and for the remote toggles sent from the
		/// AllowBusyAPICall setter; no other member uses it.
		/// </summary>
		private object _AllowBusyAPICallLock;
		/// <summary>
		/// Number of true assignments to AllowBusyAPICall not yet matched by a false. The setter
		/// keeps it at zero or above.
		/// </summary>
		private int _AllowBusyAPICallReferenceCount;

		#endregion

		#region Data Members

		/// <summary>
		/// The remote proxy that every wrapper method calls into; it is assigned once, in the
		/// constructor.
		/// </summary>
		private ISimulationHelper simulationWB2API;

		#endregion

		#region Constructor

		/// <summary>
		/// Stores the proxy as given and builds the single RemotingApiHelper shared by all wrapper
		/// methods. The helper receives the localized error title, the component name, the two
		/// halves of the busy message and the diagnostic file provider. The busy-call count starts
		/// at zero, and no remote call is made here.
		/// </summary>
		public ISimulationHelperWrapper(ISimulationHelper simulationWB2API, IDiagnosticFileProvider diagnosticFileProvider)
		{
			this.simulationWB2API = simulationWB2API;
			_RemotingAPIHelper = new RemotingApiHelper(Message.Format("ID_MechanicalError"), "Mechanical", Message.Format("Mechanical is busy in"), Message.Format("another operation."), diagnosticFileProvider);

			// We are in Mechanical (WB1 master), so the WB1 remote procedure
			// call succeeded.
			MechanicalHasLicense = true;

			// Nested requests for busy API calls
			_AllowBusyAPICallLock = new object();
			_AllowBusyAPICallReferenceCount = 0;
		}

		#endregion


		#region Methods
		/// <summary>
		/// The wrappers below share one shape: a Message.Format text naming the operation, and a
		/// lambda that calls the proxy method of the same name with the arguments unchanged. They
		/// differ mainly in which helper variant they use.
		/// </summary>
		public void ViewGeometry(int modelId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to view geometry."), () => { SimulationWB2API.ViewGeometry(modelId); });
		}

		/// <summary>
		/// The environment ID is passed through as is, and the proxy's double is returned through
		/// the generic helper variant.
		/// </summary>
		public double GetEndTime(int environemntID)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException<double>(Message.Format("Unable to obtain end time."),
				() => { return SimulationWB2API.GetEndTime(environemntID); });
		}

		/// <summary>
		/// Returns the proxy's integer for this environment and solver name. The flag is named only
		/// in the message text.
		/// </summary>
		public int GetFSIDataToTransfer(int environmentID, string solverName)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain Allow All FSI Data to Transfer flag."),
				() => { return SimulationWB2API.GetFSIDataToTransfer(environmentID, solverName); });
		}

		/// <summary>
		/// Returns the proxy's bool for the given system ID with no conversion.
		/// </summary>
		public bool IsRestartAvailable(int system)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to determine restart status"),
				() => { return SimulationWB2API.IsRestartAvailable(system); });
		}

		/// <summary>
		/// Maps a prototype ID to a model ID on the proxy side. prototypeId is not checked before
		/// the call.
		/// </summary>
		public int GetModelId(int prototypeId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain model ID."), () => { return SimulationWB2API.GetModelId(prototypeId); });
		}

		/// <summary>
		/// Prepares a model to update with a new parameter set.
		/// </summary>
		/// <param name="modelId">
		/// Model Environment ID.
		/// </param>
		public void ResetModelParameters(int modelId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to reset model parameters."),
				() => { SimulationWB2API.ResetModelParameters(modelId); });
		}

		/// <summary>
		/// Returns the proxy's mesh ID for the model unchanged, through the same variant as the
		/// model and result lookups.
		/// </summary>
		public int GetMeshId(int modelId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain mesh ID."), () => { return SimulationWB2API.GetMeshId(modelId); });
		}

		/// <summary>
		/// Looks up by environment ID and returns the proxy's result ID unchanged.
		/// </summary>
		public int GetResultId(int envId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain result ID."), () => { return SimulationWB2API.GetResultId(envId); });
		}

		// We make the invoked remote calls on the remote proxy that were based on the native Mechanical code.
		public ObjectState GetObjectState(int objectId)
		{
			// Returns the proxy's ObjectState for the object ID with no conversion.
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain object state."), () => { return SimulationWB2API.GetObjectState(objectId); });
		}

		/// <summary>
		/// The proxy's GetCellState takes an int, so the enum is cast to its underlying integer
		/// inside the lambda before the call.
		/// </summary>
		public WB2CellState GetCellState(WB2CellType eCellType, int idSystem)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain cell state."), () => {
				int wb2cellType = (int)eCellType;
				return SimulationWB2API.GetCellState(wb2cellType, idSystem);
			});
		}

		// We make the invoked remote calls on the remote proxy that were based on the native Mechanical code.
		public int AttachToGeometry(string strPIName, string strFileName, int prototypeId, bool allowMeshing, 
			ModelAssemblyFileOptions modelAssemblyFileOptions, bool fromGeometry, out bool breakAssoc)
		{
			// A lambda cannot capture an out parameter, so the proxy writes through ref into this
			// local and the value is copied to breakAssoc afterwards. breakAssoc reads false
			// unless the proxy set the local.
			bool breakAssocLocal = false;

			// Regarding FatalApiMethodUserError.  This maintains the same API behavior as the original implmentation.
			// Where it is assumed and expected that this invoked and responsible for trapping user level actions.
			int id = _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to attach to geometry file {0}.", strFileName),
				() => SimulationWB2API.AttachToGeometry(strPIName, strFileName, prototypeId, allowMeshing, modelAssemblyFileOptions, fromGeometry, ref breakAssocLocal));

			// assign the out parameter
			breakAssoc = breakAssocLocal;


			return id;
		}		
		
		/// <summary>
		/// Uses the same variant as the file-based overload, but is routed to the proxy's
		/// AttachPartManager with an already assembled output instead of a file name. It produces
		/// no out value.
		/// </summary>
		public int AttachToGeometry(string strPIName, ModelAssemblyOutput assemblyOutput, int prototypeId)
		{			
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to attach to geometry from part manager"),
				() => SimulationWB2API.AttachPartManager(strPIName, assemblyOutput, prototypeId));
		}

		/// <summary>
		/// File-based mesh attach; the file name appears in the failure message.
		/// </summary>
		public int AttachMesh(string strFileName, int prototypeId, bool validForMeshing)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to attach mesh file {0}.", strFileName),
				() => SimulationWB2API.AttachMesh(strFileName, prototypeId, validForMeshing));
		}

		/// <summary>
		/// Routed to the proxy's AttachAssemblyMesh. It takes an assembled output rather than a
		/// file, so the message names no file.
		/// </summary>
		public int AttachMesh(ModelAssemblyOutput assemblyOutput, int prototypeId, bool validForMeshing)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to attach assembly mesh."),
				() => SimulationWB2API.AttachAssemblyMesh(assemblyOutput, prototypeId, validForMeshing));
		}

		/// <summary>
		/// Returns the proxy's bool for assembling the databases from the given file options and
		/// assembly options.
		/// </summary>
		public bool AssembleDatabases(ModelAssemblyFileOptions modelAssemblyFileOptions, AssemblyOptions assemblyOptions)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(
				Message.Format("Unable to assemble data bases"),
				() => SimulationWB2API.AssembleDatabases(modelAssemblyFileOptions, assemblyOptions));
		}

		/// <summary>
		/// A single remote UserTransaction call with bEnd passed through. The failure message is
		/// the same whichever value is passed.
		/// </summary>
		public void UserTransaction(bool bEnd)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to BeginUserTransaction."), () => SimulationWB2API.UserTransaction(bEnd));
		}

		/// <summary>
		/// EditSetup, ViewResults and ActivateWB use the NonfatalApiMethod overload that takes only
		/// a message and an action, so they return nothing.
		/// </summary>
		public void EditSetup(int envId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to edit setup."), () => SimulationWB2API.EditSetup(envId));
		}

		public void ViewResults(int answersetId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to view results."), () => SimulationWB2API.ViewResults(answersetId));
		}

		/// <summary>
		/// CellUpdateStatus here is the alias declared at the top of the file, which fixes it to
		/// the Melviren.Simulation.RemoteItf type among the imported namespaces.
		/// </summary>
		public CellUpdateStatus UpdateModel(int modelId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to update model."),
				() => SimulationWB2API.UpdateModel(modelId));
		}

		public bool GetAssemblyMesh()
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to get Assembly mesh method."), () => SimulationWB2API.GetAssemblyMesh());
		}

		/// <summary>
		/// The ref parameter cannot be used inside the lambda, so a fresh UpdateSolutionOutput is
		/// sent to the proxy in its place. Only its JobId is copied onto the caller's output
		/// afterwards; the caller's own object is never sent, and its other members keep their
		/// values.
		/// </summary>
		public CellUpdateStatus UpdateSolution(UpdateSolutionInput input, ref UpdateSolutionOutput output)
		{
			UpdateSolutionOutput outputTemp = new UpdateSolutionOutput();

			var status = _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to update solution."),
				() => SimulationWB2API.UpdateSolution(input, ref outputTemp));

			// assign the out parameter
			output.JobId = outputTemp.JobId;

			return status;
		}
		
		/// <summary>
		/// The database path goes into the message, so a failure names the file that was queried.
		/// </summary>
		public bool IsDSDBOpen(String strDSDBFile)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to determine if file {0} is open.", strDSDBFile),
				() => SimulationWB2API.IsDSDBOpen(strDSDBFile));
		}

		/// <summary>
		/// Uses the FatalApiMethodUserError overload that also takes the data container. The
		/// message names the component through FormatComponentDisplayName and then the file, and
		/// jobName is passed only to the proxy.
		/// </summary>
		public void SaveDSDB(String strDSDBFile, string jobName, DataContainerReference container)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(
				Message.Format("Unable to save the Mechanical database for {0} ({1}).", FormatUtilities.FormatComponentDisplayName(container), strDSDBFile)
				, container, () => SimulationWB2API.SaveDSDB(strDSDBFile, jobName));
		}

		/// <summary>
		/// Opens the named database under the given job name; only the path appears in the message.
		/// </summary>
		public void OpenDSDB(String strDSDBFile, string jobName)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to open file {0}.", strDSDBFile),
				() => SimulationWB2API.OpenDSDB(strDSDBFile, jobName));
		}

		public void StateEngineSetSilent(bool silent)
		{
		}

		public void ActivateWB(bool isMechanicalBatchMode)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to activate Mechanical."), () => SimulationWB2API.ActivateWB(isMechanicalBatchMode));
		}

		/// <summary>
		/// Both lists are passed to the proxy unchanged. Their lengths are not compared here, and
		/// the proxy's bool is returned.
		/// </summary>
		public bool ChangeParameterValues(int modelId, List<String> paramIDs, List<object> paramValues)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to change parameter value."),
				() => SimulationWB2API.ChangeParameterValues(modelId, paramIDs, paramValues));
		}

		/// <summary>
		/// bRefreshFromDisk and geometryFilename are passed through unchanged. This uses
		/// FatalApiMethodUserError, while the setup counterpart below uses the
		/// InvalidOperationException variant.
		/// </summary>
		public void UpdateGeometryUsingSimulationParameters(int modelId, bool bRefreshFromDisk, string geometryFilename)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to update geometry using new parameter values."),
				() => SimulationWB2API.UpdateGeometryUsingSimulationParameters(modelId, bRefreshFromDisk, geometryFilename));
		}

		public void UpdateSetupUsingSimulationParameters(int envId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to update setup using new parameter values."),
				() => SimulationWB2API.UpdateSetupUsingSimulationParameters(envId));
		}

		/// <summary>
		/// Nonfatal pull of parameter values from the model's geometry.
		/// </summary>
		public void ExtractParameters(int modelId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update parameter values from geometry."),
				() => SimulationWB2API.ExtractParameters(modelId));
		}

		/// <summary>
		/// Returns the proxy's string for the script. The script file name does not appear in the
		/// failure message.
		/// </summary>
		public String RunScript(string fileName)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to Run Script."),
				() => SimulationWB2API.RunScript(fileName));
		}

		/// <summary>
		/// fileNames needs at least one entry, because the message reads fileNames[0] before the
		/// helper runs. A null or empty list throws here and no remote call is made.
		/// </summary>
		public void AttachToEngineeringData(List<string> fileNames, bool validateNoPendingResultsInMechanical)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to read material file {0}.", fileNames[0]),
				() => SimulationWB2API.AttachToEngineeringData(fileNames, validateNoPendingResultsInMechanical));
		}

		/// <summary>
		/// The global and geometry preference updates take the same event-args type. Each is a
		/// nonfatal call to its own proxy method.
		/// </summary>
		public void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs globalUpdateEventArgs)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update global preferences."),
				() => SimulationWB2API.UpdateGlobalPreferences(globalUpdateEventArgs));
		}

		public void UpdateGeometryPreferences(GlobalPreferencesUpdateEventArgs globalUpdateEventArgs)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update geometry preferences."),
				() => SimulationWB2API.UpdateGeometryPreferences(globalUpdateEventArgs));
		}

		/// <summary>
		/// Maps to the proxy method DoSelectiveUpdate.
		/// </summary>
		public void SelectiveUpdate()
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to do a selective update on the geometry."),
				() => SimulationWB2API.DoSelectiveUpdate());
		}

		public void UpdateCADFilePath(String filename, String plugInName)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update CAD file path."),
				() => SimulationWB2API.UpdateCADFilePath(filename, plugInName));
		}

		/// <summary>
		/// Takes the two environment IDs as object, unlike UnlinkEnvironments and LinkExists which
		/// take int, and passes them to the proxy as given.
		/// </summary>
		public void LinkEnvironments(Object envId1, Object envId2)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to link environments."),
				() => SimulationWB2API.LinkEnvironments(envId1, envId2));
		}

		public void UnlinkEnvironments(int environmentId1, int environmentId2)
		{
			_RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to remove environment link."),
				() => SimulationWB2API.UnlinkEnvironments(environmentId1, environmentId2));
		}

		/// <summary>
		/// Takes no IDs; choosing which environments to unlink is left to the proxy.
		/// </summary>
		public void UnlinkUnderdefinedEnvironments()
		{
			_RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to unlink underdefined environemnts."),
				() => SimulationWB2API.UnlinkUnderdefinedEnvironments());
		}
		
		/// <summary>
		/// Returns the proxy's bool for a link between the two environment IDs.
		/// </summary>
		public bool LinkExists(int envId1, int envId2)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to determine if an environment link exists."),
				() => SimulationWB2API.LinkExists(envId1, envId2));
		}

		/// <summary>
		/// Returns the proxy's string, with the work directory in the failure message.
		/// WriteMeshFile2 further down is the void form keyed by environment ID and folder.
		/// </summary>
		public string WriteMeshFile(string workDirectory, string EntityType, string unitSystem, int dsid)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(
				Message.Format("Unable to write mesh file in {0}.", workDirectory),
				() => SimulationWB2API.WriteMeshFile(workDirectory, EntityType, unitSystem, dsid));
		}

		/// <summary>
		/// Both file names go to the proxy unchanged; neither appears in the message.
		/// </summary>
		public void GenerateModelAssemblyOutput(string geometryFile, string meshFile)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to write geometry and mesh file"),
				() => SimulationWB2API.GenerateModelAssemblyOutput(geometryFile, meshFile));
		}
		
		/// <summary>
		/// Passes null as the value argument of the NonfatalApiMethod overload that returns a
		/// result. GetAllExternalFieldDataIds, GetLinkedEnvironmentIds and GetParameterUnits have
		/// the same shape.
		/// </summary>
		public string GetMeshGenerationErrorString(string EntityType)
		{
			return _RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to obtain mesh generation error message."), null,
				() => SimulationWB2API.GetMeshGenerationErrorString(EntityType));
		}

		/// <summary>
		/// SaveDSDBAs and the three Export...ASM methods below share one shape: nonfatal, with the
		/// target file name in the message.
		/// </summary>
		public void SaveDSDBAs(String simFileName)
		{
			_RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to save database as {0}.", simFileName), 
				() => SimulationWB2API.SaveDSDBAs(simFileName));
		}

		public void ExportGeometryASM(String simFileName)
		{
			_RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to save PartManager database as {0}.", simFileName), 
				() => SimulationWB2API.ExportGeometryASM(simFileName));
		}

		public void ExportMeshASM(String simFileName)
		{
			_RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to save ACMO database as {0}.", simFileName),
				() => SimulationWB2API.ExportMeshASM(simFileName));
		}

		public void ExportJournalASM(String simFileName)
		{
			_RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to save ASM Journal file as {0}.", simFileName),
				() => SimulationWB2API.ExportJournalASM(simFileName));
		}

		/// <summary>
		/// Returns the proxy's list of LegacyDSDBData; the source file path appears in the message.
		/// </summary>
		public List<LegacyDSDBData> SplitDatabase(string workingDirectory, string filePath, bool useThisAsSource, string persistenceIdForRelinking)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to import legacy database {0}.", filePath),
				() => SimulationWB2API.SplitDatabase(workingDirectory, filePath, useThisAsSource, persistenceIdForRelinking));
		}

		/// <summary>
		/// fullPath is built only for the message, and the proxy gets workDirectory and fileName
		/// separately. Example on Windows: "work" with "in.dat" gives work\in.dat; a null or empty
		/// fileName makes the message show just the directory.
		/// </summary>
		public String WriteMELMEDEXInputFile(int envId, string workDirectory, string fileName)
		{
			string fullPath = String.IsNullOrEmpty(fileName) ? workDirectory : Path.Combine(workDirectory, fileName);

			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to write MELMEDEX input file in {0}.", fullPath),
				() => SimulationWB2API.WriteMELMEDEXInputFile(envId, workDirectory, fileName));
		}

		/// <summary>
		/// Nonfatal; the filter event args are passed to the proxy unchanged.
		/// </summary>
		public void FilterAnalysis(AnalysisFilteringEventArgs filter)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to filter Mechanical tree."),
				() => SimulationWB2API.FilterAnalysis(filter));
		}

		/// <summary>
		/// Returns the proxy's integer, with the analysis, physics and solver strings placed in the
		/// message as {0}, {1} and {2}.
		/// </summary>
		public int CreateBranch(string analysisType, string physicsType, string solverType, int modelId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to create analysis branch {0} {1} {2}.", analysisType, physicsType, solverType),
				() => SimulationWB2API.CreateBranch(analysisType, physicsType, solverType, modelId));
		}

		/// <summary>
		/// Multiphysics form of CreateBranch. It takes a list of physics types and passes that list
		/// to the proxy unchanged.
		/// </summary>
		public int CreateMultiphysicsBranch(string analysisType, List<string> physicsType, string solverType, int modelId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to create multiphysics analysis branch {0} {1} {2}.", analysisType, physicsType, solverType),
				() => SimulationWB2API.CreateMultiphysicsBranch(analysisType, physicsType, solverType, modelId));
		}

		/// <summary>
		/// default(List&lt;int&gt;) is null, so null is passed as the value argument, the same as
		/// GetLinkedEnvironmentIds below.
		/// </summary>
		public List<int> GetAllExternalFieldDataIds(int envId)
		{
			return _RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to obtain external field data IDs."), default(List<int>),
				() => SimulationWB2API.GetAllExternalFieldDataIds(envId));
		}


		public List<int> GetLinkedEnvironmentIds()
		{
			return _RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to obtain linked environment IDs."), default(List<int>),
				() => SimulationWB2API.GetLinkedEnvironmentIds());
		}

		/// <summary>
		/// Returns the proxy's ID for the environment and data identifier, with the identifier in
		/// the message.
		/// </summary>
		public int GetExternalFieldDataId(int envId, string dataIdentifier)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to obtain external field data ID of type {0}.", dataIdentifier),
				() => SimulationWB2API.GetExternalFieldDataId(envId, dataIdentifier));
		}

		/// <summary>
		/// Forwards to the nine-argument overload with String.Empty for both license IDs, so both
		/// forms share one message and one remote call.
		/// </summary>
		public int CreateExternalFieldData(string physics, string analysis, string solver, string dataIdentifier, string sourceDim, int envId, string fileName)
		{
			return CreateExternalFieldData(physics, analysis, solver, dataIdentifier, sourceDim, envId, fileName, String.Empty, String.Empty);
		}

		/// <summary>
		/// The full form: the data identifier and file name appear in the message, and the two
		/// license IDs are passed to the proxy in this order.
		/// </summary>
		public int CreateExternalFieldData(string physics, string analysis, string solver, string dataIdentifier, string sourceDim, int envId, 
			string fileName, string licenseStatsId, string heldLicenseId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to create external field data of type {0} from file {1}.", dataIdentifier, fileName),
				() => SimulationWB2API.CreateExternalFieldData(physics, analysis, solver, dataIdentifier, sourceDim, envId, fileName, licenseStatsId, heldLicenseId));
		}

		/// <summary>
		/// Forwards to the five-argument overload with String.Empty for both license IDs.
		/// </summary>
		public void ChangeExternalFieldDataFile(int extLoadId, string fileName, string dataIdentifier)
		{
			ChangeExternalFieldDataFile(extLoadId, fileName, dataIdentifier, String.Empty, String.Empty);
		}

		/// <summary>
		/// Repoints an existing external load to a new file; the identifier and file name appear in
		/// the message.
		/// </summary>
		public void ChangeExternalFieldDataFile(int extLoadId, string fileName, string dataIdentifier, string licenseStatsId, string heldLicenseId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to change external field data of type {0} from file {1}.", dataIdentifier, fileName),
				() => SimulationWB2API.ChangeExternalFieldDataFile(extLoadId, fileName, dataIdentifier, licenseStatsId, heldLicenseId));
		}

		public void RemoveExternalFieldData(int id)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to remove external field data."),
				() => SimulationWB2API.RemoveExternalFieldData(id));
		}

		/// <summary>
		/// Nonfatal; the new caption is placed in the message.
		/// </summary>
		public void ChangeObjectCaption(int objectId, string newCaption)
		{
			_RemotingAPIHelper.NonfatalApiMethod(
				Message.Format("Unable to change object caption to {0}.", newCaption),
				() => SimulationWB2API.ChangeObjectCaption(objectId, newCaption));
		}

		/// <summary>
		/// Returns the bool from NoErrorApiMethodIndicateSuccess. No message is built for this
		/// call.
		/// </summary>
		public bool ChangeObjectCellId(int objectId, string newCellId)
		{
			return _RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(() => SimulationWB2API.ChangeObjectCellId(objectId, newCellId));
		}

		/// <summary>
		/// Returns the proxy's directory string for the object ID.
		/// </summary>
		public string GetEnvironmentWorkingDirectory(int objectId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain environment working directory."),
				() => SimulationWB2API.GetEnvironmentWorkingDirectory(objectId));
		}

		public string GetResultFileName(int objectId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain result file name."), () => SimulationWB2API.GetResultFileName(objectId));
		}

		/// <summary>
		/// The Clean... and Reset... wrappers from here through ResetResults all use
		/// NonfatalApiMethod with a fixed message and a single ID. The model, setup and
		/// solution/results variants take a model, environment or solution ID.
		/// </summary>
		public void CleanModel(int modelId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to clean model."), () => SimulationWB2API.CleanModel(modelId));
		}

		public void CleanSetup(int envId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to clean setup."), () => SimulationWB2API.CleanSetup(envId));
		}

		/// <summary>
		/// Separate from CleanSetup: this targets the proxy's clean for a duplicated environment.
		/// </summary>
		public void CleanSetupFilesAndSolutionOnDuplicate(int envId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to clean setup files and solution."),
				() => SimulationWB2API.CleanSetupFilesAndSolutionOnDuplicate(envId));
		}

		public void CleanSolution(int solutionId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to clean solution."), () => SimulationWB2API.CleanSolution(solutionId));
		}

		public void CleanResults(int solutionId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to clean results."), () => SimulationWB2API.CleanResults(solutionId));
		}

		public void ResetModel(int modelId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to reset model."), () => SimulationWB2API.ResetModel(modelId));
		}

		public void ResetSetup(int envId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to reset setup."), () => SimulationWB2API.ResetSetup(envId));
		}

		public void ResetSolution(int solutionId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to reset solution."), () => SimulationWB2API.ResetSolution(solutionId));
		}

		public void ResetResults(int solutionId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to reset results."), () => SimulationWB2API.ResetResults(solutionId));
		}

		/// <summary>
		/// Eight arguments, including the coupling service and coupling licensing host and port
		/// pairs, go to the proxy unchanged. None of them is checked here.
		/// </summary>
		public void DownloadResults(int envId, string jobId, string couplingServiceIdentifier, string couplingServiceHost, int couplingServicePort, string couplingLicensingId, string couplingLicensingHost, int couplingLicensingPort)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to download results."),
				() => SimulationWB2API.DownloadResults(envId, jobId, couplingServiceIdentifier, couplingServiceHost, couplingServicePort, couplingLicensingId, couplingLicensingHost, couplingLicensingPort));
		}

		/// <summary>
		/// Returns the proxy's integer result for the duplicated environment, with
		/// duplicateWithoutResults passed through.
		/// </summary>
		public int DuplicateEnvironment(int envId, bool duplicateWithoutResults)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to duplicate environment."),
				() => SimulationWB2API.DuplicateEnvironment(envId, duplicateWithoutResults));
		}

		/// <summary>
		/// The analysis, physics and solver type changes are nonfatal, and each puts the requested
		/// value into its message.
		/// </summary>
		public void ChangeAnalysisType(int envId, String physicsType, String analysisType)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to change analysis type to {0}.", analysisType),
				() => SimulationWB2API.ChangeAnalysisType(envId, physicsType, analysisType));
		}

		public void ChangePhysicsType(int envId, List<string> physicsTypeList)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to change physics type to {0}.", physicsTypeList),
				() => SimulationWB2API.ChangePhysicsType(envId, physicsTypeList));
		}

		public void ChangeSolverType(int envId, String solverType)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to change solver type to {0}.", solverType),
				() => SimulationWB2API.ChangeSolverType(envId, solverType));
		}

		/// <summary>
		/// Passes the ID of the environment to keep; the proxy decides which ones are deleted.
		/// </summary>
		public void DeleteOtherEnvironments(int envIdExceptThis)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to delete environments."),
				() => SimulationWB2API.DeleteOtherEnvironments(envIdExceptThis));
		}

		public void DeleteEnvironment(int envId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to delete environment."), () => SimulationWB2API.DeleteEnvironment(envId));
		}

		/// <summary>
		/// Passes 0 as the value argument to the result-returning NonfatalApiMethod overload.
		/// </summary>
		public int GetEnvironmentsCount()
		{
			return _RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to delete environment."), 0, () => SimulationWB2API.GetEnvironmentsCount());
		}

		public void SetGenerateInputFile(int envId, bool bGenerate)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to set generate input file."), () => SimulationWB2API.SetGenerateInputFile(envId, bGenerate));
		}

		/// <summary>
		/// Both directories appear in the message, old one first.
		/// </summary>
		public void ChangeEnhancedModelProjectDirectory(String oldWorkingDirectory, String newWorkingDirectory)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to change enhanced model working directory from {0} to {1}.", oldWorkingDirectory, newWorkingDirectory),
				() => SimulationWB2API.ChangeEnhancedModelProjectDirectory(oldWorkingDirectory, newWorkingDirectory));
		}

		/// <summary>
		/// Sets the project directory for one environment, with the directory in the message.
		/// </summary>
		public void SetProjectDirectory(int envId, string directory)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to set project working directory to {0}.", directory), () => SimulationWB2API.SetProjectDirectory(envId, directory));
		}

		/// <summary>
		/// Passes 0 as the value argument, the same shape as GetEnvironmentsCount.
		/// </summary>
		public int GetSimulationParametersCount()
		{
			return _RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to set generate input file."), 0, () => SimulationWB2API.GetSimulationParametersCount());
		}

		public void ExtractSimulationParameters()
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update parameters from Mechanical."), () => SimulationWB2API.ExtractSimulationParameters());
		}

		/// <summary>
		/// Uses FatalApiMethodUserError, like the geometry update from parameters above.
		/// </summary>
		public void UpdateCADParametersFromCAD(int modelId)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to update geometry parameter from CAD."),
				() => SimulationWB2API.UpdateCADParametersFromCAD(modelId));
		}

		/// <summary>
		/// Returns the proxy's status and passes both license IDs through. Unlike the external
		/// field data calls, there is no overload here that fills them in.
		/// </summary>
		public CellUpdateStatus UpdateSetup(int envId, string licenseStatsId, string heldLicenseId)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to update setup."),
				() => SimulationWB2API.UpdateSetup(envId, licenseStatsId, heldLicenseId));
		}

		/// <summary>
		/// Returns the proxy's status for the environment's results.
		/// </summary>
		public CellUpdateStatus UpdateResults(int envId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to update results."), () => SimulationWB2API.UpdateResults(envId));
		}

		/// <summary>
		/// Both output file names go to the proxy unchanged.
		/// </summary>
		public void ExportTopologyOptimizationModelFiles(int envId, string pmdbFile, string stlFile)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to write pmdb and stl file"),
				() => SimulationWB2API.ExportTopologyOptimizationModelFiles(envId, pmdbFile, stlFile));
		}

		/// <summary>
		/// Passes false as the value argument to the result-returning NonfatalApiMethod overload.
		/// </summary>
		public bool MeshGenerated(int modelId)
		{
			return _RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to determine if the mesh is generated."),
				false, () => SimulationWB2API.MeshGenerated(modelId));
		}

		/// <summary>
		/// The model directory, scratch solution directory and assembly path setters all use the
		/// InvalidOperationException variant, with the paths in the message.
		/// </summary>
		public void SetModelDirectory(int modelId, String strDirectory)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to set model directory to {0}.", strDirectory), () => SimulationWB2API.SetModelDirectory(modelId, strDirectory));
		}

		public void SetScratchSolutionDirectory(int modelId, String strDirectory)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to set Scratch Solution Directory to {0}.", strDirectory), () => SimulationWB2API.SetScratchSolutionDirectory(modelId, strDirectory));
		}

		public void UpdateAssemblyFilePaths(int modelId, String pmdbPath, String acmoPath)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to update assembly paths to {0} and {1}.", pmdbPath, acmoPath), () => SimulationWB2API.UpdateAssemblyFilePaths(modelId, pmdbPath, acmoPath));
		}

		/// <summary>
		/// Calls the proxy directly, so any exception from the remote call reaches the caller
		/// unchanged and no message is formatted.
		/// </summary>
		public void StopProcessing()
		{
			// Unlike the previously implmeneted solution in SimulationWBIpcServer, it is not necessary to raise an error.
			this.SimulationWB2API.StopProcessing();
		}

		/// <summary>
		/// Stop and interrupt on a single environment go through the helper, unlike StopProcessing
		/// and InterruptProcessing.
		/// </summary>
		public void StopSolutionOnEnvironment(int envId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to stop solution."),
				() => SimulationWB2API.StopSolutionOnEnvironment(envId));
		}

		public void InterruptSolutionOnEnvironment(int envId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to interrupt solution."),
				() => SimulationWB2API.InterruptSolutionOnEnvironment(envId));
		}

		/// <summary>
		/// Returns the bool from NoErrorApiMethodIndicateSuccess, the same as
		/// SetSystemCaptionInModel and ChangeObjectCellId.
		/// </summary>
		public bool SetSystemCaptionInEnvironment(int EnvId, string strSystemCaption)
		{
			return _RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(() => SimulationWB2API.SetSystemCaptionInEnvironment(EnvId, strSystemCaption));
		}

		public bool SetSystemCaptionInModel(int ModelId, string strSystemCaption)
		{
			return _RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(() => SimulationWB2API.SetSystemCaptionInModel(ModelId, strSystemCaption));
		}

		public void CleanupImportedLoads()
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("CleanupImportedLoads failed"),
				() => SimulationWB2API.CleanupImportedLoads());
		}

		/// <summary>
		/// Passes null as the value argument; the parameter ID list goes to the proxy unchanged.
		/// </summary>
		public List<String> GetParameterUnits(int modelId, List<String> parameterIDs)
		{
			return _RemotingAPIHelper.NonfatalApiMethod(Message.Format("GetParameterUnits failed."), null,
				() => SimulationWB2API.GetParameterUnits(modelId, parameterIDs));
		}

		/// <summary>
		/// bBrowseMode.ToString() puts True or False into the message.
		/// </summary>
		public void SetBrowseMode(bool bBrowseMode)
		{
			// In the original implementation, these exceptions were considered fatal.
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to set browse mode in Mechanical editor to {0}.", bBrowseMode.ToString()),
				() => SimulationWB2API.SetBrowseMode(bBrowseMode));
		}

		/// <summary>
		/// Nonfatal; all six export arguments go to the proxy unchanged.
		/// </summary>
		public void ExportDatabase(String sFilePath, String sModelDirectory, String sProjectDirectory, int EnvIdToKeep, Boolean bCleanupSetup, Boolean bCleanupImportedLoads)
		{			
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to export the database"),
				() => SimulationWB2API.ExportDatabase(sFilePath, sModelDirectory, sProjectDirectory, EnvIdToKeep, bCleanupSetup, bCleanupImportedLoads));
		}

		/// <summary>
		/// Both flags are passed through to the proxy's ApplyFiltering.
		/// </summary>
		public void ApplyFiltering(Boolean bAddEnvironment, Boolean bNotifyChange)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to apply filtering in Mechanical editor"),
				() => SimulationWB2API.ApplyFiltering(bAddEnvironment, bNotifyChange));
		}

		/// <summary>
		/// Passes the string ID and the environment ID to the proxy unchanged.
		/// </summary>
		public void DeleteImportedLoadsById(String bsId, int iEnvId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to apply filtering in Mechanical editor"), 
			() => SimulationWB2API.DeleteImportedLoadsById(bsId, iEnvId));
		}

		/// <summary>
		/// NoErrorApiMethod with no message, like SetAllStateEventsSynchronous,
		/// CheckIfAcleIsAvailable and the editor lock calls.
		/// </summary>
		public void SetProjectSaved()
		{
			_RemotingAPIHelper.NoErrorApiMethod(() => SimulationWB2API.SetProjectSaved());
		}

		/// <summary>
		/// Returns the proxy's WB2ExportDBResult for the given arguments.
		/// </summary>
		public WB2ExportDBResult ExportDB(WB2ExportDBArgs args)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("ExportDB failed."), () => SimulationWB2API.ExportDB(args));
		}

		public CellUpdateStatus GetLastDownloadResultsStatus()
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get status of last results download"), 
				() => SimulationWB2API.GetLastDownloadResultsStatus());
		}

		/// <summary>
		/// Passes null as the message to the InvalidOperationException variant.
		/// </summary>
		public void ThrowBusyExceptionIfMechanicalEditorBusy()
		{
			// Make a no argument remote call.
			// If application is busy a Mechanical xrst file will be created.
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(null, () => SimulationWB2API.ThrowBusyExceptionIfMechanicalEditorBusy());
		}

		/// <summary>
		/// The generic NoErrorApiMethod&lt;bool&gt; returns the proxy's bool. This is separate from
		/// the MechanicalHasLicense field, which the constructor sets and this class never updates.
		/// </summary>
		public bool MechanicalEditorHasLicense()
		{
			return _RemotingAPIHelper.NoErrorApiMethod<bool>(() => SimulationWB2API.MechanicalEditorHasLicense());
		}

		/// <summary>
		/// Returns the proxy's bool through the same generic variant as MechanicalEditorHasLicense.
		/// </summary>
		public bool AllMechanicalEditorObjectsLicensed()
		{
			return _RemotingAPIHelper.NoErrorApiMethod<bool>(() => SimulationWB2API.AllMechanicalEditorObjectsLicensed());
		}

		/// <summary>
		/// Nonfatal license check for one environment.
		/// </summary>
		public void VerifyLicensingState(int envId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to Verify Licensing State."), () => SimulationWB2API.VerifyLicensingState(envId));
		}

		public void ClearProjectScratchDirectory(int envId)
		{
			// In the original implementation, a nonfatal exception was displayed to the
			// user interface.
			// Since Mechanical is not showing the WBInfo or Message Windows, it is now considered
			// it is now considered fatal.
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to clear project scratch directory."), 
				() => SimulationWB2API.ClearProjectScratchDirectory(envId));
		}

		/// <summary>
		/// bIncludeModelParameters is passed through, and the proxy's list of CreateParameterArgs
		/// is returned.
		/// </summary>
		public List<CreateParameterArgs> FilterParameterSet(int nEnvId, bool bIncludeModelParameters)
		{
			// Description: Filter the analysis parameter set.
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("FilterParameterSet failed."), () => SimulationWB2API.FilterParameterSet(nEnvId, bIncludeModelParameters));
		}
		
		public bool IsMechanicalDatabaseModified()
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to determine if Mechanical database is modified."), () => SimulationWB2API.IsMechanicalDatabaseModified());
		}
		
		/// <summary>
		/// Passes the flag through NoErrorApiMethod with no message.
		/// </summary>
		public void SetAllStateEventsSynchronous(bool eventsSynchronous)
		{
			_RemotingAPIHelper.NoErrorApiMethod(() => SimulationWB2API.SetAllStateEventsSynchronous(eventsSynchronous));
		}

		public bool HasConvergenceObject(int environmentID)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to determine if the environment has a convergence object."), () => SimulationWB2API.HasConvergenceObject(environmentID));
		}

		public void CheckIfAcleIsAvailable()
		{
			_RemotingAPIHelper.NoErrorApiMethod(() => SimulationWB2API.CheckIfAcleIsAvailable());
		}

		/// <summary>
		/// Void form of WriteMeshFile keyed by environment ID, with the target folder in the
		/// message.
		/// </summary>
		public void WriteMeshFile2(int envId, string EntityType, string folderPath)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to write mesh file in {0}.", folderPath),
				() => SimulationWB2API.WriteMeshFile2(envId, EntityType, folderPath));
		}
		
		/// <summary>
		/// Pairs with UnlockEditor. Neither keeps a nesting count the way AllowBusyAPICall does, so
		/// each call is sent to the proxy.
		/// </summary>
		public void LockEditor()
		{
			_RemotingAPIHelper.NoErrorApiMethod(() => SimulationWB2API.LockEditor());
		}

		public void UnlockEditor()
		{
			_RemotingAPIHelper.NoErrorApiMethod(() => SimulationWB2API.UnlockEditor());
		}
				
		/// <summary>
		/// Nonfatal removal of the environment's remote job information.
		/// </summary>
		public void ClearRemoteJobInformation(int environmentId)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to remove remote job information from Mechanical database."),
				() => SimulationWB2API.ClearRemoteJobInformation(environmentId));
		}
		
		/// <summary>
		/// The named selection, unit system and fluid solid interface lookups below all use the
		/// InvalidOperationException variant and return the proxy's value unchanged.
		/// </summary>
		public List<string> GetAllNamedSelectionNames()
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get named selections in Mechanical."), () => SimulationWB2API.GetAllNamedSelectionNames());
		}

		public string GetUnitSystem(int environmentId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get the unit system in Mechanical."), () => SimulationWB2API.GetUnitSystem(environmentId));
		}
		
		public string GetCADUnitSystem(int modelId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get the CAD unit system in Mechanical."), () => SimulationWB2API.GetCADUnitSystem(modelId));
		}	
		/// <summary>
		/// Keyed by model ID, the same as GetCADUnitSystem, while GetUnitSystem is keyed by
		/// environment ID.
		/// </summary>
		public string GetActiveUnitSystem(int modelId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get the CAD unit system in Mechanical."), () => SimulationWB2API.GetActiveUnitSystem(modelId));
		}

		public List<FluidSolidInterface> GetAllFluidSolidInterfaceNames(int environmentId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get fluid solid interface names in Mechanical."), () => SimulationWB2API.GetAllFluidSolidInterfaceNames(environmentId));
		}

		/// <summary>
		/// Uses FatalApiMethodUserError; the file path does not appear in the message.
		/// </summary>
		public void SetDesignAssessmentFile(int environmentId, String FilePath)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to set the Design Assessment file"),			
				() => SimulationWB2API.SetDesignAssessmentFile(environmentId, FilePath));
		}

		/// <summary>
		/// Keyed by answer set ID, the same as ViewResults.
		/// </summary>
		public void InvalidateSolution(int answerSetId)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to invalidate solution in Mechanical."), () => SimulationWB2API.InvalidateSolution(answerSetId));
		}

		/// <summary>
		/// The caller's errorMessage is used as is, not passed through Message.Format, so the
		/// caller supplies the final text.
		/// </summary>
		public void ValidateMechanicalIsNotCurrentlySolvingAndDoesNotHavePendingResults(int environmentId, string errorMessage)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(errorMessage,
				() => SimulationWB2API.ValidateMechanicalIsNotCurrentlySolvingAndDoesNotHavePendingResults(environmentId));
		}

		/// <summary>
		/// Takes the source environment ID first and the sink second.
		/// </summary>
		public string GetExternalFieldDataIdentifier(int sourceEnvironmentId, int sinkEnvironmentId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get the external field data identifier in Mechanical."), () => SimulationWB2API.GetExternalFieldDataIdentifier(sourceEnvironmentId, sinkEnvironmentId));
		}

		/// <summary>
		/// Returns the proxy's list of file names for the environment.
		/// </summary>
		public List<string> GetPrerequisiteFiles(int environmentId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get prerequisite files in Mechanical."), () => SimulationWB2API.GetPrerequisiteFiles(environmentId));
		}


		/// <summary>
		/// heldLicenseId comes before licenseStatsId here, the reverse of CreateExternalFieldData
		/// and ChangeExternalFieldDataFile. The proxy receives them in this method's order.
		/// </summary>
		public void CheckoutDefaultLicense(string licenseCapabilityList, string heldLicenseId, string licenseStatsId)
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to checkout default license in Mechanical."), 
				() => SimulationWB2API.CheckoutDefaultLicense(licenseCapabilityList, heldLicenseId, licenseStatsId));
		}

		/// <summary>
		/// Takes no arguments and uses the same variant as CheckoutDefaultLicense.
		/// </summary>
		public void ReleaseLicense()
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to release license in Mechanical."), () => SimulationWB2API.ReleaseLicense());
		}

		/// <summary>
		/// CloseDSDB and HideApplicationWindow both use FatalApiMethodUserError with no arguments.
		/// </summary>
		public void CloseDSDB()
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to close Mechanical database."), () => SimulationWB2API.CloseDSDB());
		}

		public void HideApplicationWindow()
		{
			_RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to hide Mechanical window."), () => SimulationWB2API.HideApplicationWindow());
		}
		/// <summary>
		/// Nonfatal, with no arguments.
		/// </summary>
		public void LoadPreferences()
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to load Mechanical preferences."), () => SimulationWB2API.LoadPreferences());
		}
		/// <summary>
		/// Calls the proxy directly, like StopProcessing, so exceptions reach the caller unchanged.
		/// </summary>
		public void InterruptProcessing()
		{
			SimulationWB2API.InterruptProcessing();
		}

		/// <summary>
		/// Waits on the proxy's remoting initialization through the InvalidOperationException
		/// variant.
		/// </summary>
		public void WaitForRemotingInitialization()
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Error while waiting for Mechanical initialization to complete."), () => SimulationWB2API.WaitForRemotingInitialization());
		}

		/// <summary>
		/// Sets up the application event handlers through the same variant as the initialization
		/// wait.
		/// </summary>
		public void InitializeApplicationEventHandlers()
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to Initialize application event handlers in Mechanical."), () => SimulationWB2API.InitializeApplicationEventHandlers());
		}

		/// <summary>
		/// Create, remove and update of external enhanced models all take the integer type value,
		/// and create returns the proxy's ID.
		/// </summary>
		public int CreateExternalEnhancedModel(int externalEnhancedModelType)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to create external enhanced model object in Mechanical."),
				() => SimulationWB2API.CreateExternalEnhancedModel(externalEnhancedModelType));
		}

		public void RemoveExternalEnhancedModel(int externalEnhancedModelType)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to remove external enhanced model object in Mechanical."),
				() => SimulationWB2API.RemoveExternalEnhancedModel(externalEnhancedModelType));
		}

		/// <summary>
		/// Both file lists and the assembly options go to the proxy unchanged.
		/// </summary>
		public void UpdateExternalEnhancedModel(int externalEnhancedModelType, List<string> filesToAdd, List<string> allUntouchedFiles, ModelAssemblyFileOptions filesToAddAssemblyOptions)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to update external enhanced model object in Mechanical."),
				() => SimulationWB2API.UpdateExternalEnhancedModel(externalEnhancedModelType, filesToAdd, allUntouchedFiles, filesToAddAssemblyOptions));
		}

		/// <summary>
		/// Returns the proxy's directory string for the environment.
		/// </summary>
		public string GetSolverFilesDirectory(int environmentId)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get the solver files directory in Mechanical."), () => SimulationWB2API.GetSolverFilesDirectory(environmentId));
		}

		/// <summary>
		/// The reader-file close, parameter visibility and design point flag setters use the
		/// InvalidOperationException variant.
		/// </summary>
		public void CloseReaderFiles(int environmentId)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to close the reader files in Mechanical."), () => SimulationWB2API.CloseReaderFiles(environmentId));
		}

		public void SetParameterVisibility(bool isVisible)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to set display parameters property in Mechanical"), () => SimulationWB2API.SetParameterVisibility(isVisible));
		}

		public void SetDesignpointUpdate(int modelId, bool isTrue)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to set the update designpoint flag in Mechanical"), () => SimulationWB2API.SetDesignpointUpdate(modelId, isTrue));
		}

		/// <summary>
		/// Returns the ModelAssemblyFileOptions the proxy produces from the mesh file and
		/// conversion options.
		/// </summary>
		public ModelAssemblyFileOptions Convert(MeshFileOptions meshFileOptions, ConversionOptions options)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Conversion Failed."),
				() => SimulationWB2API.Convert(meshFileOptions, options));
		}

		/// <summary>
		/// Both ref arguments are copied into locals the lambda can capture and passed by ref to
		/// the proxy. They are written back after the helper returns, so the proxy's changes reach
		/// the caller. If the helper throws, the caller's values stay as they were.
		/// </summary>
		public ModelAssemblyOutput Assemble(ref ModelAssemblyFileOptions modelAssemblyFileOptions, ref AssemblyOptions assemblyOptions)
		{
			var modelAssemblyFileOptionsTemp = modelAssemblyFileOptions;
			var assemblyOptionsTemp = assemblyOptions;
			// Stays null unless the lambda runs and assigns the proxy's result.
			ModelAssemblyOutput output = null;

			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Assembly Failed."), 
				() => { output = SimulationWB2API.Assemble(ref modelAssemblyFileOptionsTemp, ref assemblyOptionsTemp); });
				
			// assign the out parameters
			modelAssemblyFileOptions = modelAssemblyFileOptionsTemp;
			assemblyOptions = assemblyOptionsTemp;

			return output;
		}

		/// <summary>
		/// The update status string is passed through unchanged.
		/// </summary>
		public void AllUpdatesCompleted(string updateStatus)
		{
			_RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Signal Update Completed failed."),
				()=> SimulationWB2API.AllUpdatesCompleted(updateStatus));
		}

		/// <summary>
		/// Internal to this assembly. It sends the display info dictionary and renameType, cast to
		/// its integer value, to the proxy's UpdateModelAssemblyDataCellIds, and returns the
		/// success bool.
		/// </summary>
		internal Boolean UpdateModelAssemblyDataCellIdsInWB1(int modelId, Dictionary<string, string[]> containerDisplayInfo, GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical renameType)
		{
			return _RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(() => SimulationWB2API.UpdateModelAssemblyDataCellIds(containerDisplayInfo, (int)renameType));
		}

		/// <summary>
		/// Routed to the proxy's UpdateDataCellIdSet with the dictionary unchanged.
		/// </summary>
		internal Boolean ChangeDataCellIdSetAtWB1(int modelId, Dictionary<string, KeyValuePair<string, string>> containerNameCellIdDictionary)
		{
			return _RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(() => SimulationWB2API.UpdateDataCellIdSet(containerNameCellIdDictionary));
		}

		/// <summary>
		/// Returns the proxy's bool; the parameter ID list is passed through.
		/// </summary>
		public bool HasCADParameter(int modelId, List<string> paramIDs)
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to check the CAD parameter details."), () => SimulationWB2API.HasCADParameter(modelId, paramIDs));
		}

		/// <summary>
		/// InitializeAddins and CleanAddins are both nonfatal with no arguments.
		/// </summary>
		public void InitializeAddins()
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to initialize addins in Mechanical."), () => SimulationWB2API.InitializeAddins());
		}

		public void CleanAddins()
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to initialize addins in Mechanical."), () => SimulationWB2API.CleanAddins());
		}

		/// <summary>
		/// Returns the proxy's Boolean for the named file through FatalApiMethodUserError.
		/// </summary>
		public Boolean PrepareDatabaseForModelAssembly(string fileName)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to generate outputs for model assembly."),
				() => SimulationWB2API.PrepareDatabaseForModelAssembly(fileName));
		}

		/// <summary>
		/// Nonfatal; both assembly objects are passed to the proxy unchanged.
		/// </summary>
		public void DisposeAssemblyOutput(ModelAssemblyOutput assemblyOutput, ModelAssemblyFileOptions assemblyFileOptions)
		{
			_RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to dispose model assembly output."), () => SimulationWB2API.DisposeAssemblyOutput(assemblyOutput, assemblyFileOptions));
		}

		/// <summary>
		/// There are four WriteCdb overloads, chosen at compile time by the options type. The
		/// single static and modal forms read OutputFileName for the message before the call, while
		/// the list forms use a generic message.
		/// </summary>
		public string WriteCdb(int envId, StaticCdbOptions staticCdbOptions)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to write cdb file {0}.", staticCdbOptions.OutputFileName), () => SimulationWB2API.WriteCdb(envId, staticCdbOptions));
		}

		public string WriteCdb(int envId, ModalCdbOptions modalCdbOptions)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to write cdb file {0}.", modalCdbOptions.OutputFileName), () => SimulationWB2API.WriteCdb(envId, modalCdbOptions));
		}

		public string WriteCdb(int envId, List<StaticCdbOptions> staticCdbOptions)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to generate output."), () => SimulationWB2API.WriteCdb(envId, staticCdbOptions));
		}

		public string WriteCdb(int envId, List<ModalCdbOptions> modalCdbOptions)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to generate output."), () => SimulationWB2API.WriteCdb(envId, modalCdbOptions));
		}

		/// <summary>
		/// Routed to the proxy method WriteMechdat with the options list unchanged.
		/// </summary>
		public string WriteMechdb(int envId, List<RBDOptions> rbdOptions)
		{
			return _RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to generate output."), () => SimulationWB2API.WriteMechdat(envId, rbdOptions));
		}

		/// <summary>
		/// Returns the proxy's bool with no arguments.
		/// </summary>
		public bool HasNodeMergePresent()
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to check presence of node merge."), () => SimulationWB2API.HasNodeMergePresent()); 
		}
		/// <summary>
		/// Returns the proxy's bool for pending jobs through the InvalidOperationException variant.
		/// </summary>
		public bool AreTherePendingRsmJobs()
		{
			return _RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to query for pending jobs in Mechanical."), () => SimulationWB2API.AreTherePendingRsmJobs());
		}

		#endregion
	}
}
