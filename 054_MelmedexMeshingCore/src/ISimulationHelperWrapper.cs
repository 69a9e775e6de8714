/*
 * Forwards each call of the IMeshingHelper object given to the constructor through one
 * RemotingApiHelper, and chooses a failure policy per call by which helper entry point it uses:
 * FatalApiMethodInvalidOperationException, FatalApiMethodUserError, NonfatalApiMethod (some
 * overloads also take a fallback value) or one of the NoError variants. Most calls pass a message
 * from Message.Format that names the failed action, often with the file or directory involved.
 * AllowBusyAPICall keeps a locked reference count so that nested callers switch the remote busy
 * flag only on the first enable and the last disable. Methods with out or ref parameters copy them
 * through locals, because a lambda cannot capture them. StopProcessing is the only method that
 * calls the remote object directly, without the helper. Warning 1591, for missing XML
 * documentation on public members, is switched off for the whole file.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;

using Melviren.Meshing.RemoteItf;
using Melviren.ModelConverter.RemoteLib;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.Remoting;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.Meshing.Core
{
	/// <summary>
	/// Holds the remote meshing interface and the one RemotingApiHelper that wraps calls to it,
	/// plus the busy-call counter shared by every caller of this instance.
	/// </summary>
	public class ISimulationHelperWrapper
	{
		/// <summary>
		/// Built once in the constructor with the meshing error title and the busy text, so every
		/// wrapped call below reports failures in the same way.
		/// </summary>
		private RemotingApiHelper _RemotingAPIHelper;
		/// <summary>
		/// Set to true in the constructor; no method in this class reads or changes it afterwards.
		/// </summary>
		public bool MechanicalHasLicense;

		/// <summary>
		/// Reads and writes a reference count rather than a plain flag. For example, two callers
		/// set true, so the count becomes 2 and the remote flag is enabled once; one sets false and
		/// the count is 1 with the flag still on; the second sets false, the count reaches 0 and
		/// the flag is turned off. Enables and disables must be paired.
		/// </summary>
		public bool AllowBusyAPICall
		{
			get
			{
				// The getter takes the same lock as the setter, so it never sees a count that is
				// halfway through a change.
				lock (_AllowBusyAPICallLock)
				{
					return (_AllowBusyAPICallReferenceCount > 0);
				}
			}
			set
			{
				lock (_AllowBusyAPICallLock)
				{
					if (value)
					{
						// Only the step from 0 to 1 enables the flag on the remote side; later
						// nested enables just raise the count.
						if (_AllowBusyAPICallReferenceCount == 0)
						{
							// The remote call runs while the lock is held, so a concurrent disable
							// cannot slip in between the remote call and the change to the count.
							_RemotingAPIHelper.NoErrorApiMethod(
								() => { SimulationWB2API.SetAllowBusyAPICall(true); });
						}
						_AllowBusyAPICallReferenceCount++;
					}
					else
					{
						// A disable while the count is already 0 is ignored, so the count never
						// goes below zero.
						if (_AllowBusyAPICallReferenceCount > 0)
						{
							_AllowBusyAPICallReferenceCount--;
							// Only the last disable, when the count falls back to 0, turns the
							// remote flag off.
							if (_AllowBusyAPICallReferenceCount == 0)
							{
								_RemotingAPIHelper.NoErrorApiMethod(
									() => { SimulationWB2API.SetAllowBusyAPICall(false); });
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Created in the constructor; the AllowBusyAPICall accessors use it and nothing else locks
		/// on it.
		/// </summary>
		private object _AllowBusyAPICallLock;
		/// <summary>
		/// Number of outstanding enables of AllowBusyAPICall; it changes only inside the setter,
		/// under the lock.
		/// </summary>
		private int _AllowBusyAPICallReferenceCount = 0;
		
		private IMeshingHelper simulationWB2API;
		/// <summary>
		/// Exposes the raw remote interface, so code that uses it directly skips the helper's error
		/// handling and busy handling.
		/// </summary>
		public IMeshingHelper SimulationWB2API
		{
			get
			{
				return simulationWB2API;
			}
		}
		/// <summary>
		/// The argument is stored without a null check, so a null interface fails only on the first
		/// forwarded call.
		/// </summary>
		public ISimulationHelperWrapper(IMeshingHelper simulationWB2API)
		{
			this.simulationWB2API = simulationWB2API;
			// The helper receives the meshing error title, "Mechanical" as a name, and two strings
			// about the editor being busy in another operation.
			this._RemotingAPIHelper = new RemotingApiHelper(Message.Format("ID_MeshingError"),
				"Mechanical", Message.Format("Meshing is busy in"), Message.Format("another operation."), null);
			
			this.MechanicalHasLicense = true;
			this._AllowBusyAPICallLock = new object();
		}

		/// <summary>
		/// Uses the invalid-operation failure path with a fixed message; the model id is passed
		/// through unchanged.
		/// </summary>
		public void ViewGeometry(int modelId)
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException
			(Message.Format("Unable to view geometry."), () => { this.SimulationWB2API.ViewGeometry(modelId); });
		}
		
		/// <summary>
		/// Returns whatever value the helper hands back from the lambda, which is the remote call's
		/// result for this prototype id.
		/// </summary>
		public int GetModelId(int prototypeId)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain model ID."), () =>
			{
				return SimulationWB2API.GetModelId(prototypeId);
			});
		}
		
		public void ResetModelParameters(int modelId)
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to reset model parameters."),
				() => { this.SimulationWB2API.ResetModelParameters(modelId); });
		}
		
		/// <summary>
		/// Like GetModelId, but maps a model id to its mesh id.
		/// </summary>
		public int GetMeshId(int modelId)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain mesh ID."), () =>
			{
				return SimulationWB2API.GetMeshId(modelId);
			});
		}
		
		/// <summary>
		/// The remote side takes the cell type as an int, so the enum is cast to its underlying
		/// value inside the lambda.
		/// </summary>
		public WB2CellState GetCellState(WB2CellType eCellType, int idSystem)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to obtain cell state."), () =>
			{
				int nCellType = (int)eCellType;
				return SimulationWB2API.GetCellState(nCellType, idSystem);
			});
		}

		/// <summary>
		/// An out parameter cannot be captured by a lambda, so the remote call writes into
		/// breakAssocLocal, which is copied to breakAssoc only after the helper returns.
		/// </summary>
		public int AttachToGeometry(string strPIName, string strFileName, int prototypeId, bool allowMeshing,
			ModelAssemblyFileOptions modelAssemblyFileOptions, out bool breakAssoc)
		{
			bool breakAssocLocal = false;
			// Uses the user-error path, and the message names the geometry file so the reported
			// failure points at the input the user chose.
			int toReturn = this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to attach to geometry file {0}.", strFileName),
					() => { return this.SimulationWB2API.AttachToGeometry(strPIName, strFileName, prototypeId, allowMeshing,
						 modelAssemblyFileOptions, out breakAssocLocal); });
			breakAssoc = breakAssocLocal;
			return toReturn;
		}
		
		/// <summary>
		/// Uses the user-error path like AttachToGeometry, with the mesh file name in the message.
		/// </summary>
		public int AttachMesh(string strFileName, int prototypeId)
		{
			return this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to attach mesh file {0}.", strFileName),
				() => { return this.SimulationWB2API.AttachMesh(strFileName, prototypeId); });
		}

		/// <summary>
		/// Returns the remote bool result from the user-error path; both option objects are passed
		/// through as given.
		/// </summary>
		public bool AssembleDatabases(ModelAssemblyFileOptions modelAssemblyFileOptions, AssemblyOptions assemblyOptions)
		{
			return this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to assemble data bases"), () =>
			{
				return SimulationWB2API.AssembleDatabases(modelAssemblyFileOptions, assemblyOptions);
			});
		}
		
		/// <summary>
		/// Returns the CellUpdateStatus from the remote update for the given model.
		/// </summary>
		public CellUpdateStatus UpdateModel(int modelId)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to update model."), () =>
				{
					return SimulationWB2API.UpdateModel(modelId);
				});
		}

		/// <summary>
		/// Takes no arguments and returns the remote bool result from the invalid-operation path.
		/// </summary>
		public bool GetAssemblyMesh()
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get Assembly mesh method."), () =>
			{
				bool existsAssemblyMeshMethod = SimulationWB2API.GetAssemblyMesh();
				return existsAssemblyMeshMethod;
			});
		}

		/// <summary>
		/// Returns the remote int setting unchanged; this wrapper does not interpret the value.
		/// </summary>
		public int GetMeshingSolverSetting()
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to get mesh solver setting."), () =>
			{
				int meshSolverTypeMethod = SimulationWB2API.GetMeshingSolverSetting();
				return meshSolverTypeMethod;
			});
		}
		/// <summary>
		/// The file name is put into the message and also passed to the remote call, so a failure
		/// names the database file that was queried.
		/// </summary>
		public bool IsDSDBOpen(string strDSDBFile)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to determine if file {0} is open.", strDSDBFile),
				() => { return this.SimulationWB2API.IsDSDBOpen(strDSDBFile); });
		}

		/// <summary>
		/// This overload also passes the container to the helper, and the message shows both the
		/// component display name from FormatUtilities and the file path.
		/// </summary>
		public void SaveDSDB(string strDSDBFile, DataContainerReference container)
		{
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to save the Meshing database for {0} ({1}).",
				FormatUtilities.FormatComponentDisplayName(container), strDSDBFile), container, () =>
				{ this.SimulationWB2API.SaveDSDB(strDSDBFile); });
		}

		/// <summary>
		/// This export and the two after it use the nonfatal path, each with its own message that
		/// names the target file.
		/// </summary>
		public void ExportGeometryASM(String simFileName)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to save PartManager database as {0}.",
				 simFileName), () =>
				 { this.SimulationWB2API.ExportGeometryASM(simFileName); });
		}

		public void ExportMeshASM(String simFileName)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to save ACMO database as {0}.",
				 simFileName), () =>
				 { this.SimulationWB2API.ExportMeshASM(simFileName); });
		}

		public void ExportJournalASM(String simFileName)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to save ASM Journal file as {0}.",
				 simFileName), () =>
				 { this.SimulationWB2API.ExportJournalASM(simFileName); });
		}

		/// <summary>
		/// Forwards the id string and the environment id unchanged on the invalid-operation path.
		/// </summary>
		public void DeleteImportedLoadsById(string bsId, int iEnvId)
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to apply deleted imported loads in Meshing editor"), () =>
			{
				SimulationWB2API.DeleteImportedLoadsById(bsId, iEnvId);
			});
		}

		/// <summary>
		/// Open the SimulationWB2 Mechanical sandbox at the specified database file.
		/// </summary>
		/// <param name="strDSDBFile">the filename of the Mechanical database to open</param>
		public void OpenDSDB(string strDSDBFile)
		{
			// Uses the invalid-operation path, so a failed open is reported with the file name.
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to open file {0}.", strDSDBFile),
				() => { this.SimulationWB2API.OpenDSDB(strDSDBFile); });
		}

		/// <summary>
		/// Activate the SimulationWB2 Mechanical sandbox. 
		/// </summary>
		public void ActivateWB()
		{
			// Uses the nonfatal path.
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to activate Meshing."),
				() => { this.SimulationWB2API.ActivateWB(); });
		}

		/// <summary>
		/// The two lists are passed by reference to the remote call without being checked here, so
		/// their lengths and order are left to the remote side to match.
		/// </summary>
		public bool ChangeParameterValues(int modelId, System.Collections.Generic.List<string> paramIDs,
			System.Collections.Generic.List<object> paramValues)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to change parameter value."), () =>
			{
				return SimulationWB2API.ChangeParameterValues(modelId, paramIDs, paramValues);

			});
		}

		/// <summary>
		/// Uses the user-error path; the refresh flag and the geometry file name go through as
		/// given.
		/// </summary>
		public void UpdateGeometryUsingSimulationParameters(int modelId, bool bRefreshFromDisk, string geometryFilename)
		{
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to update geometry using new parameter values."), () =>
			{
				SimulationWB2API.UpdateGeometryUsingSimulationParameters(modelId, bRefreshFromDisk, geometryFilename);
			});
		}

		/// <summary>
		/// Uses the nonfatal path for pulling parameter values back from the geometry.
		/// </summary>
		public void ExtractParameters(int modelId)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update parameter values from geometry."), () =>
			{
				SimulationWB2API.ExtractParameters(modelId);
			});
		}

		/// <summary>
		/// Returns the string that the remote script run produces, on the invalid-operation path.
		/// </summary>
		public string RunScript(string fileName)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to update setup using new parameter values."),
												() =>
												{
													return SimulationWB2API.RunScript(fileName);
												});
		}

		/// <summary>
		/// A ref parameter cannot be captured by a lambda either, so both option objects are copied
		/// to temporaries, passed by ref to the remote Assemble, and then copied back to the
		/// caller's variables.
		/// </summary>
		public ModelAssemblyOutput Assemble(ref ModelAssemblyFileOptions modelAssemblyFileOptions, ref AssemblyOptions assemblyOptions)
		{
			ModelAssemblyFileOptions modelAssemblyFileOptionsTemp = modelAssemblyFileOptions;
			AssemblyOptions assemblyOptionsTemp = assemblyOptions;
			// Starts as null and stays null unless the assignment inside the lambda runs, so a
			// caller may get null back.
			ModelAssemblyOutput modelAssemblyOutput = null;

			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Assembly Failed."),
				() =>
				{
					modelAssemblyOutput = this.SimulationWB2API.Assemble(ref modelAssemblyFileOptionsTemp, ref assemblyOptionsTemp);
				});

			// The copy-back runs after the helper returns, so any change the remote call made to
			// the options reaches the caller.
			modelAssemblyFileOptions = modelAssemblyFileOptionsTemp;
			assemblyOptions = assemblyOptionsTemp;
			return modelAssemblyOutput;
		}

		/// <summary>
		/// Preference updates use the nonfatal path, here and in UpdateGeometryPreferences.
		/// </summary>
		public void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs globalUpdateEventArgs)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update global preferences."), () => { SimulationWB2API.UpdateGlobalPreferences(globalUpdateEventArgs); });
		}

		/// <summary>
		/// Write the current state of the geometry and mesh.
		/// </summary>
		/// <param name="geometryFile">Path of the geometry file to be written.</param>
		/// <param name="meshFile">Path of the mesh file to be written.</param>
		public void GenerateModelAssemblyOutput(string geometryFile, string meshFile)
		{
			// Uses the user-error path; both paths go through as given.
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to write geometry and mesh file"),
				() =>
				{
					SimulationWB2API.GenerateModelAssemblyOutput(geometryFile, meshFile);
				});
		}
		public void UpdateGeometryPreferences(GlobalPreferencesUpdateEventArgs globalUpdateEventArgs)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update geometry preferences."),
				() =>
				{
					SimulationWB2API.UpdateGeometryPreferences(globalUpdateEventArgs);
				});
		}

		/// <summary>
		/// Uses the nonfatal path; the file name and plug-in name go through as given.
		/// </summary>
		public void UpdateCADFilePath(string filename, string plugInName)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update CAD file path."),
			() =>
			{
				SimulationWB2API.UpdateCADFilePath(filename, plugInName);
			});
		}

		/// <summary>
		/// Returns the remote string for the written mesh; the message names the work directory.
		/// </summary>
		public string WriteMeshFile(string workDirectory, string EntityType, int dsid)
		{
			return this._RemotingAPIHelper.FatalApiMethodUserError
				(Message.Format("Unable to write mesh file in {0}.", workDirectory), () =>
				{ return this.SimulationWB2API.WriteMeshFile(workDirectory, EntityType, dsid); });
		}

		public string GetMeshGenerationErrorString(string EntityType)
		{
			// This NonfatalApiMethod overload takes a fallback value, here null, as the second
			// argument.
			return this._RemotingAPIHelper.NonfatalApiMethod
				(Message.Format("Unable to obtain mesh generation error message."), null, () =>
					{
						return this.SimulationWB2API.GetMeshGenerationErrorString(EntityType);
					});
		}

		/// <summary>
		/// Save the database file for SimulationWB2 sandbox to a new filename
		/// </summary>
		/// <param name="simFileName">the filename of the Mechanical database to save</param>
		public void SaveDSDBAs(string simFileName)
		{
			// Unlike SaveDSDB, saving under a new name uses the nonfatal path.
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to save database as {0}.",
				simFileName), () => { this.SimulationWB2API.SaveDSDBAs(simFileName); });
		}

		/// <summary>
		/// Returns the remote list for a legacy database split; the message names the source file
		/// path.
		/// </summary>
		public System.Collections.Generic.List<LegacyDSDBData> SplitDatabase(string workingDirectory, string filePath)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException
					(Message.Format("Unable to import legacy database {0}.", filePath),
					() => { return this.SimulationWB2API.SplitDatabase(workingDirectory, filePath); });
		}

		public void FilterAnalysis(AnalysisFilteringEventArgs filter)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to filter Meshing tree."),
				() => { SimulationWB2API.FilterAnalysis(filter); });
		}

		/// <summary>
		/// NoErrorApiMethodIndicateSuccess turns the void remote call into a bool, which the caller
		/// gets as the result.
		/// </summary>
		public bool ChangeObjectCellId(int objectId, string newCellId)
		{
			return this._RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(
				() => { SimulationWB2API.ChangeObjectCellId(objectId, newCellId); });
		}

		public void CleanModel(int modelId)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to clean model."), () =>
			{
				SimulationWB2API.CleanModel(modelId);
			});
		}
	
		public int GetSimulationParametersCount()
		{
			// The fallback value passed to the helper here is 0.
			return this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to set generate input file."),
				0,	() => { return SimulationWB2API.GetSimulationParametersCount(); });

		}

		public void ExtractSimulationParameters()
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to update parameters from Meshing."),
				() => { SimulationWB2API.ExtractSimulationParameters(); });
		}

		public void UpdateCADParametersFromCAD(int modelId)
		{
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to update geometry parameter from CAD."), () =>
			{
				SimulationWB2API.UpdateCADParametersFromCAD(modelId);
			});
		}

		/// <summary>
		/// This setter and SetScratchSolutionDirectory both name the directory in their message and
		/// use the invalid-operation path.
		/// </summary>
		public void SetModelDirectory(int modelId, string strDirectory)
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to set model directory to {0}.", strDirectory), () =>
			{
				SimulationWB2API.SetModelDirectory(modelId, strDirectory);
			});
		}

		public void SetScratchSolutionDirectory(int modelId, string strDirectory)
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to set Scratch Solution Directory to {0}.", strDirectory), () =>
			{
				SimulationWB2API.SetScratchSolutionDirectory(modelId, strDirectory);
			});
		}

		/// <summary>
		/// Calls the remote object directly, so any exception from it reaches the caller unchanged.
		/// </summary>
		public void StopProcessing()
		{
			this.SimulationWB2API.StopProcessing();
		}

		/// <summary>
		/// Reports the outcome as a bool through NoErrorApiMethodIndicateSuccess, like
		/// ChangeObjectCellId.
		/// </summary>
		public bool SetSystemCaptionInModel(int ModelId, string strSystemCaption)
		{
			return this._RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(
				() =>
				{
					SimulationWB2API.SetSystemCaptionInModel(ModelId, strSystemCaption);
				});
		}

		public System.Collections.Generic.List<string> GetParameterUnits(int modelId, System.Collections.Generic.List<string> parameterIDs)
		{
			// default of a List type is null, so null is the fallback value given to the helper.
			return this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("GetParameterUnits failed."),
										   default(System.Collections.Generic.List<string>),
										   () =>
										   {
											   return SimulationWB2API.GetParameterUnits(modelId, parameterIDs);
										   });
		}

		/// <summary>
		/// Uses NoErrorApiMethod and passes no message.
		/// </summary>
		public void SetProjectSaved()
		{
			this._RemotingAPIHelper.NoErrorApiMethod(() =>
			{
				SimulationWB2API.SetProjectSaved();
			});
		}

		/// <summary>
		/// Returns the remote export result object from the invalid-operation path.
		/// </summary>
		public WB2ExportDBResult ExportDB(WB2ExportDBArgs args)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("ExportDB failed."),
								   () => { return SimulationWB2API.ExportDB(args); });

		}
		/// <summary>
		/// Passes null as the message, so it adds no text of its own; whatever the remote check
		/// raises goes through the invalid-operation path.
		/// </summary>
		public void ThrowBusyExceptionIfMechanicalEditorBusy()
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(null,
				() => { SimulationWB2API.ThrowBusyExceptionIfMechanicalEditorBusy(); });
		}
		/// <summary>
		/// This query and AllMechanicalEditorObjectsLicensed return the remote bool through
		/// NoErrorApiMethod, without a message.
		/// </summary>
		public bool MechanicalEditorHasLicense()
		{
			return this._RemotingAPIHelper.NoErrorApiMethod(() =>
				{
					return SimulationWB2API.MechanicalEditorHasLicense();
				});
		}
		public bool AllMechanicalEditorObjectsLicensed()
		{
			return this._RemotingAPIHelper.NoErrorApiMethod(() =>
				{

					return SimulationWB2API.AllMechanicalEditorObjectsLicensed();
				});
		}
		/// <summary>
		/// Uses the nonfatal path for the given environment id.
		/// </summary>
		public void VerifyLicensingState(int envId)
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to Verify Licensing State."), () =>
			{
				SimulationWB2API.VerifyLicensingState(envId);
			});
		}
		/// <summary>
		/// Returns the remote list of CreateParameterArgs; both arguments go through as given.
		/// </summary>
		public System.Collections.Generic.List<CreateParameterArgs> FilterParameterSet(int nEnvId, bool bIncludeModelParameters)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("FilterParameterSet failed."),
								   () =>
								   {
									   return SimulationWB2API.FilterParameterSet(nEnvId, bIncludeModelParameters);
								   });
		}

		public bool IsMechanicalDatabaseModified()
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Unable to determine if Meshing database is modified."), () =>
			{
				return SimulationWB2API.IsMechanicalDatabaseModified();
			});
		}

		/// <summary>
		/// Uses NoErrorApiMethod, as do the next three methods, so none of them supplies a message.
		/// </summary>
		public void SetAllStateEventsSynchronous(bool eventsSynchronous)
		{
			this._RemotingAPIHelper.NoErrorApiMethod(() =>
			{
				SimulationWB2API.SetAllStateEventsSynchronous(eventsSynchronous);
			});
		}

		public void CheckIfAcleIsAvailable()
		{
			this._RemotingAPIHelper.NoErrorApiMethod(() =>
			{
				SimulationWB2API.CheckIfAcleIsAvailable();
			});
		}

		/// <summary>
		/// LockEditor and UnlockEditor are separate remote calls, so a caller that locks the editor
		/// has to unlock it as well.
		/// </summary>
		public void LockEditor()
		{
			this._RemotingAPIHelper.NoErrorApiMethod(() =>
			{
				SimulationWB2API.LockEditor();
			});
		}

		public void UnlockEditor()
		{
			this._RemotingAPIHelper.NoErrorApiMethod(() =>
			{
				SimulationWB2API.UnlockEditor();
			});
		}

		/// <summary>
		/// Uses the invalid-operation path while waiting for remote initialization to finish.
		/// </summary>
		public void WaitForRemotingInitialization()
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(Message.Format("Error while waiting for Meshing initialization to complete."), () =>
			{
				SimulationWB2API.WaitForRemotingInitialization();
			});
		}

		/// <summary>
		/// Method to checkout the default licenses in our app.
		/// </summary>
		/// <param name="licenseCapabilityList">license capability list as a comma separated String</param>
		public void CheckoutDefaultLicense(String licenseCapabilityList)
		{
			// Passes the capability string through unchanged; it is not split or checked here.
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to checkout default license in Meshing."),
				() => { SimulationWB2API.CheckoutDefaultLicense(licenseCapabilityList); });
		}

		/// <summary>
		/// Releasing the license and closing the database below both use the user-error path.
		/// </summary>
		public void ReleaseLicense()
		{
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to release license in Meshing."),
				() => { SimulationWB2API.ReleaseLicense(); });
		}

		public void CloseDSDB()
		{
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to close Meshing database."),
				() => { SimulationWB2API.CloseDSDB(); });
		}

		/// <summary>
		/// Uses the user-error path.
		/// </summary>
		public void HideApplicationWindow()
		{
			this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to hide Meshing window."), () =>
			{
				SimulationWB2API.HideApplicationWindow();
			});
		}

		/// <summary>
		/// Uses the nonfatal path.
		/// </summary>
		public void LoadPreferences()
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to load Meshing preferences."),
				() =>
				{
					SimulationWB2API.LoadPreferences();
				});
		}

		/// <summary>
		/// Uses the invalid-operation path.
		/// </summary>
		public void InitializeApplicationEventHandlers()
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to Initialize application event handlers in Meshing."), () =>
				{
					SimulationWB2API.InitializeApplicationEventHandlers();
				});
		}

		public void SetParameterVisibility(bool isVisible)
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to set display parameters property in Meshing"), () =>
				{
					SimulationWB2API.SetParameterVisibility(isVisible);
				});
		}

		/// <summary>
		/// Passes the model id and the flag through unchanged on the invalid-operation path.
		/// </summary>
		public void SetDesignpointUpdate(int modelId, bool isTrue)
		{
			this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to set the update designpoint flag"), () =>
				{
					SimulationWB2API.SetDesignpointUpdate(modelId, isTrue);
				});
		}
		public bool HasCADParameter(int modelId, List<string> paramIDs)
		{
			return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(
				Message.Format("Unable to check the CAD parameter details."), () =>
				{
					return SimulationWB2API.HasCADParameter(modelId, paramIDs);
				});
		}
		/// <summary>
		/// The remote method takes the rename type as an int, so the enum is cast; the result is
		/// the success bool from NoErrorApiMethodIndicateSuccess.
		/// </summary>
		public bool UpdateModelAssemblyDataCellIdsInWB1(int modelId, Dictionary<string, string[]> containerDisplayInfo, DataModel.GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing renameType)
		{
			return this._RemotingAPIHelper.NoErrorApiMethodIndicateSuccess(
				() =>
				{
					SimulationWB2API.UpdateModelAssemblyDataCellIds(containerDisplayInfo, (int)renameType);
				});
		}

		/// <summary>
		/// Returns the remote bool result from the user-error path; the file name goes through as
		/// given.
		/// </summary>
		public bool PrepareDatabaseForModelAssembly(string fileName)
		{
			return this._RemotingAPIHelper.FatalApiMethodUserError(Message.Format("Unable to generate outputs for mesh assembly."),
								   () =>
								   {
									   return SimulationWB2API.PrepareDatabaseForModelAssembly(fileName);
								   });
		}

		/// <summary>
		/// InitializeAddins and CleanAddins both use the nonfatal path.
		/// </summary>
		public void InitializeAddins()
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to initialize addins in Meshing."), 
					() => { this.SimulationWB2API.InitializeAddins();});
		}

		public void CleanAddins()
		{
			this._RemotingAPIHelper.NonfatalApiMethod(Message.Format("Unable to initialize addins in Meshing."), 
					() => { this.SimulationWB2API.CleanAddins();});
		}
		
	}
}
#pragma warning restore 1591
