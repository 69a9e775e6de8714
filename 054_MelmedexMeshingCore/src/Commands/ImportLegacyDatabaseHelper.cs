/*
 * Imports legacy database entries into the project schematic by turning each legacy environment
 * into a system. BuildModelWorkList groups the entry helpers by database path into legacyModel
 * objects and then calls SortModelDetailList on each. That call builds a graph of environment IDs
 * from their linked environments and keeps the environments that are nobody's neighbor as roots.
 * CreateSystem then walks those roots. For each root it resolves a system template, creates the
 * system alone or beside an already created root, renames it and records a cell-name mapping in a
 * static dictionary.
 */
#region Using Directives
using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Addins.Infrastructure.Xml;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using ImportLegacyDBHelper = Melmedex.Simulation.Core.Commands.ImportLegacyDBHelper;
#endregion

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Static entry point for grouping legacy entries. Its dictionaries are static, so their
    /// contents are shared by every import in the process.
    /// </summary>
    public static class ImportLegacyDatabaseHelper
    {          
        /// <summary>
        /// Maps "model:env:answer" names read from created systems to the same triple taken from
        /// the legacy entry. Nothing here clears it, so entries accumulate across imports. A
        /// duplicate key is rejected by Dictionary.Add and only traced.
        /// </summary>
        public static Dictionary<string, string> cellNameDict = new Dictionary<string, string>();

        /// <summary>
        /// Entries that share a LegacyDSDBPath end up in one legacyModel, each as its own
        /// modelDetail. Example: three entries with paths A, A, B give modelsMap {A: two details,
        /// B: one detail}. Entries already in modelsMap from an earlier call are extended rather
        /// than replaced.
        /// </summary>
        public static void BuildModelWorkList(List<legacyDSDBDataHelper> lstLegacyDSDBData, Dictionary<string, legacyModel> modelsMap)
        {
            legacyModel lModel;
            foreach (legacyDSDBDataHelper dsdbHelper in lstLegacyDSDBData)
            {
                // The first entry for a path goes through the legacyModel constructor, which
                // already adds its modelDetail. Later entries are appended here.
                if (modelsMap.ContainsKey(dsdbHelper.LegacyDSDBPath))
                {
                    modelsMap[dsdbHelper.LegacyDSDBPath].ModelDetailList.Add(new legacyModel.modelDetail(dsdbHelper.EnvID, dsdbHelper));
                }
                else
                {
                    lModel = new legacyModel(dsdbHelper);
                    modelsMap.Add(dsdbHelper.LegacyDSDBPath, lModel);
                }
            }
            // Sorting runs only after every entry is grouped, because the graph needs all
            // environment IDs of a model to resolve links between them.
            foreach (KeyValuePair<string, legacyModel> m in modelsMap)
            {
                m.Value.SortModelDetailList();
            }
        }

        
        public static class LegacyDBConnHlpr
        {
            /// <summary>
            /// Static, so its entries are shared by all callers for the life of the process.
            /// </summary>
            public static Dictionary<string, DataReference> connectionSystemDic = new Dictionary<string, DataReference>();
        }
    }

    /// <summary>
    /// Holds every legacy entry from one database path and turns them into schematic systems.
    /// SortModelDetailList must run before CreateSystem, because CreateSystem iterates RootEnvList.
    /// </summary>
    public class legacyModel
    {
        private string _modelPath;
        private List<modelDetail> _modelDetailList;
        /// <summary>
        /// Set only by CreateSystem. All the private creation helpers read it, so they can run only
        /// from inside that call.
        /// </summary>
        private IFullContext commandContext;

        /// <summary>
        /// Receives every system reference created through CreateRootSystem, in creation order, on
        /// both the template and the linked branch.
        /// </summary>
        private List<DataReference> LegacyDatabaseMasterReferenceList;
        private List<DataReference> LegacyDatabaseSlaveReferenceList;

        public List<DataReference> GetLegacyDatabaseMasterReferenceList()
        {
            return LegacyDatabaseMasterReferenceList;
        }
        public List<DataReference> GetLegacyDatabaseSlaveReferenceList()
        {
            return LegacyDatabaseSlaveReferenceList;
        }

        /// <summary>
        /// Graph whose nodes are environment IDs. BuildLinkedModelList adds one edge per linked
        /// environment.
        /// </summary>
        private ImportLegacyDBHelper.Graph<string> _masterWorkList;
        private ImportLegacyDBHelper.NodeList<string> _rootEnvList;
        public ImportLegacyDBHelper.Graph<string> MasterWorkList
        {
            get
            {
                return _masterWorkList;
            }
            set
            {
                _masterWorkList = value;
            }
        }

        public ImportLegacyDBHelper.NodeList<string> RootEnvList
        {
            get
            {
                return _rootEnvList;
            }
            set
            {
                _rootEnvList = value;
            }
        }

        public legacyModel()
        {
            _modelDetailList = new List<modelDetail>();
            LegacyDatabaseMasterReferenceList = new List<DataReference>();
            LegacyDatabaseSlaveReferenceList = new List<DataReference>();
        }

        /// <summary>
        /// Starts the model's detail list with the entry that created it and takes the model path
        /// from that entry.
        /// </summary>
        public legacyModel(legacyDSDBDataHelper legacyDSDBDataItem):this()
        {
             ModelPath = legacyDSDBDataItem.LegacyDSDBPath;
            ModelDetailList.Add(new legacyModel.modelDetail(legacyDSDBDataItem.EnvID, legacyDSDBDataItem));
        }

        public string ModelPath
        {
            get { return _modelPath; }
            set { _modelPath = value; }
        }

        public List<modelDetail> ModelDetailList
        {
            get { return _modelDetailList; }
            set { _modelDetailList = value; }
        }

        public int FindItemInModelDetailList(string envId)
        {
            return FindItemInModelDetailList(envId, ModelDetailList);
        }
        /// <summary>
        /// Returns the index of the first detail whose EnvId equals envId with ordinal string
        /// comparison, or -1. A later detail with the same EnvId is never found.
        /// </summary>
        public int FindItemInModelDetailList(string envId, List<modelDetail> modelDetailList)
        {
            return modelDetailList.FindIndex(delegate(modelDetail item)
            {
                //Look for envID specific only here:
                if (item.EnvId != envId)
                {
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Processes only the root environments, in RootEnvList order. Creation failures inside
        /// CreateRootSystem are published as error events instead of thrown, so one failing root
        /// does not stop the rest. A missing schematic container or an unresolvable template does
        /// throw.
        /// </summary>
        public void CreateSystem(IFullContext commandContext)
        {
            this.commandContext = commandContext;
            try
            {
                //Process the root node AND all root linked environment (environments with no parent)
                foreach (ImportLegacyDBHelper.Node<string> item in RootEnvList)
                {
                    LocateAndProcessItemInWorkList(item.Value, true);
                }
            }
            catch (Exception e)
            {
                // The message is traced, then the rethrow keeps the original exception and stack
                // trace for the caller.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, "Exception: " + e.Message);
                throw;
            }
        }

        private void LocateAndProcessItemInWorkList(string strID, bool bIsRoot)
        {
            LocateAndProcessItemInWorkList(strID, bIsRoot, null);
        }
        /// <summary>
        /// Every call from CreateSystem passes bIsRoot true with no parent index, so it takes the
        /// root branch. An ID without a matching entry is skipped silently.
        /// </summary>
        private void LocateAndProcessItemInWorkList(string strID, bool bIsRoot, string parentIndex)
        {
            //Return Specifics:
            int modelDetailIndex = -1;
            int workListIndex = -1;
            legacyDSDBDataHelper legacyHlpr = GetDSDBHelperForID(strID, out modelDetailIndex, out workListIndex);

            if (legacyHlpr != null)
            {
                // The flag is set on the list element itself, so later lookups through
                // ModelDetailList see the entry as a root system.
                if(bIsRoot && parentIndex == null)
                {
                    ModelDetailList[modelDetailIndex].DSDBDataHlprWorkList[workListIndex].bIsRootSystem = true;

                    ProcesslegacyHlpr(ModelDetailList[modelDetailIndex].DSDBDataHlprWorkList[workListIndex],
                            ModelDetailList[modelDetailIndex], bIsRoot);
                }
                else
                {
                    ProcesslegacyHlpr(ModelDetailList[modelDetailIndex].DSDBDataHlprWorkList[workListIndex],
                            ModelDetailList[modelDetailIndex], bIsRoot, parentIndex);
                }
                
            }
            
        }

        /// <summary>
        /// Two-step lookup: first the detail with this EnvId, then the entry inside its work list
        /// with the same EnvID. Both out indices are meaningful only when the result is not null.
        /// </summary>
        private legacyDSDBDataHelper GetDSDBHelperForID(string strID, out int modelDetailListIndex, out int indexOfWorkList)
        {
            modelDetailListIndex = -1;
            indexOfWorkList = -1;

            modelDetailListIndex = FindItemInModelDetailList(strID);
            
            int IDClean;
            int.TryParse(strID, out IDClean);
            if (modelDetailListIndex != -1)
            {
                //Find the value and return it
                indexOfWorkList = ModelDetailList[modelDetailListIndex].DSDBDataHlprWorkList.FindIndex(delegate(legacyDSDBDataHelper itemTmp)
                {
                    if (itemTmp.EnvID != strID)
                    {
                        return false;
                    }
                    return true;
                });

                // If the detail exists but its work list has no entry for this ID, both indices
                // are left as found and the method falls through to return null.
                if (indexOfWorkList != -1)
                {
                    return ModelDetailList[modelDetailListIndex].DSDBDataHlprWorkList[indexOfWorkList];
                }
            }

            //Could not locate item:
            return null;
        }

        //Quick referral to function to get rid of  ugly repeated logic in processing
        private legacyDSDBDataHelper FindProcessedRoot(string currentEnvId)
        {
            int modelDetailListTmpIndex = -1;
            int workListTmpIndex = -1;
            int currentEnvIDClean = -1;

            // Scans the roots in order, skipping the current environment, and returns the first
            // root entry whose system has already been created. Example: roots [10, 20, 30]. When
            // 10 is processed none are created, so it is built from its template. When 20 is
            // processed, 10's entry is returned and 20 is created beside it. If creating 10
            // failed, its system stays null and 20 is built from a template instead.
            foreach (ImportLegacyDBHelper.Node<string> item in RootEnvList)
            {
                if(item.Value != currentEnvId)
                {
                    modelDetailListTmpIndex = FindItemInModelDetailList(item.Value);
                    int.TryParse(item.Value, out currentEnvIDClean);
                    if (modelDetailListTmpIndex != -1)
                    {
                        workListTmpIndex = ModelDetailList[modelDetailListTmpIndex].DSDBDataHlprWorkList.FindIndex(delegate(legacyDSDBDataHelper itemTmp)
                        {
                            if (itemTmp.EnvID != item.Value)
                            {
                                return false;
                            }
                            return true;
                        });

                        // A null system means that root was not processed yet or its creation
                        // failed, so it cannot serve as an anchor.
                        if (workListTmpIndex != -1 && ModelDetailList[modelDetailListTmpIndex].DSDBDataHlprWorkList[workListTmpIndex].system != null)
                        {
                            return ModelDetailList[modelDetailListTmpIndex].DSDBDataHlprWorkList[workListTmpIndex];
                        }
                    }
                }
            }
            return null;
        }

        private void ProcesslegacyHlpr(legacyDSDBDataHelper legacyHlpr, modelDetail curModelDetailItem, bool bIsRoot)
        {
            ProcesslegacyHlpr( legacyHlpr, curModelDetailItem, bIsRoot, null);
        }
        /// <summary>
        /// Order matters: the template ID must be resolved before the template reference can be
        /// looked up by that name. The command context must be handed to the entry before
        /// SetupProject, and the system must exist before the cell-name map reads its components.
        /// </summary>
        private void ProcesslegacyHlpr(legacyDSDBDataHelper legacyHlpr, modelDetail curModelDetailItem, bool bIsRoot, string rootIndex)
        {
            // The schematic container holds the templates searched by GetSystemTemplate. Without
            // it nothing can be created, so the whole import aborts.
            DataContainerReference schematicContainer = commandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            if (schematicContainer == null)
            {
                throw new InvalidOperationException(Message.Format("ID_CouldntFindTheSchematicContainerFromTheProject"));
            }
            GetSystemTemplateType(legacyHlpr);
            GetSystemTemplateType(legacyHlpr);
            GetSystemTemplate(legacyHlpr, schematicContainer);
            legacyHlpr.commandContext = commandContext;
            if (bIsRoot)
            {
                CreateRootSystem(legacyHlpr, null);
            }
            else
            {
               throw new UserReadableFailureException("TODO:NOTE Creating a non-root system");
            }

            // Runs even when CreateRootSystem reported a failure and left the entry's system null.
            legacyHlpr.SetupProject();

            populateCellNameMap(legacyHlpr);
        }

        /// <summary>
        /// Reads the created system's Components and takes the name of the component whose data
        /// container type is the simulation model type. If several match, the last one wins.
        /// </summary>
        private void populateCellNameMap(legacyDSDBDataHelper legacyHlpr)
        {
            List<DataReference> listComponents = commandContext.GetProperty<List<DataReference>>(legacyHlpr.system, "Components");
            string modelName = "";
            string envName = "";
            string answerName = "";

            foreach (DataReference item in listComponents)
            {
                DataContainerReference container = commandContext.GetProperty<DataContainerReference>(item, "DataContainer");
                string containerType = commandContext.Project.GetContainerType(container);
                if (containerType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
                {
                    modelName = item.Name;
                }
            }

            try
            {
                // Key and value both use the "a:b:c" layout, so a lookup can be made by joining
                // the three parts with colons.
                ImportLegacyDatabaseHelper.cellNameDict.Add(string.Format("{0}:{1}:{2}", modelName, envName, answerName), string.Format("{0}:{1}:{2}", legacyHlpr.ModelName, legacyHlpr.EnvName, legacyHlpr.AnswerSetName));
            }
            catch (Exception e1)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e1.ToString());
            }
        }

        /// <summary>
        /// With no anchor root given, looks one up. Without one, the system is created alone from
        /// its template. With one, it is created next to the anchor, positioned to its right and
        /// sharing the component references passed in.
        /// </summary>
        private bool CreateRootSystem(legacyDSDBDataHelper legacyHlpr, legacyDSDBDataHelper legacyRootSystem)
        {
            bool success = false;
            if (legacyRootSystem == null)
            {
                //Attempt to find:
                legacyRootSystem = FindProcessedRoot(legacyHlpr.EnvID);
            }

            //Is a root node, must use old CreateSystemFromTemplateCommand:
            if(legacyRootSystem == null)
            {
                try
                {
                    // The result is stored on the entry. FindProcessedRoot relies on this field to
                    // pick an anchor for later roots.
                    legacyHlpr.system = CreateSystemFromTemplateCommand.InvokeAndWait(commandContext, legacyHlpr.template, 
                        legacyHlpr.systemTemplateName);

                    LegacyDatabaseMasterReferenceList.Add(legacyHlpr.system);
                    success = true;
                    SetProperSystemName(legacyHlpr);
                }
                catch (Exception e)
                {
                    string errorMessage = e.Message;
                    errorMessage = string.Format("CreateSystem failed for the following system: {0}, imported from the legacy database: {1}"
                        + " - The failure occured on a root system, so any linked environments may fail to be created or my be created incorrectly."
                        + " Error: {2}",
                            legacyHlpr.EnvName, legacyHlpr.LegacyDSDBPath, errorMessage);
                    // Errors are reported through the event manager and the method returns
                    // normally, so the caller continues with SetupProject.
                    EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error,
                        Message.Format("ID_MeshingError"), "Mechanical",
                        errorMessage, null));
                }
            }
            else
            {
                // Starts from the anchor system's own component list. The list that remains is
                // passed to CreateSystemCommand as the components to share.
                List<DataReference> allComponents = DataModelHelper.GetProperty<List<DataReference>>(commandContext, legacyRootSystem.system, "Components");

                //Remove model and startup (engineering data and model)
                allComponents.RemoveRange(3, 3);

                // On failure the exception detail is dropped and only the environment name and
                // database path are published.
                try
                {
                    //If the created system is a root, it should already have the engineering data, startup, and model
                    // - the remaining are ref to all new systems that need to be linked to schematic.
                    legacyHlpr.system = CreateSystemCommand.InvokeAndWait(commandContext, legacyHlpr.template, legacyHlpr.systemTemplateName, legacyRootSystem.system, allComponents,
                        null, null, PositionType.Right, legacyRootSystem.system, ComponentConnectionMode.Default);

                    LegacyDatabaseMasterReferenceList.Add(legacyHlpr.system);
                    SetProperSystemName(legacyHlpr);
                }
                catch (Exception)
                {
                    string errorMessage = string.Format("CreateSystem failed for the following system: {0} imported from {1}", legacyHlpr.EnvName, legacyHlpr.LegacyDSDBPath);
                    EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error,
                        Message.Format("ID_MeshingError"), "Mechanical",
                        errorMessage, null));
                }
            }
            return success;
        }

        /// <summary>
        /// Example: ModelName "Bracket" with EnvName "Static" gives "Bracket, Static". An empty
        /// EnvName gives "Bracket". "Bracket" with "bracket" leaves the display text untouched,
        /// because the names compare equal ignoring case.
        /// </summary>
        private void SetProperSystemName(legacyDSDBDataHelper legacyHlpr)
        {
            string displayName = "";
            if (String.Equals(legacyHlpr.ModelName, legacyHlpr.EnvName, StringComparison.CurrentCultureIgnoreCase))
            {
                //The assumption is that the design point is the default design  point for a part called modelName
                //which may not be true anyway (named differently manually):
                return;
            }

            if (String.IsNullOrEmpty(legacyHlpr.EnvName))
            {
                displayName = legacyHlpr.ModelName;
            }
            else
            {
                displayName = legacyHlpr.ModelName + ", " + legacyHlpr.EnvName;
            }
            if (String.IsNullOrEmpty(displayName))
            {
                return;
            }

            //Just overwrite DisplayText property directly:
            try
            {
                // A failure to set DisplayText is ignored, so the system simply keeps its default
                // name.
                DataModelHelper.SetProperty<string>(commandContext, legacyHlpr.system, "DisplayText", displayName);
            }
            catch (Exception)
            {
                //Do nothing
            }
            
        }

        /// <summary>
        /// Linear search over the schematic's Template references for an exact, case-sensitive name
        /// match with systemTemplateName. When there is no match, the entry's template is left as
        /// it was and false is returned.
        /// </summary>
        private bool GetSystemTemplate(legacyDSDBDataHelper legacyHlpr, DataContainerReference SchematicContainer)
        {
            IEnumerable<DataReference> templateList = ProjectSchematicHelper.GetDataReferencesByType(commandContext, SchematicContainer, "Template");

            foreach (DataReference temp in templateList)
            {
                if (temp.Name == legacyHlpr.systemTemplateName)
                {
                    legacyHlpr.template = temp;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Needs both numeric type strings. When either is empty, analysisType, physicsType and
        /// systemTemplateName stay unset and false is returned.
        /// </summary>
        private bool GetSystemTemplateType(legacyDSDBDataHelper legacyHlpr)
        {
            bool bSuccess = false;

            if (!String.IsNullOrEmpty(legacyHlpr.AnalysisType) && !String.IsNullOrEmpty(legacyHlpr.PhysicsType))
            {
                // int.Parse throws FormatException on non-numeric text, and that exception
                // propagates out of CreateSystem.
                legacyHlpr.analysisType =
                    SimulationConstants.GetAnalysisTypeStringFromSimulationSolutionType(
                    int.Parse(legacyHlpr.AnalysisType), int.Parse(legacyHlpr.PhysicsType));

                legacyHlpr.physicsType =
                    SimulationConstants.GetPhysicsTypeStringFromSimulationPhysicsType(int.Parse(legacyHlpr.PhysicsType));

                // The first registered system class that matches wins, so the order of the Systems
                // collection decides ties.
                foreach (TemplatesLoader.SystemClass systemClass in Addin.SystemHandler.Systems)
                {
                    if (GetLegacyTemplateName(legacyHlpr, systemClass))
                    {
                        return true;
                    }
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// A class matches when its analysis and physics strings match the converted entry values
        /// and one of its solvers equals the entry's solver target. Example: a target "Mech-A" is
        /// normalized to "mecha" and matches a solver listed as "MechA".
        /// </summary>
        private static bool GetLegacyTemplateName(legacyDSDBDataHelper legacyHlpr, TemplatesLoader.SystemClass systemClass)
        {
            if (systemClass.AnalysisTypeString == legacyHlpr.analysisType && systemClass.PhysicsType == legacyHlpr.physicsType)
            {
                // Lower-casing and removing hyphens on the target, plus lower-casing each solver,
                // makes the comparison ignore case and hyphens on the target side only.
                string solverName = legacyHlpr.SolverTarget.ToLower().Replace("-", "");
                foreach (string solver in systemClass.Solvers)
                {
                    if (string.Compare(solver.ToLower(), solverName) == 0)
                    {
                        legacyHlpr.systemTemplateName = systemClass.Id;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Must run after all details are added. It rebuilds the graph and the root list from
        /// scratch each time it is called.
        /// </summary>
        public void SortModelDetailList()
        {
            MasterWorkList = BuildRootModelList();
            BuildLinkedModelList(MasterWorkList);
            RootEnvList = GetRootEnvList(MasterWorkList);
        }

        /// <summary>
        /// Each node listed as a neighbor of any node is dropped from the list of roots.
        /// </summary>
        private ImportLegacyDBHelper.NodeList<string> GetRootEnvList(ImportLegacyDBHelper.Graph<string> masterWorkList)
        {
            // Removal is done on the cloned list, so the Nodes collection being enumerated is not
            // modified during the loop.
            ImportLegacyDBHelper.NodeList<string> nl = masterWorkList.Nodes.Clone();

            foreach (ImportLegacyDBHelper.GraphNode<string> gn in masterWorkList.Nodes)
            {
                foreach (ImportLegacyDBHelper.Node<string> item in gn.Neighbors)
                {
                    nl.Remove(item);
                }
            }
            return nl;
        }

        /// <summary>
        /// Each linked environment named by an entry contributes one directed edge, passed as
        /// (linkedEnv, entry EnvID). The loop covers every entry in every detail.
        /// </summary>
        private void BuildLinkedModelList(ImportLegacyDBHelper.Graph<string> modeldetailWorkList)
        {
            foreach (modelDetail item in ModelDetailList)
            {
                foreach (legacyDSDBDataHelper dsdbWorkListHlpr in item.DSDBDataHlprWorkList)
                {
                    //check if this Hlpr has any linked env
                    foreach (string linkedEnv in dsdbWorkListHlpr.LinkedEnvironments)
                    {
                        modeldetailWorkList.AddDirectedEdge(linkedEnv, dsdbWorkListHlpr.EnvID);
                    }
                }
            }
        }

        /// <summary>
        /// One node per distinct EnvId. The Contains check keeps duplicate IDs from adding a second
        /// node.
        /// </summary>
        private ImportLegacyDBHelper.Graph<string> BuildRootModelList()
        {
            //create a graph of the all the system so that we can then add link env to the parent item(node) in the graph
            ImportLegacyDBHelper.Graph<string> g = new ImportLegacyDBHelper.Graph<string>();

            foreach (modelDetail item in ModelDetailList)
            {
                if (!g.Contains(item.EnvId))
                {
                    g.AddNode(item.EnvId);
                }
            }

            return g;
        }

        /// <summary>
        /// One environment ID together with the legacy entries gathered under it.
        /// BuildModelWorkList gives each detail a single entry.
        /// </summary>
        public class modelDetail
        {
            private string _EnvId;
            private List<legacyDSDBDataHelper> _DSDBDataHlprWorkList;

            public string EnvId
            {
                get { return _EnvId; }
                set { _EnvId = value; }
            }

            public List<legacyDSDBDataHelper> DSDBDataHlprWorkList
            {
                get { return _DSDBDataHlprWorkList; }
                set { _DSDBDataHlprWorkList = value; }
            }

            public modelDetail()
            {
                DSDBDataHlprWorkList = new List<legacyDSDBDataHelper>();
            }

            public modelDetail(string envId):this()
            {
                 EnvId = envId;
            }

            public modelDetail(string envId, legacyDSDBDataHelper dsdbWorkList):this()
            {
                EnvId = envId;
                DSDBDataHlprWorkList = new List<legacyDSDBDataHelper>();
                DSDBDataHlprWorkList.Add(dsdbWorkList);
            }
        }
    }
}
