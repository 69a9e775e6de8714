/*
 * Imports a legacy database file by starting a batch simulation process, having it split the file
 * into per-cell data items, and then closing that process before any project changes are made. The
 * returned items are wrapped in helpers, grouped by model-level data, and turned into project
 * systems. The code then restores cell states, registers legacy IDs and creates parameters on each
 * system's connection object. Finally it builds a resume-data object in the first master system's
 * model container and signals generated outputs on every master system's simulation containers.
 * The static processed-container list and the helper's static dictionaries carry state between
 * calls, so the order of these steps matters.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melviren.Simulation.RemoteItf;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.Interfaces;
using Melmedex.WBDBMigrate.Commands;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Exceptions;

using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Imports a legacy database given the filepath
    /// </summary>
    [Command(
        "ImportLegacyDatabase",
        Namespace = "Mechanical",
        Exposure = ExposureLevel.Developer)]
    public class ImportLegacyDatabase : CommandHelper
    {
        /// Path to legacy database to import.
        [Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public String FilePath;
        /// Set this database objects as sources for new system
        [Parameter(IsOptional = true, Default = false, Exposure = ExposureLevel.Protected)]
        public Boolean UseThisAsSource;
        /// Persistent string used for geometry relinking
        [Parameter(IsOptional = true, Exposure = ExposureLevel.Protected)]
        public String SourcePeristenceId;

        /// <summary>
        /// Integer cell states as stored in each item's ModelStates strings. RefreshAllStates casts
        /// the parsed numbers to this enum, and SetCellState turns the result into a project cell
        /// state.
        /// </summary>
        private enum WB2CellStateTemp
        {
            /// <summary>
            /// The explicit 0 makes the other members 1, 2 and 3. A stored "0", or a number outside
            /// 0 to 3, reaches the default branch of SetCellState and changes nothing.
            /// </summary>
            kStateUnknown = 0, kStateModified, kStateAttentionRequired, kStateOutputGenerated
        }
        /// A reference to the LegacyDataBaseResumeData object that contains information about the imported database
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "resumeData")]
        public Output<DataReference> LegacyDatabaseDataReferenceOutput;


        /// <summary>
        /// Filled by CreateSystemFromLegacy from each legacyModel. Its first entry is searched for
        /// the container that receives the resume data, and every entry is walked at the end of
        /// ExecuteCommand to signal outputs.
        /// </summary>
        private List<DataReference> LegacyDatabaseMasterReferenceList;
        /// <summary>
        /// Collected alongside the master list but only handed on to the resume data object.
        /// </summary>
        private List<DataReference> LegacyDatabaseSlaveReferenceList;

        /// <summary>
        /// Static, so it is shared by every instance and every execution. RefreshAllStates uses it
        /// to refresh each container and set its cell state only once, and the resume data keeps it
        /// as the record of processed containers.
        /// </summary>
        private static List<DataContainerReference> _processedContainers;

        /// <summary>
        /// Steps run in order: extension check, process start, preference push, license check,
        /// split, process shutdown, system creation, resume data, then output signalling. Any
        /// failure after shutdown leaves systems created up to that point in the project.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // A list left over from an earlier run is replaced by an empty one. When the field is
            // still null, it stays null until RefreshAllStates creates it.
            if (_processedContainers != null)
            {
                _processedContainers = new List<DataContainerReference>();
            }

            // Recreated on every execution so references from an earlier import never reach this
            // run's resume data or signalling loop.
            LegacyDatabaseMasterReferenceList = new List<DataReference>();
            LegacyDatabaseSlaveReferenceList = new List<DataReference>();


            String sFilepath = FilePath;
            // Lower-casing makes the check case-insensitive, so "Model.DSDB" yields ".dsdb". A
            // path with no extension yields an empty string and fails the check below.
            String extOrig = Path.GetExtension(sFilepath).ToLower();
            // use ".dsdb" to signal that the db has parameters in DSData
            var useDesSysDataTable = true;
            // Only .dsdb, .mechdat and .mechdb are accepted. Any other extension returns before a
            // process is started, with no error and no output set.
            if (extOrig.CompareTo(".dsdb") != 0 && extOrig.CompareTo(".mechdat") != 0 && extOrig.CompareTo(".mechdb") != 0)
            {
                return;
            }
            else if (extOrig.CompareTo(".mechdat") == 0)
            {
                // Only .mechdat turns the DSData flag off; .dsdb and .mechdb keep it true. The
                // flag is later passed unchanged to every data helper.
                useDesSysDataTable = false;
            }

            // Is imported file a MOR database already?
            bool saveMeshFileInSeparateFile = File.Exists(sFilepath + ".acmo");

            // Start Mechanical process and let it split the DB. We do this in background, waiting for takeoff, because after that we need to close Mechanical (which would also
            // close the Workbench case if Mechanical were a snapin) and recreate Mechanical in DSE mode
            SimulationProcessStarter mechanicalProcess = new SimulationProcessStarter(SimulationStartMode.BatchMode);
            // This connection is used for the preference push, the license check and the split,
            // and it is closed before the project is touched.
            SimulationProcessConnection simProcessConn = mechanicalProcess.StartWithoutApplicationToAddinEvents();

            // Update preferences (including the setting PID_SeperateMeshFile)
            UpdateGlobalPreferences(context, simProcessConn.MechanicalApplicationApi, saveMeshFileInSeparateFile);

            // Does Mechanical have an Engineering Data license to support DSDB?
            if (!simProcessConn.MechanicalApplicationApi.MechanicalEditorHasLicense())
            {
                // The process is closed before the exception is thrown, so a missing license does
                // not leave the batch process running.
                simProcessConn.AddinToApplicationConnection.ForceCloseClientAndDisconnect();

                // Throw a user exception which will be seen in the GUI.
                throw new AddinUserException(Addin.GetDoesntHaveValidLicenseErrorMessage());
            }

            // Stays null if the split throws. The null check below turns that case into a
            // user-facing failure.
            List<LegacyDSDBData> lstLegacySimulationData = null;
            // Split output goes into the project's user-files directory. The separator is appended
            // so the split receives a path ending in a directory separator.
            string SaveFilePath = context.Project.FileManager.GetUserFilesDirectoryPath();
            try
            {
                // A missing persistence id is sent as an empty string instead of null.
                lstLegacySimulationData = simProcessConn.MechanicalApplicationApi.SplitDatabase(SaveFilePath + System.IO.Path.DirectorySeparatorChar,
                    sFilepath,
                    UseThisAsSource,
                    SourcePeristenceId ?? string.Empty
                    );
            }
            catch (Exception ex)
            {
                // Split errors are only traced and not rethrown. The import then fails through the
                // null list rather than through this exception.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            // Closing and disposing happen whether or not the split succeeded, and always before
            // any systems are created.
            simProcessConn.AddinToApplicationConnection.ForceCloseClientAndDisconnect();
            simProcessConn.AddinToApplicationConnection.Dispose();

            if (lstLegacySimulationData != null)
            {
                // Each item is wrapped with the same DSData and separate-mesh flags, because both
                // were decided once from the input file.
                List<legacyDSDBDataHelper> lstLegacyDSDBData = new List<legacyDSDBDataHelper>();
                foreach (var legacyItem in lstLegacySimulationData)
                {
                    lstLegacyDSDBData.Add(new legacyDSDBDataHelper(legacyItem, useDesSysDataTable, saveMeshFileInSeparateFile));
                }
                // This also fills the master and slave reference lists that the rest of this
                // method reads.
                CreateSystemFromLegacy(lstLegacyDSDBData, context);
            }
            else
            {
                // Reached when the split threw or returned null. An empty but non-null list does
                // not reach here; it creates no systems.
                throw new AddinUserException(
                    Message.Format("Import of legacy database failed.")
                    );
            }

            // Yields null when no master system was created. Only this first master system is
            // searched for a place to keep the resume data.
            var mastersystemDR1 = Melmedex.Utilities.ListOperations.TryFirst(LegacyDatabaseMasterReferenceList);
            if (mastersystemDR1 != null)
            {
                var components = DataModelHelper.GetProperty<System.Collections.Generic.IEnumerable<DataReference>>(context, mastersystemDR1, "Components");
                foreach (var component in components)
                {
                    DataContainerReference simcontainerDR = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                    // The first component whose container is a simulation model receives the
                    // resume object. The break ensures at most one is created.
                    if (context.Project.GetContainerType(simcontainerDR) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        DataObjectContainer simdatacontainer = context.Project.GetContainerObject(simcontainerDR, SimulationStringConstants.szMagicKey) as DataObjectContainer;
                        LegacyDataBaseResumeData legacyDataBaseResumeData = SimDataModelHelper.CreateDataObject<LegacyDataBaseResumeData>(
                            context,
                            "LegacyDataBaseResumeData",
                            simdatacontainer
                            );
                        // The resume object receives this run's master and slave lists, the
                        // helper's cell-name dictionary and the shared processed-container list.
                        legacyDataBaseResumeData.createdMasterSystems = LegacyDatabaseMasterReferenceList;
                        legacyDataBaseResumeData.createdSlaveSystems = LegacyDatabaseSlaveReferenceList;
                        legacyDataBaseResumeData.NameDictionary = ImportLegacyDatabaseHelper.cellNameDict;
                        legacyDataBaseResumeData.processedContainers = _processedContainers;
                        // This is the only place the output is set. With no master system, or no
                        // model component, the command returns no resume data.
                        Output.SetIfNotNull(LegacyDatabaseDataReferenceOutput, legacyDataBaseResumeData.GetDataReference());
                        break;
                    }
                }
            }

            // Each master system's containers are matched by type and marked as having generated
            // their outputs. This runs after the state refresh done during system creation.
            foreach (var masterSystem in LegacyDatabaseMasterReferenceList)
            {
                List<DataContainerReference> lstMechanicalContainers = ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context, masterSystem);

                //MasterSystem may not have simulation data, but an individual cell in a slave system could have the same container type
                foreach (DataContainerReference drContainer in lstMechanicalContainers)
                {
                    // Model containers report two outputs, the model and the mesh, in one call.
                    if (context.Project.GetContainerType(drContainer).Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
                    {
                        var lstMechanicalCreatedOutputs = new List<string>(new string[]{
                                    "MechanicalModel",
                                    "MechanicalMesh"});

                        StateSignaling.SignalOutputsGenerated(context, drContainer, lstMechanicalCreatedOutputs);
                    }
                    else if (context.Project.GetContainerType(drContainer).Equals("Melmedex.Simulation.Core.Addin:SimulationResults"))
                    {
                        // Results, setup and solution containers each report the single output
                        // named after their type. Containers of any other type are left as they
                        // are.
                        StateSignaling.SignalOutputsGenerated(context, drContainer, "SimulationResults");
                    }
                    else if (context.Project.GetContainerType(drContainer).Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                    {
                        StateSignaling.SignalOutputsGenerated(context, drContainer, "SimulationSetup");
                    }
                    else if (context.Project.GetContainerType(drContainer).Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
                    {
                        StateSignaling.SignalOutputsGenerated(context, drContainer, "SimulationSolution");
                    }
                }
            }

        }

        /// <summary>
        /// No arguments are checked here. Unsupported extensions are filtered silently in
        /// ExecuteCommand instead.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {

        }

        /// <summary>
        /// Order matters. It clears the shared dictionaries, groups items by model, creates one
        /// system per model, refreshes states and parameters, obtains connection objects, and
        /// finally deletes the engineering-data files.
        /// </summary>
        private void CreateSystemFromLegacy(List<legacyDSDBDataHelper> lstLegacyDSDBData, IFullContext commandContext)
        {
            //Clears all connection-related data
            ImportLegacyDatabaseHelper.LegacyDBConnHlpr.connectionSystemDic.Clear();
            // Both dictionaries are static on the helper. Clearing them keeps an earlier import's
            // connections and cell names out of this run and out of the resume data.
            ImportLegacyDatabaseHelper.cellNameDict.Clear();

            // Keyed by a string, with one legacyModel per distinct piece of model-level data.
            Dictionary<string, legacyModel> modelsMap = new Dictionary<string, legacyModel>();

            //Iterates over DSDBDataHelpers and partitions them according to Model-level data in each instance. A new 
            //legacyModel object is created every time a unique piece of model-level data is encountered in one
            //of the DSDBDataHelper items. 
            ImportLegacyDatabaseHelper.BuildModelWorkList(lstLegacyDSDBData, modelsMap);

            //Iterates over the worklist built earlier and creates a system for each unique model-level datum (distinct legacyModel object)
            foreach (KeyValuePair<string, legacyModel> model in modelsMap)
            {
                // Each model's master and slave references are appended right after its system is
                // created, so the lists follow dictionary enumeration order.
                model.Value.CreateSystem(commandContext);
                LegacyDatabaseMasterReferenceList.AddRange(model.Value.GetLegacyDatabaseMasterReferenceList());
                LegacyDatabaseSlaveReferenceList.AddRange(model.Value.GetLegacyDatabaseSlaveReferenceList());
            }

            // Runs only after every model's system exists, because the state and parameter steps
            // work on the items of all models together.
            RefreshCellStateForModels(modelsMap);

            //Process SimulationConnections and publish them
            foreach (KeyValuePair<string, DataReference> pair in ImportLegacyDatabaseHelper.LegacyDBConnHlpr.connectionSystemDic)
            {
                // For each system recorded in the connection dictionary, its SimulationConnection
                // data reference is resolved and the addin's connection object for it is obtained.
                DataReference connectionContainerDataRef = ProjectHierarchyHelpers.GetSimulationDataReference("SimulationConnection", commandContext, pair.Value);
                Addin.GetSimulationConnectionObject(commandContext, connectionContainerDataRef);
            }

            // Runs last, after parameters have been created from the items.
            PostLegacyDataCleanUp(modelsMap);
        }

        /// <summary>
        /// Deletes the engineering-data file named by every work item of every model detail.
        /// Missing files are skipped, and any I/O error is ignored, so cleanup never fails the
        /// import.
        /// </summary>
        private void PostLegacyDataCleanUp(Dictionary<string, legacyModel> modelsMap)
        {
            foreach (KeyValuePair<string, legacyModel> model in modelsMap)
            {
                foreach (var modelPair in model.Value.ModelDetailList)
                {
                    foreach (var legacyItem in modelPair.DSDBDataHlprWorkList)
                    {
                        try
                        {
                            if (File.Exists(legacyItem.EngineeringDataPath))
                            {
                                File.Delete(legacyItem.EngineeringDataPath);
                                continue;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scans models in dictionary order and details in list order. It returns the first
        /// non-empty connection GUID found, or null when no item has one.
        /// </summary>
        private static string FindConnectionGuidInModelsMap(Dictionary<string, legacyModel> modelsMap)
        {
            foreach (KeyValuePair<string, legacyModel> model in modelsMap)
            {
                foreach (var modelPairDetail in model.Value.ModelDetailList)
                {
                    var legacyItem = modelPairDetail.DSDBDataHlprWorkList.Find(legacyItem => FindLegacyDsdbDataHelperPredicate(legacyItem));
                    if (legacyItem != null && !string.IsNullOrEmpty(legacyItem.connectionGuid))
                    {
                        return legacyItem.connectionGuid;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True exactly when the item's connection GUID is neither null nor empty.
        /// </summary>
        private static bool FindLegacyDsdbDataHelperPredicate(legacyDSDBDataHelper legacyItem)
        {
            if (string.IsNullOrEmpty(legacyItem.connectionGuid))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Per model, a flag records whether model-level parameters have been created yet. The
        /// first root-system item with a connection handles them; every later item only gets
        /// states, IDs and environment parameters. Example: details [A root, B root] give A a call
        /// with false, which returns true, and B a call with true.
        /// </summary>
        private static void RefreshCellStateForModels(Dictionary<string, legacyModel> modelsMap)
        {
            foreach (KeyValuePair<string, legacyModel> model in modelsMap)
            {
                bool bProcessedModelLevelParam = false;
                // Because the first root item wins the model-level parameters, details that carry
                // engineering data are moved ahead so that one of them is preferred.
                model.Value.ModelDetailList = StableSortPreferringEngineeringData(model.Value.ModelDetailList);

                foreach (var modelPair in model.Value.ModelDetailList)
                {
                    foreach (var legacyItem in modelPair.DSDBDataHlprWorkList)
                    {
                        // Items without a connection reference are skipped entirely: no state, ID
                        // or parameter work is done for them.
                        if (legacyItem.connectionRef != null)
                        {
                            // Once the model-level item has been handled, the loop moves on to
                            // the rest of that detail's items.
                            if (!bProcessedModelLevelParam && legacyItem.bIsRootSystem)
                            {
                                // This call creates the model-level and DesignModeler parameters;
                                // a true result marks them done for the rest of the model.
                                var result = RefreshCellStateAndConn(legacyItem, modelsMap, bProcessedModelLevelParam);
                                if (result)
                                {
                                    bProcessedModelLevelParam = true;
                                    continue;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // Process Model2 Parameters
                            RefreshCellStateAndConn(legacyItem, modelsMap, true);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A stable two-way partition. Items with engineering data keep their relative order,
        /// followed by the rest in their order. Example: [A no, B yes, C no, D yes] becomes [B, D,
        /// A, C]. Empty input gives an empty list.
        /// </summary>
        public static List<legacyModel.modelDetail> StableSortPreferringEngineeringData(IEnumerable<ILegacyModelSortAdapter> toSort)
        {
            List<legacyModel.modelDetail> preferingEngineeringData = new List<legacyModel.modelDetail>();
            List<legacyModel.modelDetail> remainingEntities = new List<legacyModel.modelDetail>();

            foreach (ILegacyModelSortAdapter legacyItem in toSort)
            {
                if (legacyItem.HasEngineeringData)
                {
                    preferingEngineeringData.Add(legacyItem.ModelDetail);
                }
                else
                {
                    remainingEntities.Add(legacyItem.ModelDetail);
                }
            }
            preferingEngineeringData.AddRange(remainingEntities);
            return preferingEngineeringData;
        }

        /// <summary>
        /// Push State to Mod,Setup,Soln,Result Containers
        /// </summary>
        private static bool RefreshCellStateAndConn(legacyDSDBDataHelper legacyItem, Dictionary<string, legacyModel> modelsMap, bool bProcessedModelLevelParam)
        {
            // States, IDs and parameters below all go through the connection object for the item's
            // connection reference.
            var addinconnectionObject = Addin.GetSimulationConnectionObject(legacyItem.commandContext, legacyItem.connectionRef);
            // When a results reference exists, the result id is read from the solution reference,
            // so a solution reference is needed whenever results are present.
            if (legacyItem.resultsRef != null)
            {
                var nResultId = DataModelHelper.GetProperty<Int32>(legacyItem.commandContext, legacyItem.solutionRef, "ResultId");
                addinconnectionObject.EventRegisterReference(nResultId, legacyItem.resultsRef);
            }
            FindConnectionGuidInModelsMap(modelsMap);
            // Cell states are restored before the legacy IDs are registered and before any
            // parameter is created.
            RefreshAllStates(legacyItem);
            RegisterDSIds(legacyItem, addinconnectionObject);

            //This is what happens in IMBDatabaseSettings::PrepareBeforeSplit(...) for legacy import
            UseParameterMigrationModeCommand.InvokeAndWait(legacyItem.commandContext, true);

            // The finally block switches migration mode off again even if parameter creation
            // throws.
            try
            {
                // Environment parameters are sorted and created for every item, root or not.
                legacyItem.ParameterListEnv.Sort();
                foreach (var legacyParmCreateItem in legacyItem.ParameterListEnv)
                {
                    ParameterHelper.DoCreateParameter(legacyItem.commandContext, legacyItem.connectionRef, legacyParmCreateItem);
                }

                // Model-level and DesignModeler parameters are created only once per model, by the
                // first root item called with the flag false.
                if (legacyItem.bIsRootSystem && !bProcessedModelLevelParam)
                {
                    legacyItem.ParameterListModel.Sort();
                    foreach (var legacyParmCreateItem in legacyItem.ParameterListModel)
                    {
                        ParameterHelper.DoCreateParameter(legacyItem.commandContext, legacyItem.connectionRef, legacyParmCreateItem);
                    }

                    // DesignModeler parameters are sent in one table that maps each name to a row
                    // of value as double, expression id and expression. A repeated name makes
                    // Dictionary.Add throw.
                    if (legacyItem.ParameterListDM.Count > 0)
                    {
                        ArgumentDictionary argslegacy = new ArgumentDictionary();
                        Dictionary<string, System.Collections.Generic.List<object>> parameterTable = new Dictionary<string, System.Collections.Generic.List<object>>();
                        legacyItem.ParameterListDM.Sort();
                        foreach (var legacyParmCreateItem in legacyItem.ParameterListDM)
                        {
                            List<object> parameterRow = new System.Collections.Generic.List<object>();
                            parameterRow.Add((double)legacyParmCreateItem.Value);
                            parameterRow.Add(legacyParmCreateItem.ExpressionID);
                            parameterRow.Add(legacyParmCreateItem.Expression);
                            parameterTable.Add(legacyParmCreateItem.Name, parameterRow);
                        }
                        argslegacy["parameterTable"] = parameterTable;
                        // Requires a geometry reference on the root item whenever DesignModeler
                        // parameters exist.
                        argslegacy["GeometryContainer"] = legacyItem.geomRef.Container;
                        try
                        {
                            // The call is awaited synchronously, and any failure, including one
                            // surfaced by Wait, is ignored, so the import continues without those
                            // parameters.
                            legacyItem.commandContext.InvokeAsync("DesignModeler.CreateDMParameter", argslegacy).Wait();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            finally
            {
                // Migration mode was switched on just before the try block; this always turns it
                // back off.
                UseParameterMigrationModeCommand.InvokeAndWait(legacyItem.commandContext, false);
            }
            // True exactly when this call handled the model-level parameters, which tells the
            // caller to set its flag.
            if (legacyItem.bIsRootSystem && !bProcessedModelLevelParam)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each ID is registered only when both the ID string and its matching reference are
        /// present. Int32.Parse throws on a non-numeric ID, which stops the import.
        /// </summary>
        private static void RegisterDSIds(legacyDSDBDataHelper legacyItem, SimulationConnection addinconnectionObject)
        {
            if (legacyItem.ModelID != null && legacyItem.modelRef != null)
            {
                addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.ModelID), WB2CellType.model, legacyItem.modelRef);
            }
            if (legacyItem.MeshID != null && legacyItem.modelRef != null)
            {
                //Mesh and Model have the same ID and that ID is added twice when registering the
                //DSID map in simuation connection, just using the model here to avoid the duplcate entries
                addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.MeshID), WB2CellType.model, legacyItem.modelRef);
            }
            // The prototype ID is also registered against the model cell.
            if (legacyItem.PrototypeID != null && legacyItem.modelRef != null)
            {
                addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.PrototypeID), WB2CellType.model, legacyItem.modelRef);
            }
            if (legacyItem.EnvID != null && legacyItem.setupRef != null)
            {
                addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.EnvID), WB2CellType.setup, legacyItem.setupRef);
            }
            // The answer set ID is registered twice: once for the solution cell here and once for
            // the results cell below.
            if (legacyItem.AnswerSetID != null && legacyItem.solutionRef != null)
            {
                addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.AnswerSetID), WB2CellType.solution, legacyItem.solutionRef);
            }
            if (legacyItem.AnswerSetID != null && legacyItem.resultsRef != null)
            {
                addinconnectionObject.CellRegisterDSId(Int32.Parse(legacyItem.AnswerSetID), WB2CellType.results, legacyItem.resultsRef);
            }
        }

        /// <summary>
        /// ModelStates must hold at least four integer strings, in the order model, setup, solution
        /// and result. Example: ["3","1","0","2"] gives OutputGenerated, Modified, Unknown and
        /// AttentionRequired. Fewer entries or non-numeric text throw.
        /// </summary>
        private static void RefreshAllStates(legacyDSDBDataHelper legacyItem)
        {
            WB2CellStateTemp ModelState = (WB2CellStateTemp)Int32.Parse(legacyItem.ModelStates[0]);
            WB2CellStateTemp SetupState = (WB2CellStateTemp)Int32.Parse(legacyItem.ModelStates[1]);
            WB2CellStateTemp SolutionState = (WB2CellStateTemp)Int32.Parse(legacyItem.ModelStates[2]);
            WB2CellStateTemp ResultState = (WB2CellStateTemp)Int32.Parse(legacyItem.ModelStates[3]);
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Model State: " + ModelState);
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Setup State: " + SetupState);
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Solution State: " + SolutionState);
            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Result State: " + ResultState);

            // Created here on first use when ExecuteCommand left the shared list null.
            if(_processedContainers == null)
            {
                _processedContainers = new List<DataContainerReference>();
            }

            //Mechanical cell with design study component (ED)
            if (legacyItem.edContainerRef != default(DataContainerReference) && !_processedContainers.Contains(legacyItem.edContainerRef))
            {
                StateSignaling.SignalOutputsGenerated(legacyItem.commandContext, legacyItem.edContainerRef);
                _processedContainers.Add(legacyItem.edContainerRef);
            }
            // The geometry container is signalled once, even when many items share it.
            if (legacyItem.geomRef != null && !_processedContainers.Contains(legacyItem.geomRef.Container))
            {
                StateSignaling.SignalOutputsGenerated(legacyItem.commandContext, legacyItem.geomRef.Container);
                _processedContainers.Add(legacyItem.geomRef.Container);
            }
            if (legacyItem.modelRef != null)
            {
                // We need the following call, because setting the cell state is not enough since this also comes from
                // an internal object.
                StateHelper.SignalOutputsGeneratedOnInternalTypes(legacyItem.commandContext, legacyItem.modelRef.Container);

                // The internal-type signal above runs for every item, but refresh and cell state
                // are applied only the first time a container is seen. When items share a
                // container, the first item's state wins.
                if (!_processedContainers.Contains(legacyItem.modelRef.Container))
                {
                    StateSignaling.SignalRefreshed(legacyItem.commandContext, legacyItem.modelRef.Container);
                    SetCellState(legacyItem.commandContext, legacyItem.modelRef, ModelState);
                    _processedContainers.Add(legacyItem.modelRef.Container);
                }
            }
            if (legacyItem.meshRef != null)
            {
                // We need the following call, because setting the cell state is not enough since this also comes from
                // an internal object.
                StateHelper.SignalOutputsGeneratedOnInternalTypes(legacyItem.commandContext, legacyItem.meshRef.Container);

                if (!_processedContainers.Contains(legacyItem.meshRef.Container))
                {
                    StateSignaling.SignalRefreshed(legacyItem.commandContext, legacyItem.meshRef.Container);
                    // The mesh cell takes the model state, because ModelStates holds no separate
                    // mesh entry.
                    SetCellState(legacyItem.commandContext, legacyItem.meshRef, ModelState);
                    _processedContainers.Add(legacyItem.meshRef.Container);
                }
            }
            if (legacyItem.setupRef != null)
            {
                // We need the following call, because setting the cell state is not enough since this also comes from
                // an internal object.
                StateHelper.SignalOutputsGeneratedOnInternalTypes(legacyItem.commandContext, legacyItem.setupRef.Container);

                if (!_processedContainers.Contains(legacyItem.setupRef.Container))
                {
                    StateSignaling.SignalRefreshed(legacyItem.commandContext, legacyItem.setupRef.Container);
                    SetCellState(legacyItem.commandContext, legacyItem.setupRef, SetupState);
                    _processedContainers.Add(legacyItem.setupRef.Container);
                }
            }
            if (legacyItem.solutionRef != null)
            {
                // We need the following call, because setting the cell state is not enough since this also comes from
                // an internal object.
                StateHelper.SignalOutputsGeneratedOnInternalTypes(legacyItem.commandContext, legacyItem.solutionRef.Container);

                if (!_processedContainers.Contains(legacyItem.solutionRef.Container))
                {
                    StateSignaling.SignalRefreshed(legacyItem.commandContext, legacyItem.solutionRef.Container);
                    SetCellState(legacyItem.commandContext, legacyItem.solutionRef, SolutionState);
                    _processedContainers.Add(legacyItem.solutionRef.Container);
                }
            }
            if (legacyItem.resultsRef != null)
            {
                // We need the following call, because setting the cell state is not enough since this also comes from
                // an internal object.
                StateHelper.SignalOutputsGeneratedOnInternalTypes(legacyItem.commandContext, legacyItem.resultsRef.Container);

                if (!_processedContainers.Contains(legacyItem.resultsRef.Container))
                {
                    StateSignaling.SignalRefreshed(legacyItem.commandContext, legacyItem.resultsRef.Container);
                    SetCellState(legacyItem.commandContext, legacyItem.resultsRef, ResultState);
                    _processedContainers.Add(legacyItem.resultsRef.Container);
                }
            }
        }

        /// <summary>
        /// Maps the stored state onto the project cell. Unknown and out-of-range values leave the
        /// cell as it is.
        /// </summary>
        private static void SetCellState(IFullContext context, DataReference dr, WB2CellStateTemp cellState)
        {
            switch (cellState)
            {
                case WB2CellStateTemp.kStateModified:
                    StateHelper.SetCellModified(context, dr, null, false, null);
                    break;
                case WB2CellStateTemp.kStateAttentionRequired:
                    StateHelper.SetCellAttentionRequired(context, dr, null, false, null);
                    break;
                case WB2CellStateTemp.kStateOutputGenerated:
                    StateHelper.SetCellOutputsGenerated(context, dr, null, false, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Update global Workbench preferences in Mechanical, including PID_SeperateMeshFile
        /// </summary>
        private void UpdateGlobalPreferences(IFullContext context, ISimulationHelperWrapper simulationHelper, bool saveMeshFileInSeparateFile)
        {
            // Retrieve current global preferences from Workbench
            Dictionary<string, object> prefsDict = Addin.PreferenceHandler.GetWB1Preferences(context);

            // Prepare preferences transfer from Workbench to Mechanical
            GlobalPreferencesUpdateEventArgs args = new GlobalPreferencesUpdateEventArgs();
            // Every preference is copied. The separate-mesh value is then replaced with the flag
            // from the file check, but only when that key is already present; it is not added if
            // absent.
            foreach (var pair in prefsDict)
            {
                args.Preferences.Add(pair.Key, pair.Value);
            }

            // If PID_SeperateMeshFile is being updated, Workbench and Mechanical won't agree on the mesh file,
            // so override the value anyway
            if (args.Preferences.ContainsKey("PID_SeperateMeshFile"))
                args.Preferences["PID_SeperateMeshFile"] = saveMeshFileInSeparateFile;

            // Call Mechanical
            simulationHelper.UpdateGlobalPreferences(args);
        }
    }
}
