using System;
using System.Collections.Generic;
using Melviren.AQWA.RemoteItf;
using Melmedex.Addins.Infrastructure.Remoting;
using Melmedex.Core.Locale;

namespace Melmedex.AQWA.Core
{
    /// <summary>
    /// Wraps every call to the solver's helper interface in the remoting helper, so each failure is
    /// reported through one localized message per operation. Initialize must be called before any
    /// API method, because each lambda dereferences AQWAWB2API when it runs.
    /// </summary>
    public class IAQWAHelperWrapper
    {
        private RemotingApiHelper _RemotingAPIHelper;

        /// <summary>
        /// Forwards the remoting helper's own flag and does not make a call to the solver.
        /// </summary>
        public bool CallOccurring
        {
            get
            {
                return _RemotingAPIHelper.CallOccurring;
            }
            
        }

        /// <summary>
        /// Whether AQWA should allow busy API calls.
        /// Requests are reference counted: AQWA is told to allow busy calls when the first
        /// request is made and to stop allowing them when the last request is released.
        /// This could result in behavior which is unsupported: calls are made at the user's risk.
        /// </summary>
        public bool AllowBusyAPICall
        {
            get
            {
                // The getter takes the same lock as the setter, so it never reads the count
                // halfway through an enable or disable step.
                bool tagStopDb = false;

                try
                {
                    // Monitor.Enter with a ref flag records whether the lock was really taken, so
                    // the finally block exits only a lock this thread holds, even if Enter itself
                    // throws.
                    System.Threading.Monitor.Enter(this._AllowBusyAPICallLock, ref tagStopDb);
                    // Reports true while at least one true set has no matching false set yet. This
                    // is the local count, not a query to the solver.
                    return this._AllowBusyAPICallReferenceCount > 0;
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Exit only when the flag shows the lock was taken, because Monitor.Exit on a
                    // lock not held throws SynchronizationLockException and would hide the first
                    // exception.
                    if (tagStopDb == true)
                    {
                        System.Threading.Monitor.Exit(this._AllowBusyAPICallLock);
                    }
                }
            }
            // Setting false with a count of 0 does nothing, so an extra release can neither drive
            // the count negative nor send a second disable.
            set
            {
                var tagStopDb = false;

                try
                {
                    // The count and the remote switch change under one lock. Without it, two
                    // threads both seeing a count of 0 could each send the enable call, and an
                    // enable could interleave with a disable.
                    System.Threading.Monitor.Enter(this._AllowBusyAPICallLock, ref tagStopDb);

                    if (value == true)
                    {
                        // The remote switch is sent only on the 0 to 1 transition. For example,
                        // three true sets send one enable and leave the count at 3.
                        if (this._AllowBusyAPICallReferenceCount == 0)
                        {
                            // The enable call goes through NoErrorApiMethod, and the count is
                            // raised on the next line after it returns. If the call throws, the
                            // count stays at 0, so the next true set tries the enable again.
                            this._RemotingAPIHelper.NoErrorApiMethod(() =>
                                this.AQWAWB2API.SetAllowBusyAPICall(true)
                            );
                        }
                        else
                        {
                            // only cause the command to execute if the counter falls back to 0
                        }
                        // Every true set adds one request, including those that did not reach the
                        // solver. A matching false set is needed for each one before busy calls
                        // are turned off.
                        this._AllowBusyAPICallReferenceCount += 1;
                    }
                    else if (this._AllowBusyAPICallReferenceCount > 0)
                    {
                        // The count drops before the check, so only the release that takes it from
                        // 1 to 0 sends the disable. With a count of 3, two false sets send nothing
                        // and the third sends the disable.
                        this._AllowBusyAPICallReferenceCount -= 1;
                        if (this._AllowBusyAPICallReferenceCount == 0)
                        {
                            // The count is already 0 before this call runs. If the disable call
                            // throws, the wrapper still treats busy calls as off, and the next
                            // true set will send an enable again.
                            this._RemotingAPIHelper.NoErrorApiMethod(() =>
                                this.AQWAWB2API.SetAllowBusyAPICall(false)
                            );
                        }
                        else
                        {
                            // only cause the command to execute if the counter falls back to 0
                        }
                    }
                    else
                    {
                        // ensure we can only execute the command for the number of matching calls made.
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (tagStopDb == true)
                    {
                        System.Threading.Monitor.Exit(this._AllowBusyAPICallLock);
                    }
                }
            }
        }

        /// <summary>
        /// This is a public field, so it can be replaced without Initialize. Every wrapper method
        /// uses whatever it holds at the moment the call runs.
        /// </summary>
        public Melviren.AQWA.RemoteItf.IAQWAHelper AQWAWB2API;

        /// <summary>
        /// Set to true in the constructor and not changed anywhere in this class. WB2getHasLicense
        /// asks the solver directly and does not touch this field.
        /// </summary>
        public bool AQWAHasLicense;

        public IAQWAHelperWrapper()
        {
            // The four localized strings are the error caption, the product name and the two
            // halves of the busy message. The remoting helper uses them when it reports failures.
            this._RemotingAPIHelper = new Melmedex.Addins.Infrastructure.Remoting.RemotingApiHelper(
                Message.Format("ID_AQWAError"),
                "AQWA",
                Message.Format("AQWA is busy in"),
                Message.Format("another operation."));

            this.AQWAHasLicense = true;

            // The lock object is created once per wrapper, so busy-call counting is kept for each
            // instance and not shared across processes.
            this._AllowBusyAPICallLock = new object();

            // Counting starts at zero, so the first true set always sends the enable call to the
            // solver.
            this._AllowBusyAPICallReferenceCount = 0;
        }

        public void Initialize(Melviren.AQWA.RemoteItf.IAQWAHelper aqwahelper)
        {
            this.AQWAWB2API = aqwahelper;
        }

        /// <summary>
        /// Change the values for corresponding parameter IDs
        /// </summary>
        /// <param name="modelHash">The stable hash of the model owning the parameters.</param>
        /// <param name="paramIDs">The IDs of the parameters to change.</param>
        /// <param name="paramValues">The new values. If a parameters does not support the data type passed in, it's value will not be set.</param>
        /// <returns>True on success, False on failure.</returns>
        public bool ChangeParameterValues(string modelHash, List<string> paramIDs, List<object> paramValues)
        {
            // Goes through the InvalidOperationException path instead of the user-error path used
            // by most calls in this class, so a failure here comes out as that exception type.
            return this._RemotingAPIHelper.FatalApiMethodInvalidOperationException<bool>(
                Message.Format("Unable to change parameter value."),
                () => this.AQWAWB2API.ChangeParameterValues(modelHash, paramIDs, paramValues)
            );
        }

        /// <summary>
        /// Gets the names of the parameters' units.
        /// </summary>
        /// <param name="modelHash">The stable hash of the model owning the parameters.</param>
        /// <param name="parameterIDs">The IDs of the parameters.</param>
        /// <returns>The unit names, or null on failure.</returns>
        public List<string> GetParameterUnits(string modelHash, List<string> parameterIDs)
        {
            // This is the only nonfatal call in the class. On failure it returns the supplied
            // default, null, instead of throwing, so callers must check for null.
            return this._RemotingAPIHelper.NonfatalApiMethod<List<string>>(
                Message.Format("GetParameterUnits failed."),
                null,
                () => this.AQWAWB2API.GetParameterUnits(modelHash, parameterIDs)
            );
        }

        /// <summary>
        /// WB2 add pressure nodes to orphan items.
        /// </summary>
        /// <returns>
        /// Number of nodes added.
        /// </returns>
        public int WB2AddTHOrphans()
        {
            // Like the other FatalApiMethodUserError calls below, a remote failure is reported
            // with the given localized message rather than returned as a value.
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2AddTHOrphans failed."),
                () => this.AQWAWB2API.WB2AddTHOrphans()
            );
        }

        /// <summary>
        /// WB2 add nodes including DEEX/member joints
        /// </summary>
        /// <returns>
        /// Returns number of nodes added.
        /// </returns>
        public int WB2AddOrphans()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2AddOrphans failed."),
                () => this.AQWAWB2API.WB2AddOrphans()
            );
        }

        /// <summary>
        /// remove orphans from loads
        /// </summary>
        /// <returns> Always returns 0 </returns>
        public int WB2RemoveOrphans()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2RemoveOrphans failed."),
                () => this.AQWAWB2API.WB2RemoveOrphans()
            );
        }

        /// <summary>
        /// remove specified analysis from table (any dependent items are removed first)
        /// </summary>
        /// <param name="Hash">
        /// stable hash of analysis being removed
        /// </param>
        /// <remarks>
        /// presently no dependencies exist in 2-body work so nothing extra is done
        /// here.
        /// </remarks>

        public int WB2RemoveAnalysis(string Hash)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2RemoveAnalysis failed."),
                () => this.AQWAWB2API.WB2RemoveAnalysis(Hash)
            );
        }

        /// <summary>
        /// add 2-body analysis
        /// </summary>
        /// <param name="AnalysisType">
        /// type of analysis (`ID_AnalysisShort_NONLIN`, `ID_AnalysisShort_FATIGUE`)
        /// </param>
        /// <param name="SetupStableHash">
        /// stable hash of setup
        /// </param>
        /// <param name="SolutionStableHash">
        /// stable hash of solution
        /// </param>
        /// <param name="ResultStableHash">
        /// stable hash of results
        /// </param>
        /// <param name="analysisID">
        /// ID of analysis in GUI
        /// </param>
        /// <param name="CopiedFromHash">
        /// stable hash of 2-body analysis being copied, if any
        /// </param>
        public int WB2AddAnalysis(string AnalysisType, string SetupStableHash,
            string SolutionStableHash, string ResultStableHash, string analysisID, string CopiedFromHash)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2AddAnalysis failed."),
                () => this.AQWAWB2API.WB2AddAnalysis(AnalysisType, SetupStableHash,
                    SolutionStableHash, ResultStableHash, analysisID, CopiedFromHash)
            );
        }

        /// <summary>
        /// execute WB2 script
        /// </summary>
        /// <param name="scriptFileName">
        /// script file name/path
        /// </param>
        /// <returns>
        /// messages returned by command
        /// </returns>
        public string SendCommand(string scriptFileName)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("SendCommand failed."),
                () => this.AQWAWB2API.SendCommand(scriptFileName)
            );
        }

        /// <summary>
        /// put model stable hash onto worksheet. This is the first item added to the worksheet so
        /// is required for a blank worksheet.
        /// </summary>
        /// <param name="ModelStableHash">
        /// model stable hash
        /// </param>
        public int WB2PutModelHash(string ModelStableHash)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2PutModelHash failed."),
                () => this.AQWAWB2API.WB2PutModelHash(ModelStableHash)
            );
        }

        /// <summary>
        /// update item stable hash after import and conversion to new model
        /// </summary>
        /// <param name="OldHash">
        /// old stable 
        /// </param>
        /// <param name="NewHash">
        /// new stable hash
        /// </param>
        /// <returns>
        /// true if found
        /// </returns>
        public bool WB2UpdateHashForImport(string OldHash, string NewHash)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2UpdateHashForImport failed."),
                () => this.AQWAWB2API.WB2UpdateHashForImport(OldHash, NewHash)
            );
        }

        /// <summary>
        /// Change stable hash of item
        /// </summary>
        /// <param name="OldHash">
        /// old stable hash
        /// </param>
        /// <param name="NewHash">
        /// new stable hash
        /// </param>
        /// <returns>
        /// If there is an analysis will all the hashes which matches the specified
        /// OldHash, that hash is replaced by the NewHash.
        /// (added in v10 for creating 1 analysis from another).
        /// </returns>
        public bool WB2UpdateHash(string OldHash, string NewHash)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2UpdateHash failed."),
                () => this.AQWAWB2API.WB2UpdateHash(OldHash, NewHash)
            );
        }

        /// <summary>
        /// set analysis directory against sepecified hash
        /// </summary>
        /// <param name="Hash">
        /// stable hash of item
        /// </param>
        /// <param name="Dir">
        /// directory
        /// </param>
        /// <returns>
        /// obsolete as from v8.2
        /// </returns>
        public int WB2SetAnalysisDir(string Hash, string Dir)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2SetAnalysisDir failed."),
                () => this.AQWAWB2API.WB2SetAnalysisDir(Hash, Dir)
            );
        }

        /// <summary>
        /// set upstream pressure hashes on TH items that don't have them
        /// </summary>
        /// <param name="SetupHash">
        /// default upstream setup hash
        /// </param>
        /// <param name="SolutionHash">
        /// default upstream results hash
        /// </param>
        /// <returns>
        /// Always returns 0.
        /// </returns>
        public int WB2PutTHUpstreamHash(string SetupHash, string SolutionHash)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2PutTHUpstreamHash failed."),
                () => this.AQWAWB2API.WB2PutTHUpstreamHash(SetupHash, SolutionHash)
            );
        }

        /// <summary>
        /// initialize strut worksheet for blank session
        /// </summary>
        public int WB2NewProject()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2NewProject failed."),
                () => this.AQWAWB2API.WB2NewProject()
            );
        }

        /// <summary>
        /// release Acle state chosen by WB2 in response to @WB.
        /// </summary>
        /// <remarks>
        /// Return codes:
        /// 0 - state was released
        /// 1 - no state had been chosen by WB2
        /// </remarks>
        public int WB2ReleaseAcle()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2ReleaseAcle failed."),
                () => this.AQWAWB2API.WB2ReleaseAcle()
            );
        }

        /// <summary>
        /// Close AQWAWB
        /// </summary>
        /// <returns>
        /// Returns a number to indicate status of AQWAWB process.
        /// </returns>
        public int WB2CloseAQWAWB()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2CloseAQWAWB failed."),
                () => this.AQWAWB2API.WB2CloseAQWAWB()
            );
        }

        /// <summary>
        /// find if AQWA license available
        /// </summary>
        /// <returns>
        /// Returns true if legal license found, else false 
        /// </returns>
        /// <remarks>
        /// return set at start of process. No further checks will be made.
        /// </remarks>
        public bool WB2getHasLicense()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2getHasLicense failed."),
                () => this.AQWAWB2API.WB2getHasLicense()
            );
        }

        /// <summary>
        /// is AQWA busy
        /// </summary>
        /// <remarks>
        /// used to reject another request if already busy -- no queing mechanism.
        /// </remarks>
        /// <returns>
        /// true/false = busy/available
        /// </returns>
        public bool WB2getBusyState()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2getBusyState failed."),
                () => this.AQWAWB2API.WB2getBusyState()
            );
        }

        /// <summary>
        /// Check whether AQWA is busy
        /// </summary>
        /// <returns>
        /// Return code indicates busy state:
        /// 1 = geometry import in progress
        /// 2 = Meshing in progress
        /// 3 = elasto-dynamic solve in progress
        /// 4 = generation of QTFs in progress
        /// 0 = not busy
        /// </returns>
        public int WB2getCanSolve()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2getCanSolve failed."),
                () => this.AQWAWB2API.WB2getCanSolve()
            );
        }

        /// <summary>
        /// indicates is AQWA has license for PMAS model creation
        /// </summary>
        /// <returns>
        /// true - license availabe else false
        /// </returns>
        public bool WB2getHasPMAS()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2getHasPMAS failed."),
                () => this.AQWAWB2API.WB2getHasPMAS()
            );
        }

        /// <summary>
        /// Check if geometry file has been loaded. 
        /// </summary>
        /// <param name="strFileName">
        /// Filename of imported geometry file, excluding file extension.
        /// This is not the actual file name but is the file's basename.
        /// For example, if the geometry file was Motions_v18_2_mesh.pmdb, 
        /// the strFileName would be Motions_v18_2 (same as DAT file).
        /// This file name is stored in the project and is accessed by the GetOriginalFileName API.
        /// </param>
        /// <returns>
        /// Returns true if same file already loaded. 
        /// </returns>
        /// <remarks>
        /// Must be called immediately after CreateHydrostaticMesh, and before 
        /// CreateParameterFromTable. GetOriginalFileName gets name of file.
        /// Use this to detect if the geometry file was previously loaded. 
        /// If has, do not call CreateParameterFromTable again to avoid overwriting 
        /// geometry information
        /// </remarks>
        public bool WB2CompareLoadedFile(string strFileName)
        {
            // The order matters: call this after CreateHydrostaticMesh and before
            // CreateParameterFromTable. Skipping it can overwrite geometry data already loaded
            // from the same file.
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2CompareLoadedFile failed."),
                () => this.AQWAWB2API.WB2CompareLoadedFile(strFileName)
            );
        }

        /// <summary>
        /// inport the geometry file
        /// </summary>
        /// <param name="strFileName">
        /// geometry file to be imported
        /// </param>
        /// <param name="Cellid">
        /// calling cell ID
        /// </param>
        /// <remarks>
        /// From AQWA 16.4 and above, IGES importer is changed to DLL form.
        /// CreateHydrostaticMesh is split to reduce time taken during meshing.
        /// Mesh is divided into 2 steps.
        /// Step 1: Iges will be imported into DOCDB through the 
        /// CreateDOCDBFromIGES Wrapper API. This will
        /// be developed to interface with the automated 
        /// Setup Wizard.
        /// Step 2: The user will call the CreateMeshNoDOCDB
        /// Wrapper API which reads in the DOCDB and build the mesh from it. This will 
        /// be inside the Mesh analysis.
        /// Calling CreateDOCDBFromIGES will also call
        /// CreateMeshNoDOCDB. Which means Wrapper API call from earlier version can still be used now 
        /// Goes through full import of file. Uses import process which is determined by the file type
        /// WB_AQWAWB A blank strut has been initilised. Replace geometry file name
        /// </remarks>
        public int WB2import(string strFileName, string Cellid)
        {
            // Older callers can still use this single entry point, because it runs both the DOCDB
            // step and the mesh step.
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2import failed."),
                () => this.AQWAWB2API.WB2import(strFileName, Cellid)
            );
        }

        /// <summary>
        /// Build the right overlay in the .pmdb file
        /// </summary>
        /// <param name="strFileName">
        /// The original filename of the importing file, WITHOUT extensions.
        /// If import file name is 'test.igs', strFileName should be 'test'
        /// </param>
        /// <param name="plugInName">
        /// The name of the plugin responsible for importing the geometry,
        /// pot reader, SAT reader, IGES reader, etc.
        /// </param>
        /// <param name="HASH">
        /// The stable hash to associate with the imported geometry.
        /// </param>
        /// <param name="outputPmdbFilePath">
        /// The full path of the .pmdb produced by the importer
        /// </param>
        /// <param name="outputAcmoFilePath">
        /// The full path of the .acmo produced by the importer
        /// </param>
        /// <param name="Type">
        /// Set to 1 to enable tether attachment
        /// </param>
        public int AttachToGeometry(string strFileName, string plugInName, string HASH,
            string outputPmdbFilePath, string outputAcmoFilePath, int Type)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("AttachToGeometry failed."),
                () => this.AQWAWB2API.AttachToGeometry(strFileName, plugInName, HASH,
                    outputPmdbFilePath, outputAcmoFilePath, Type)
            );
        }

        /// <summary>
        /// Set the options for geometry import
        /// </summary>
        /// <param name="ImportSolid">
        /// If True, solid geometry is accepted and passed into AQWA
        /// </param>
        /// <param name="ImportSurface">
        /// If False, surface geometry is excluded from AQWA (ignored)
        /// </param>
        /// <param name="ImportLine">
        /// If False, Lines are excluded from AQWA (ignored)
        /// </param>
        public int SetGeometryImportOptions(bool ImportSolid, bool ImportSurface, bool ImportLine)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("SetGeometryImportOptions failed."),
                () => this.AQWAWB2API.SetGeometryImportOptions(ImportSolid, ImportSurface, ImportLine)
            );
        }

        /// <summary>
        /// Export the loaded geometry
        /// </summary>
        public int ExportLoadedGeometry()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("ExportLoadedGeometry failed."),
                () => this.AQWAWB2API.ExportLoadedGeometry()
            );
        }

        /// <summary>
        /// turn restricted orphans option on or off
        /// </summary>
        /// <param name="BetaFlagOn">
        /// True for on otherwise False
        /// </param>
        public int WB2Set(bool BetaFlagOn)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2Set failed."),
                () => this.AQWAWB2API.WB2Set(BetaFlagOn)
            );
        }

        /// <summary>
        /// put a stable cell ID
        /// </summary>
        /// <param name="Cellid">
        /// A globally unique ID value for a runtime cell that is handling this item
        /// Ususally this will be a generic GUID as some items may not be able to have unique cell ids per
        /// modeling component instance.
        /// </param>
        public int WB2PutModelID(string Cellid)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2PutModelID failed."),
                () => this.AQWAWB2API.WB2PutModelID(Cellid)
            );
        }

        /// <summary>
        /// set name of worksheet
        /// </summary>
        /// <param name="Name">
        /// name to set
        /// </param>
        /// <remarks>
        /// Obsolete 2012-10-10
        /// </remarks>
        public int WB2SetName(string Name)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2SetName failed."),
                () => this.AQWAWB2API.WB2SetName(Name)
            );
        }

        /// <summary>
        /// set name of model
        /// </summary>
        /// <param name="Name">
        /// name to give to model
        /// </param>
        /// <remarks>
        /// New 2012-10-10
        /// </remarks>
        public int WB2SetModelName(string Name)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2SetModelName failed."),
                () => this.AQWAWB2API.WB2SetModelName(Name)
            );
        }

        /// <summary>
        /// reset runtime state flags
        /// </summary>
        /// <remarks>
        /// done before investigating containing state and picking AQWAWB action
        /// for the worksheet.
        /// </remarks>
        /// <returns>
        /// returns 1 if analysis and items can be built, otherwise 0
        /// </returns>
        public int WB2ReState()
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2ReState failed."),
                () => this.AQWAWB2API.WB2ReState()
            );
        }

        /// <summary>
        /// put the ID of a new 2-body analysis
        /// </summary>
        /// <param name="Hash">
        /// stable hash of analysis whose ID is being set - normally results hash
        /// </param>
        /// <param name="strID">
        /// the id of the analysis, eg 2-Body_[1]
        /// </param>
        /// <returns>
        /// Always returns 0.
        /// </returns>
        public int WB2SetupID(string Hash, string strID)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2SetupID failed."),
                () => this.AQWAWB2API.WB2SetupID(Hash, strID)
            );
        }

        /// <summary>
        /// set root directory for AQWA files for items linked to this model
        /// </summary>
        /// <param name="strDirName">
        /// name of root directory
        /// </param>
        /// <returns>
        /// 0 - all is well
        /// -1 - rootdir already set
        /// </returns>
        /// <remarks>
        /// Normally only written once. if root directory has already been set
        /// then extra updates are ignored. All operations should be put in a single
        /// transaction so allow cancel/undo.
        /// 
        /// Done for all models and not just Flex models because some items are common
        /// across all types and a number of model changes will be performed in a script.
        /// </remarks>
        public int WB2PutModelRoot(string strDirName)
        {
            // Only the first root directory takes effect. Later calls return -1 and are ignored,
            // so changing the root needs a fresh project state.
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2PutModelRoot failed."),
                () => this.AQWAWB2API.WB2PutModelRoot(strDirName)
            );
        }

        /// <summary>
        /// save AQWA file to designated location
        /// </summary>
        /// <param name="strFileName">
        /// file name of AQWA Table Input File
        /// </param>
        public int WB2SaveToLoc(string strFileName)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2SaveToLoc failed."),
                () => this.AQWAWB2API.WB2SaveToLoc(strFileName)
            );
        }

        /// <summary>
        /// Generate mesh from the DOCDB
        /// </summary>
        /// <returns>
        /// Returns 0 if the task is successfully submitted
        /// Returns 1 if AQWA is busy with another task
        /// Returns 2 if no DOCDB is available
        /// Returns 3 if the DOCDB is in CAD format (i.e. not meshed)
        /// Returns 4 if creating the geometry plot file fails
        /// </returns>
        public int GenerateMesh()
        {
            // A return of 0 means the task was accepted, not that the mesh is finished. A return
            // of 1 means the solver is busy, and the request is not queued.
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("GenerateMesh failed."),
                () => this.AQWAWB2API.GenerateMesh()
            );
        }

        /// <summary>
        /// Attach AQWA-LINE plot file to this 2-Body model item, and update all 
        /// 2-Body analyses dependent on it. Will be called from time to time for update of 
        /// plot file, which triggers a change of stable hash, else all upstream/downstream 
        /// linkages are broken
        /// </summary>
        /// <param name="Hash">the stable hash of the analysis of this 2-Body item</param>
        /// <returns>Always returns 0</returns>
        public int WB2UdpateResults(string Hash)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("WB2UdpateResults failed."),
                () => this.AQWAWB2API.WB2UdpateResults(Hash)
            );
        }

        /// <summary>
        /// Execute the 2B-body solve given 
        /// </summary>
        /// <param name="Hash">Stable hash of the item representing the results of the analysis</param>
        /// <param name="HydroStaticOnly">
        /// False - full 2-body solve
        /// True - solve the hydrostatics only
        /// </param>
        public int Solve(string Hash, bool HydroStaticOnly)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("Solve failed."),
                () => this.AQWAWB2API.Solve(Hash, HydroStaticOnly)
            );
        }

        /// <summary>
        /// Interface to GetOutPutparam()
        /// </summary>
        /// <param name="wbParamId">
        /// Workbench-supplied parameter ID
        /// </param>
        /// <returns>
        /// CreateParameterArgs structure that is sent back to WB2
        /// </returns>
        public CreateParameterArgs GetOutPutparam(string wbParamId)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("GetOutPutparam failed."),
                () => this.AQWAWB2API.GetOutPutparam(wbParamId)
            );
        }

        /// <summary>
        /// Passes the preferences object to the solver as it is. A failure is reported through the
        /// user-error path.
        /// </summary>
        public int UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs newPreferences)
        {
            return this._RemotingAPIHelper.FatalApiMethodUserError(
                Message.Format("UpdateGlobalPreferences failed."),
                () => this.AQWAWB2API.UpdateGlobalPreferences(newPreferences)
            );
        }

        /// <summary>
        /// Wait until connection has been made between AQWA and WB Addin.
        /// </summary>
        public void WaitForRemotingInitialization()
        {
            // The lambda returns nothing, so this uses the void form of the
            // InvalidOperationException path. Do not call other methods before this returns,
            // because the connection may not be ready yet.
            this._RemotingAPIHelper.FatalApiMethodInvalidOperationException(
                Message.Format("Error while waiting for AQWA initialization to complete."),
                () => 
                {
                    this.AQWAWB2API.WaitForRemotingInitialization();
                    return;
                }
            );
        }

        #region Multi User Alloc Api
        /// <summary>
        /// These two fields back AllowBusyAPICall. Read or change them only while holding this
        /// lock.
        /// </summary>
        private object _AllowBusyAPICallLock;

        /// <summary>
        /// This counts true sets that have no matching false set yet. It never goes below zero,
        /// because the setter ignores releases at zero.
        /// </summary>
        private int _AllowBusyAPICallReferenceCount;
        #endregion

    }
}
