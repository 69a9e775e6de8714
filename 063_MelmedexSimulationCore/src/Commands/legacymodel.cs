/*
 * Builds project-schematic systems for the environments of a legacy simulation database and
 * connects their data. Each modelDetail pairs an environment id with its legacyDSDBDataHelper
 * entries. SortModelDetailList turns these into a directed graph: one node per distinct id, and an
 * edge from each linked environment to the environment that lists it. Nodes with no incoming edge
 * become the roots. CreateSystem must run after that sort: it stores the command context, creates
 * root systems first, walks the other nodes along their edges, and then adds the source links that
 * creation did not make.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Simulation.Core.Interfaces;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Stages the details of a legacy structural dataset and its environment building blocks
    /// </summary>
    public class legacyModel
    {
        #region Properties
        #region private fields
        /// <summary>
        /// Database path for the model; the helper constructor copies it from the helper's
        /// LegacyDSDBPath.
        /// </summary>
        private string _modelPath;
        /// <summary>
        /// One entry per environment id. Lookups by id return the first entry that matches.
        /// </summary>
        private List<modelDetail> _modelDetailList;

        /// <summary>
        /// Set by CreateSystem and read by every creating, querying and linking method, so none of
        /// them work until CreateSystem has stored it.
        /// </summary>
        private IFullContext commandContext;
        #endregion
        #region MasterDatabaseReferenceList
        /// <summary>
        /// Receives each system created by CreateRootSystem, whether it stands alone or sits
        /// beneath an earlier root.
        /// </summary>
        private List<DataReference> LegacyDatabaseMasterReferenceList;
        /// <summary>
        /// Receives each system created by CreateNonRootSystem, that is, the dependents reached
        /// through the graph walk.
        /// </summary>
        private List<DataReference> LegacyDatabaseSlaveReferenceList;
        #endregion
        #region workListStuff
        /// <summary>
        /// contains the master graph for a given model
        /// </summary>
        private ImportLegacyDBHelper.Graph<string> _masterWorkList;
        /// <summary>
        /// Contains the gathered root systems for the master graph
        /// </summary>
        private ImportLegacyDBHelper.NodeList<string> _rootEnvList;  
        #endregion
        /// <summary>
        /// MasterWorkList get/set
        /// </summary>
        public ImportLegacyDBHelper.Graph<string> MasterWorkList
        {
            // Replaced wholesale by SortModelDetailList. CreateSystem reads its Nodes, so it must
            // be set before that call.
            get{ return _masterWorkList; }
            set { _masterWorkList = value; }
        }
        /// <summary>
        /// RootEnvList get/set
        /// </summary>
        public ImportLegacyDBHelper.NodeList<string> RootEnvList
        {
            // Holds the graph nodes that no other node points to. It is computed by
            // GetRootEnvList, and its order decides which earlier root a later root is attached
            // to.
            get { return _rootEnvList; }
            set { _rootEnvList = value; }
        }
        #endregion
        #region constructors
        /// <summary>
        /// Starts with empty detail and reference lists, so the getters never return null after
        /// construction.
        /// </summary>
        public legacyModel()
        {
            _modelDetailList = new List<modelDetail>();
            LegacyDatabaseMasterReferenceList = new List<DataReference>();
            LegacyDatabaseSlaveReferenceList = new List<DataReference>();           
        }

        public legacyModel(legacyDSDBDataHelper legacyDSDBDataItem) : this()
        {
            // The database path and the single initial modelDetail both come from the one helper,
            // keyed by that helper's EnvID.
            ModelPath = legacyDSDBDataItem.LegacyDSDBPath;
            ModelDetailList.Add(new modelDetail(legacyDSDBDataItem.EnvID, legacyDSDBDataItem));
        }

        #endregion

        /// <summary>
        /// GetLegacyDatabaseMasterReferenceList
        /// </summary>
        public List<DataReference> GetLegacyDatabaseMasterReferenceList()
        {
            // Returns the live list rather than a snapshot, so callers see every later addition.
            return LegacyDatabaseMasterReferenceList;
        }

        /// <summary>
        /// GetLegacyDatabaseSlaveReferenceList
        /// </summary>
        public List<DataReference> GetLegacyDatabaseSlaveReferenceList()
        {
            return LegacyDatabaseSlaveReferenceList;
        }

        public string ModelPath
        {
            get { return _modelPath; }
            set { _modelPath = value; }
        }
        /// <summary>
        /// ModelDetailList
        /// </summary>
        public List<modelDetail> ModelDetailList
        {
            get { return _modelDetailList; }
            set { _modelDetailList = value; }
        }

        /// <summary>
        /// FindItemInModelDetailList
        /// </summary>
        public int FindItemInModelDetailList(string envId)
        {
            // Searches this instance's own detail list.
            return FindItemInModelDetailList(envId, ModelDetailList);
        }

        /// <summary>
        /// FindItemInModelDetailList
        /// </summary>
        public int FindItemInModelDetailList(string envId, List<modelDetail> modelDetailList)
        {
            // Returns the index of the first entry whose EnvId equals envId by ordinal string
            // equality, or -1 when none does. For example, "7" does not match "07".
            return modelDetailList.FindIndex(item => FindIndexInModelDetailListPredicate(envId, item));
        }

        /// <summary>
        /// FindIndexInModelDetailListPredicate
        /// </summary>
        private static bool FindIndexInModelDetailListPredicate(string envId, modelDetail item)
        {
            // Exact string comparison; a null envId matches only an entry whose EnvId is also
            // null.
            if (item.EnvId != envId)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CreateSystem
        /// </summary>
        public void CreateSystem(IFullContext commandContext)
        {
            // Stored first because every helper called below issues commands through this context.
            this.commandContext = commandContext;
            try
            {
                //Gather all root nodes, including the environments leading to a root node
                ImportLegacyDBHelper.NodeList<string> fullRootNodeList = new ImportLegacyDBHelper.NodeList<string>();
                // Each root is placed after the nodes that point to it. Because GetRootEnvList
                // keeps only nodes with no incoming edge, each root normally adds just itself.
                foreach (ImportLegacyDBHelper.Node<string> item in RootEnvList)
                {
                    fullRootNodeList = AddRootNodeAndItsParentNodesFromNodeList(item, fullRootNodeList, MasterWorkList.Nodes);
                }

                // Nodes that are not roots, in graph order; they are the starting points for the
                // dependent walk.
                IEnumerable<ImportLegacyDBHelper.Node<string>> childNodes = MasterWorkList.Nodes.Where(x => !RootEnvList.Contains(x));
                ImportLegacyDBHelper.NodeList<string> childList = new ImportLegacyDBHelper.NodeList<string>();

                ImportLegacyDBHelper.NodeList<string> otherNodes = new ImportLegacyDBHelper.NodeList<string>();
                // Restricts the search for predecessors to nodes outside the root ordering, so the
                // dependent ordering never pulls a root back in.
                foreach (ImportLegacyDBHelper.Node<string> item in MasterWorkList.Nodes.Where(add => !fullRootNodeList.Contains(add)))
                {
                    otherNodes.Add(item);
                }

                foreach (ImportLegacyDBHelper.Node<string> item in childNodes)
                {
                    // Builds an order in which every non-root node comes after its non-root
                    // predecessors. A node can appear more than once, and the system null check in
                    // ProcessNeighborsList stops it being created twice.
                    childList = AddRootNodeAndItsParentNodesFromNodeList(item, childList, otherNodes);
                }

                //process stuff
                foreach (ImportLegacyDBHelper.GraphNode<string> item in fullRootNodeList)
                {
                    // Roots are created first so that FindProcessedRoot and CreateNonRootSystem
                    // can find their systems when later nodes attach to them.
                    LocateAndProcessItemInWorkList(item.Value, true);
                }

                foreach (ImportLegacyDBHelper.GraphNode<string> item in childList)
                {
                    // A null parent makes CreateNonRootSystem search the graph for a predecessor
                    // that already has a system.
                    ProcessNeighborsList(item, null);
                }

                // Runs only after every system exists, because it needs setup and solution cells
                // on both ends of each link.
                PostProcessLinks();
            }
            catch (Exception ex)
            {
                // The exception is traced and then rethrown unchanged, so the caller still sees
                // the failure.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, "Exception: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// AddRootNodeAndItsParentNodesFromNodeList
        /// </summary>
        ImportLegacyDBHelper.NodeList<string> AddRootNodeAndItsParentNodesFromNodeList
            (ImportLegacyDBHelper.Node<string> rootNode, ImportLegacyDBHelper.NodeList<string> currentNodeList, ImportLegacyDBHelper.NodeList<string> allNodes)
        {
            // Works on new lists built from the arguments and returns the result. The caller
            // reassigns its accumulator from the return value.
            ImportLegacyDBHelper.NodeList<string> nodeListTmp = new ImportLegacyDBHelper.NodeList<string>(currentNodeList);
            ImportLegacyDBHelper.NodeList<string> nodeListTmpAll = new ImportLegacyDBHelper.NodeList<string>(allNodes);
            foreach (ImportLegacyDBHelper.Node<string> item in currentNodeList)
            {
                // Nodes already ordered are removed from the candidates, so they are not searched
                // again as predecessors.
                nodeListTmpAll.Remove(item);
            }
            // A candidate whose Neighbors contains rootNode has an edge into it. It is ordered
            // recursively before rootNode, against the narrowed candidate list.
            foreach (ImportLegacyDBHelper.Node<string> item in nodeListTmpAll.Where(node => node.Neighbors.Contains(rootNode)))
            {
                nodeListTmp = AddRootNodeAndItsParentNodesFromNodeList(item, nodeListTmp, nodeListTmpAll);
            }
            // The node comes after all of its predecessors. For a chain 1→2→3 starting at 3, the
            // result is [1, 2, 3].
            nodeListTmp.Add(rootNode);
            return nodeListTmp;
        }

        /// <summary>
        /// LocateAndProcessItemInWorkList
        /// </summary>
        /// <param name="strID"></param>
        /// <param name="bIsRoot"></param>
        private void LocateAndProcessItemInWorkList(string strID, bool bIsRoot)
        {
            // Root entry point with no parent id.
            LocateAndProcessItemInWorkList(strID, bIsRoot, (string)null);
        }

        private void LocateAndProcessItemInWorkList(string strID, bool bIsRoot, string parentIndex)
        {
            int index, indexOfWorkList;

            // Both indices are -1 and the helper is null when no entry matches the id; the method
            // then does nothing.
            legacyDSDBDataHelper dsdbHelper = GetDSDBHelperForID(strID, out index, out indexOfWorkList);

            if (dsdbHelper != null)
            {
                // Captured before processing so that SetEngDataAtt can tell whether this run
                // turned the flag on.
                bool bProcessedEda = ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList].ProcessedEDA;

                // Only a true root with no parent is marked as a root system. A root call that
                // carries a parent still goes to CreateRootSystem, because bIsRoot is passed on.
                if(bIsRoot && parentIndex == null)
                {
                    ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList].bIsRootSystem = true;
                    ProcesslegacyHlpr(ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList], ModelDetailList[index], bIsRoot);
                }
                else
                {
                    ProcesslegacyHlpr(ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList], ModelDetailList[index], bIsRoot, parentIndex);
                }

                // Compares the flag captured before processing with its value now.
                SetEngDataAtt(bProcessedEda, index, indexOfWorkList); //if ED = true, then all subsequent entries = 1    
            }
        }

        /// <summary>
        /// SetEngDataAtt
        /// </summary>
        private void SetEngDataAtt(bool bProcessedEda, int index, int indexOfWorkList)
        {
            // Acts only when this helper's ProcessedEDA went from false to true during processing.
            // The flag is then set on every helper of every environment, so one processed
            // engineering-data load counts for all.
            if (!bProcessedEda && ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList].ProcessedEDA)
            {
                foreach (modelDetail item in ModelDetailList)
                {
                    foreach (legacyDSDBDataHelper itemTmp in item.DSDBDataHlprWorkList)
                    {
                        itemTmp.ProcessedEDA = true;
                    }
                }
            }
        }

        /// <summary>
        /// GetDSDBHelperForID
        /// </summary>
        private legacyDSDBDataHelper GetDSDBHelperForID(string strID, out int modelDetailListIndex, out int indexOfWorkList)
        {
            int tmpInt;
            // Both out values are fixed at -1 first, so callers get -1 on any miss.
            modelDetailListIndex = -1; indexOfWorkList = -1;
            modelDetailListIndex = FindItemInModelDetailList(strID);
            int.TryParse(strID, out tmpInt);
            // The id must match both the modelDetail's EnvId and, inside its work list, a helper's
            // EnvID.
            if (modelDetailListIndex != -1)
            {
                indexOfWorkList = ModelDetailList[modelDetailListIndex].DSDBDataHlprWorkList.FindIndex(itemTmp => FindIndexInDsdbDataHlprWorkListPredicate(strID, itemTmp));
                if (indexOfWorkList != -1)
                {
                    return ModelDetailList[modelDetailListIndex].DSDBDataHlprWorkList[indexOfWorkList];
                }
            }
            return null;
        }

        /// <summary>
        /// FindIndexInDsdbDataHlprWorkListPredicate
        /// </summary>
        private static bool FindIndexInDsdbDataHlprWorkListPredicate(string strID, legacyDSDBDataHelper itemTmp)
        {
            // Ordinal comparison against the helper's own EnvID.
            if (itemTmp.EnvID != strID)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// ProcessNeighborsList
        /// </summary>
        /// <param name="neighborsNode"></param>
        /// <param name="parentIndex"></param>
        private void ProcessNeighborsList(ImportLegacyDBHelper.GraphNode<string> neighborsNode, string parentIndex)
        {
            // A node without a value ends this branch of the walk.
            if (neighborsNode.Value == null)
            {
                return;
            }

            // Expects the node value to be the EnvId of a modelDetail; an index of -1 would make
            // the indexing below throw.
            int index = FindItemInModelDetailList(neighborsNode.Value);
            // Finds the helper whose EnvID equals the entry's EnvId, which is the same id as the
            // node.
            int indexOfWorkList = ModelDetailList[index].DSDBDataHlprWorkList.FindIndex(itemTmp => FindIndexInDsdbDataHlprWorkListPredicate(itemTmp, index));

            // A system is created only when the helper has none, so nodes reached again by other
            // paths are not rebuilt. Their neighbors are still walked.
            if (ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList].system == null)
            {
                // The calling node's id is passed as the parent, so CreateNonRootSystem can attach
                // the new system beneath that node's system.
                LocateAndProcessItemInWorkList(neighborsNode.Value, false, parentIndex);
            }

            if (neighborsNode.Neighbors.Count < 0)
            {
                return;
            }

            // Walks every outgoing edge depth first and passes this node's id as the parent. For
            // 1→2→4, node 4 is created with parent "2".
            IEnumerator myEmumerator = neighborsNode.Neighbors.GetEnumerator();
            myEmumerator.Reset();
            while (myEmumerator.MoveNext())
            {
                ProcessNeighborsList((ImportLegacyDBHelper.GraphNode<string>)myEmumerator.Current, neighborsNode.Value);
            }
        }

        /// <summary>
        /// Matches a helper to the EnvId of the entry at the given index, not to a passed-in
        /// string.
        /// </summary>
        bool FindIndexInDsdbDataHlprWorkListPredicate(legacyDSDBDataHelper itemTmp, int index)
        {
            if (itemTmp.EnvID != ModelDetailList[index].EnvId)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// PostProcessLinks
        /// </summary>
        private void PostProcessLinks()
        {
            // Each helper's links are handled on their own. The helper is the target, and each id
            // in its LinkedEnvironments is a source.
            foreach (modelDetail item in ModelDetailList)
            {
                foreach (legacyDSDBDataHelper itemTmp in item.DSDBDataHlprWorkList)
                {
                    // Collects, for this helper only, the source environments that already feed
                    // its setup, so that they are not linked a second time.
                    List<string> alreadyLinked = new List<string>();
                    foreach (string linkedItem in itemTmp.LinkedEnvironments)
                    {
                        int index, indexOfWorkList;

                        legacyDSDBDataHelper tmp = GetDSDBHelperForID(linkedItem, out index, out indexOfWorkList);
                        // A linked id with no matching helper is skipped.
                        if (tmp != null)
                        {
                            GetLinkedSystems(tmp, itemTmp, linkedItem, alreadyLinked);
                        }
                    }
                    // Manual linking happens only for helpers that declare at least one linked
                    // environment.
                    if (itemTmp.LinkedEnvironments.Count > 0)
                    {
                        DoSomeRealManualLinking(itemTmp, alreadyLinked);
                    }
                }
            }
        }

        /// <summary>
        /// DoSomeRealManualLinking
        /// </summary>
        /// <param name="legHelper"></param>
        /// <param name="alreadyLinked"></param>
        private void DoSomeRealManualLinking(legacyDSDBDataHelper legHelper, List<string> alreadyLinked)
        {
            int linkedIndex;
            int indexOfWorkList;
            legacyDSDBDataHelper linkedDbHelper;

            // Each linked environment found by GetLinkedSystems is skipped, and so is any
            // environment without a matching helper.
            foreach (string linkedEnv in legHelper.LinkedEnvironments)
            {
                if (!alreadyLinked.Contains(linkedEnv))
                {
                    linkedDbHelper = GetDSDBHelperForID(linkedEnv, out linkedIndex, out indexOfWorkList);
                    if (linkedDbHelper == null)
                    {
                        continue;
                    }
                    // The source is the linked environment's solution cell and the target is this
                    // helper's setup cell. The command is run for each remaining link and waited
                    // on.
                    DataReference linkedCell = ProjectSchematicHelper.GetProjectSchematicCell(this.commandContext, linkedDbHelper.solutionRef.Container);
                    DataReference tmpCell = ProjectSchematicHelper.GetProjectSchematicCell(this.commandContext, legHelper.setupRef.Container);
                    AddSourceToComponentCommand.InvokeAndWait(this.commandContext, linkedCell, tmpCell);
                }
            }
        }

        /// <summary>
        /// GetLinkedSystems
        /// </summary>
        /// <param name="legDSDBHelperSource"></param>
        /// <param name="legDSDBHelperTarget"></param>
        /// <param name="sourceEnvId"></param>
        /// <param name="alreadyLinkedListList"></param>
        private void GetLinkedSystems(legacyDSDBDataHelper legDSDBHelperSource, legacyDSDBDataHelper legDSDBHelperTarget, string sourceEnvId, List<string> alreadyLinkedListList)
        {
            SourceContainerDictionary sourceDict = null;
            // Lists the data sources that already feed the target's setup container.
            sourceDict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(this.commandContext, legDSDBHelperTarget.setupRef.Container);
            if (sourceDict != null)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sourceDict)
                {
                    // Only internal solution data sources are examined; other kinds of source are
                    // ignored.
                    if (String.Compare(kvp.Key, "SimulationSolutionDataInternal") == 0)
                    {
                        foreach (DataContainerReference item in kvp.Value)
                        {
                            DataSourceHelper dshelper = new DataSourceHelper(commandContext);

                            DataReference dataRef = dshelper.GetEntity(item, "SimulationSolutionDataInternal");
                            // From each solution data entity, it reads the SimulationSetup in the
                            // same container, and from that the environment id of the system
                            // supplying the data.
                            DataReference linkedRootSetupDataRef = dshelper.GetEntity(dataRef.Container, "SimulationSetup");

                            int linkedEnvId = DataModelHelper.GetProperty<int>(commandContext, linkedRootSetupDataRef, "EnvironmentId");
                            // The integer id is compared as text. A source env id of "3" matches
                            // 3, but "03" does not.
                            if (String.Compare(linkedEnvId.ToString(), sourceEnvId) == 0)
                            {
                                // The id is recorded once, even when several solution entries come
                                // from the same environment.
                                if (!alreadyLinkedListList.Contains(sourceEnvId))
                                {
                                    alreadyLinkedListList.Add(sourceEnvId);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds an earlier root to attach the root currentEnvId to, based on the order of
        /// RootEnvList.
        /// </summary>
        private legacyDSDBDataHelper FindProcessedRoot(string currentEnvId)
        {
            ImportLegacyDBHelper.Node<string> prevNode = null;
            foreach (ImportLegacyDBHelper.Node<string> item in RootEnvList)
            {
                if (item.Value != currentEnvId)
                {
                    // Keeps the most recent preceding root. For roots [A, B, C], reaching C leaves
                    // prevNode as B.
                    prevNode = item;
                }
                else
                {
                    // The first root in the list has no predecessor, so nothing is returned for it
                    // and it becomes a standalone system.
                    if (prevNode != null)
                    {
                        int index = FindItemInModelDetailList(prevNode.Value);
                        int tmpInt;
                        int.TryParse(prevNode.Value, out tmpInt);
                        if (index != -1)
                        {
                            int indexOfWorkList = ModelDetailList[index].DSDBDataHlprWorkList.FindIndex(itemTmp => FindIndexInDsDBDataHlprWorkListPredicate(itemTmp, prevNode));
                            // The previous root counts only if its system was created. If it
                            // failed, later roots are not attached to it.
                            if (indexOfWorkList != -1 && ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList].system != null)
                            {
                                return ModelDetailList[index].DSDBDataHlprWorkList[indexOfWorkList];
                            }
                        }
                    }
                }
            }
            // Null means the caller should create a standalone root system.
            return null;
        }
        
        private static bool FindIndexInDsDBDataHlprWorkListPredicate(legacyDSDBDataHelper itemTmp, ImportLegacyDBHelper.Node<string> item)
        {
            if (itemTmp.EnvID != item.Value)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Root path with no parent id.
        /// </summary>
        private void ProcesslegacyHlpr(legacyDSDBDataHelper legacyHlpr, modelDetail curModelDetailItem, bool bIsRoot)
        {
            ProcesslegacyHlpr(legacyHlpr, curModelDetailItem, bIsRoot, (String)null);
        }

        private void ProcesslegacyHlpr(legacyDSDBDataHelper legacyHlpr, modelDetail curModelDetailItem, bool bIsRoot, String rootIndex)
        {
            // The schematic container holds the system templates; without it no template can be
            // found, so processing stops with an exception.
            DataContainerReference schematicContainer = commandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            if (schematicContainer == DataContainerReference.Null)
            {
                // Thrown before any helper state changes and not caught here, so it reaches
                // CreateSystem, which traces and rethrows it.
                throw new InvalidOperationException(Message.Format("ID_CouldntFindTheSchematicContainerFromTheProject"));
            }

            //get the system type
            GetSystemTemplateType(legacyHlpr);

            //generate the XML analysis type here
            GetSystemTemplateType(legacyHlpr);

            //then get the new system template
            GetSystemTemplate(legacyHlpr, schematicContainer);
            
            // Passes the context on to the helper before its SetupProject call.
            legacyHlpr.commandContext = this.commandContext;

            if (bIsRoot)
            {
                // No root is passed, so CreateRootSystem looks for an earlier root through
                // FindProcessedRoot.
                CreateRootSystem(legacyHlpr, null);
            }
            else
            {
                CreateNonRootSystem(legacyHlpr, curModelDetailItem, rootIndex);
            }

            // Runs after the creation attempt, including when creation failed and only an error
            // message was published.
            legacyHlpr.SetupProject();

            // Reads the created system's components, so it runs after SetupProject.
            populateCellNameMap(legacyHlpr);
        }

        /// <summary>
        /// This function is call from ProcesslegacyHlpr to populate our map from engineering data
        /// to model, setup and solution containers nodes
        /// </summary>
        /// <param name="legacyHlpr"></param>
        private void populateCellNameMap(legacyDSDBDataHelper legacyHlpr)
        {
            // Lists the components of the newly created system.
            List<DataReference> components = DataModelHelper.GetProperty<List<DataReference>>(commandContext, legacyHlpr.system, "Components");

            // A component type that is missing leaves its part empty, so a system without a
            // solution yields a key such as "Model:Setup:".
            string modelName = "";
            string setupName = "";
            string solutionName = "";

            foreach (DataReference item in components)
            {
                // Identify which data reference has model container
                DataContainerReference component = DataModelHelper.GetProperty<DataContainerReference>(commandContext, item, "DataContainer");
                string containerType = commandContext.Project.GetContainerType(component);

                // Container types are compared by exact string. When several components share a
                // type, the last one wins.
                if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
                {
                    modelName = item.Name;
                }
                if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                {
                    setupName = item.Name;
                }
                if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
                {
                    solutionName = item.Name;
                }
            }

            try
            {
                // The key joins the schematic cell names and the value joins the legacy names, so
                // that each cell can be traced back to its legacy model, environment and answer
                // set. For example, cells "M", "S" and "R" give the key "M:S:R".
                string key = String.Format("{0}:{1}:{2}", modelName, setupName, solutionName);
                string value = String.Format("{0}:{1}:{2}", legacyHlpr.ModelName, legacyHlpr.EnvName, legacyHlpr.AnswerSetName);
                ImportLegacyDatabaseHelper.cellNameDict.Add(key, value);
            }
            catch (Exception e)
            {
                // Any failure while adding the entry, such as a key the map rejects, is traced and
                // swallowed so that the import continues.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        /// <summary>
        /// CreateNonRootSystem
        /// </summary>
        /// <param name="legacyHlpr"></param>
        /// <param name="curModelDetailItem"></param>
        /// <param name="parentIndex"></param>
        private void CreateNonRootSystem(legacyDSDBDataHelper legacyHlpr, modelDetail curModelDetailItem, string parentIndex)
        {
            List<TransferDataToNewComponentSpec> dataTransToList = new List<TransferDataToNewComponentSpec>();
            List<TransferDataFromNewComponentSpec> dataTransFromList = new List<TransferDataFromNewComponentSpec>(); //not supported yet

            // referenceSystem is never assigned here, so creation below always uses the Beneath
            // position anchored on parentSystem.
            DataReference parentSystem = null, referenceSystem = null, referenceSolution = null;
            // With an explicit parent id, the parent helper comes straight from the detail list
            // and is used even if its system is null.
            if (parentIndex != null) //I have a parent
            {
                int parentModelDetailListIndex = FindItemInModelDetailList(parentIndex);
                if (parentModelDetailListIndex >= 0)
                {
                    legacyDSDBDataHelper legacyHelper = ModelDetailList[parentModelDetailListIndex].DSDBDataHlprWorkList.Find(legacyItem => FindLegacyDsdbDataHelperPredicate(parentIndex, legacyItem));
                    if (legacyHelper != null)
                    {
                        parentSystem = legacyHelper.system;
                        referenceSolution = legacyHelper.solutionRef;
                    }
                }
            }
            else //get reference
            {
                // With no parent id, it scans the graph for a node with an edge to this
                // environment whose helper already has a system. It stops at the first such node.
                foreach (ImportLegacyDBHelper.GraphNode<string> strNode in MasterWorkList.Nodes)
                {
                    // Stops the outer scan once the inner loop has found a parent.
                    if (parentSystem != null)
                        break;
                    foreach (ImportLegacyDBHelper.Node<string> tmpNode in strNode.Neighbors)
                    {
                        if (String.Compare(tmpNode.Value, legacyHlpr.EnvID) == 0)
                        {
                            int parentModelDetailListIndex = FindItemInModelDetailList(strNode.Value);
                            if (parentModelDetailListIndex >= 0)
                            {
                                legacyDSDBDataHelper legacyHelper = ModelDetailList[parentModelDetailListIndex].DSDBDataHlprWorkList.Find(
                                    delegate(legacyDSDBDataHelper legacyItem)
                                    {
                                        // Null helpers in the work list are treated as
                                        // non-matching.
                                        if (legacyItem == null)
                                            return false;
                                        else
                                        {
                                            if (legacyItem.EnvID != strNode.Value)
                                            {
                                                return false;
                                            }
                                            return true;
                                        }
                                    });
                                // A predecessor without a system is passed over, so the scan can
                                // move on to another predecessor.
                                if (legacyHelper != null && legacyHelper.system != null)
                                {
                                    parentSystem = legacyHelper.system;
                                    referenceSolution = legacyHelper.solutionRef;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Data is shared only when a parent's solution reference is known; otherwise no
            // transfer spec is passed.
            if (referenceSolution != null)
            {
                GetCellsToShare(legacyHlpr, dataTransToList, referenceSolution);
            }

            // Remove disable properties component.
            List<DataReference> infoData = DataModelHelper.GetProperty<List<DataReference>>(commandContext, parentSystem, "Components");
            // Drops the elements at positions 3, 4 and 5 and keeps the rest in order. It throws if
            // the parent has fewer than six components.
            infoData.RemoveRange(3, 3);

            try
            {
                // Connection mode is Manual, unlike a root attached through CreateRootSystem,
                // which uses Automatic. The data transfers come from GetCellsToShare.
                legacyHlpr.system = CreateSystemCommand.InvokeAndWait(this.commandContext, legacyHlpr.template, legacyHlpr.systemTemplateName, parentSystem, infoData, dataTransToList, null,
                    (referenceSystem == null) ? PositionType.Beneath : PositionType.ReplaceComponent, referenceSystem ?? parentSystem, ComponentConnectionMode.Manual);
                // Only a successful creation is recorded and renamed.
                LegacyDatabaseSlaveReferenceList.Add(legacyHlpr.system);
                SetProperSystemName(legacyHlpr);
            }
            catch ( System.Exception )
            {
                // A failure is reported as an error message event and is not rethrown, so the walk
                // continues. The helper's system stays as it was before the call.
                string tmpMsg = String.Format("CreateSystem failed for the following system: {0} imported from {1}",
                    legacyHlpr.EnvName, legacyHlpr.LegacyDSDBPath);
                EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, Message.Format("ID_MechanicalError"), "Mechanical", tmpMsg));
            }
            return;
        }
        
        /// <summary>
        /// Matches a helper whose EnvID equals the parent id by ordinal string comparison.
        /// </summary>
        private static bool FindLegacyDsdbDataHelperPredicate(string parentIndex, legacyDSDBDataHelper legacyItem)
        {
            if (legacyItem.EnvID != parentIndex)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Finds the data to transfer from an existing component to the one being added/created
        /// </summary>
        /// <param name="legacyHlpr">legacy database helper</param>
        /// <param name="dataTransToList">List of data reference pairs with the "from" data on the left and 
        /// the "to" data on the right to transfer from existing component to the new one being added</param>
        /// <param name="prevSolutionRef">data reference data from the database helper class</param>
        private void GetCellsToShare(legacyDSDBDataHelper legacyHlpr, List<TransferDataToNewComponentSpec> dataTransToList, DataReference prevSolutionRef)
        {
            // Reads the components of the previous system's solution container.
            ReadOnlyCollection<DataReference> components = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(this.commandContext, prevSolutionRef.Container, false);

            if (components != null)
            {
                // The first component is treated as the engineering data to pass on.
                DataReference engineeringData = ListOperations.TryFirst(components);

                List<List<DataReference>> templateComponents = DataModelHelper.GetProperty<List<List<DataReference>>>(this.commandContext, legacyHlpr.template, "Components");

                // Takes the first entry of the fourth component group in the new template. The
                // template must have at least four groups and the fourth must not be empty.
                DataReference donor = templateComponents[3][0];
                
                // The existing engineering data is on the left and the template component that
                // receives it is on the right.
                dataTransToList.Add(new TransferDataToNewComponentSpec(engineeringData, donor));
            }
        }

        /// <summary>
        /// CreateRootSystem
        /// </summary>
        /// <param name="legacyHlpr"></param>
        /// <param name="legacyRootSystem"></param>
        private bool CreateRootSystem(legacyDSDBDataHelper legacyHlpr, legacyDSDBDataHelper legacyRootSystem)
        {
            // True only when a standalone root system is created successfully. A root attached
            // beneath another root returns false.
            bool bGPCExecuted = false;
            if (legacyRootSystem == null)
            {
                // Looks for the previous root in RootEnvList order that already has a system.
                legacyRootSystem = FindProcessedRoot(legacyHlpr.EnvID);
            }

            if (legacyRootSystem == null)
            {
                // Create root system
                try
                {
                    // The first root, or any root whose previous root has no system, is created
                    // directly from its template.
                    legacyHlpr.system = CreateSystemFromTemplateCommand.InvokeAndWait(this.commandContext, legacyHlpr.template, legacyHlpr.systemTemplateName);
                    LegacyDatabaseMasterReferenceList.Add(legacyHlpr.system);
                    bGPCExecuted = true;

                    SetProperSystemName(legacyHlpr);
                }
                catch (Exception e)
                {
                    // The message warns that environments linked to this root may fail. Like the
                    // other creation failures, it is published and not rethrown.
                    string tmpMsg = String.Format("CreateSystem failed for the following system: {0}, imported from the legacy database: {1} - The failure occured on a root system, so any linked environments may fail to be created or my be created incorrectly. Error: {2}",
                        legacyHlpr.EnvName, legacyHlpr.LegacyDSDBPath, e.Message);
                    EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, Message.Format("ID_MechanicalError"), "Mechanical", tmpMsg));
                }
            }
            else
            {
                // Create non-root system
                List<DataReference> engDataRef = DataModelHelper.GetProperty<List<DataReference>>(commandContext, legacyRootSystem.system, "Components");

                // Only components whose base name contains Engineering, Geometry or Model are
                // shared with the new system beneath the earlier root. For example, a root with
                // Engineering Data, Geometry, Model, Setup and Solution shares the first three.
                engDataRef = engDataRef.Where(x => x.BaseName.Contains("Engineering") || x.BaseName.Contains("Geometry") || x.BaseName.Contains("Model")).ToList();
                try
                {
                    // Placed beneath the earlier root with Automatic connections. The result is
                    // still added to the master list, because it was processed as a root.
                    legacyHlpr.system = CreateSystemCommand.InvokeAndWait(	this.commandContext, legacyHlpr.template, legacyHlpr.systemTemplateName, legacyRootSystem.system, 
                                                                    engDataRef, null, null, PositionType.Beneath, legacyRootSystem.system, ComponentConnectionMode.Automatic);
                    LegacyDatabaseMasterReferenceList.Add(legacyHlpr.system);
                    SetProperSystemName(legacyHlpr);
                }
                catch ( System.Exception)
                {
                    string tmpMsg = String.Format("CreateSystem failed for the following system: {0} imported from {1}",
                        legacyHlpr.EnvName, legacyHlpr.LegacyDSDBPath);
                    EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, Message.Format("ID_MechanicalError"), "Mechanical", tmpMsg));
                }
            }

            return bGPCExecuted;
        }

        /// <summary>
        /// SetProperSystemName
        /// </summary>
        /// <param name="legacyHlpr"></param>
        private void SetProperSystemName(legacyDSDBDataHelper legacyHlpr)
        {
            string displayText = "";
            // When model and environment names are equal ignoring case (two nulls count as equal),
            // the template's default display text is left alone.
            if (String.Equals(legacyHlpr.ModelName, legacyHlpr.EnvName, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            // An empty environment name gives just the model name. Otherwise both are joined, so
            // "Bracket" and "Static" give "Bracket, Static".
            if (String.IsNullOrEmpty(legacyHlpr.EnvName))
            {
                displayText = legacyHlpr.ModelName;
            }
            else
            {
                displayText = legacyHlpr.ModelName + ", " + legacyHlpr.EnvName;
            }

            // Reached when ModelName is null and EnvName is empty; nothing is set.
            if (String.IsNullOrEmpty(displayText))
            {
                return;
            }
            // A failure to set the name is ignored, so naming never stops the import.
            try
            {
                DataModelHelper.SetProperty<string>(commandContext, legacyHlpr.system, "DisplayText", displayText);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// GetSystemTemplate
        /// </summary>
        /// <param name="legacyHlpr"></param>
        /// <param name="SchematicContainer"></param>
        private bool GetSystemTemplate(legacyDSDBDataHelper legacyHlpr, DataContainerReference SchematicContainer)
        {
            // Looks through the schematic's Template references for the name chosen by
            // GetSystemTemplateType.
            IEnumerable<DataReference> templates = ProjectSchematicHelper.GetDataReferencesByType(commandContext, SchematicContainer, "Template");
            foreach (DataReference item in templates)
            {
                // The first template whose name equals the chosen name exactly is used.
                if (item.Name == legacyHlpr.systemTemplateName)
                {
                    legacyHlpr.template = item;
                    return true;
                }
            }
            // When nothing matches, the helper's template is left unchanged.
            return false;
        }

        /// <summary>
        /// GetSystemTemplateType
        /// </summary>
        /// <param name="legacyHlpr"></param>
        private bool GetSystemTemplateType(legacyDSDBDataHelper legacyHlpr)
        {
            // Both legacy type codes must be present. int.Parse throws if either is not an
            // integer.
            if (!String.IsNullOrEmpty(legacyHlpr.AnalysisType) && !String.IsNullOrEmpty(legacyHlpr.PhysicsType))
            {
                legacyHlpr.analysisType = SimulationConstants.GetAnalysisTypeStringFromSimulationSolutionType(int.Parse(legacyHlpr.AnalysisType), int.Parse(legacyHlpr.PhysicsType));
                legacyHlpr.physicsType = SimulationConstants.GetPhysicsTypeStringFromSimulationPhysicsType(int.Parse(legacyHlpr.PhysicsType));

                // A design-assessment analysis is always paired with the Customizable physics
                // type.
                if (legacyHlpr.analysisType == "DesignAssessment" && legacyHlpr.physicsType != "Customizable")
                {
                    legacyHlpr.physicsType = "Customizable";
                }
                // Checked last, so the multiphysics flag overrides any physics type set above,
                // including Customizable.
                if (legacyHlpr.Multiphysics)
                {
                    legacyHlpr.physicsType = "MechanicalMultiphysics";
                }

                // The first registered system class that matches analysis type, physics type and
                // solver sets the template name.
                foreach (TemplatesLoader.SystemClass templates in Addin.SystemHandler.Systems)
                {
                    if (GetLegacyTemplateName(legacyHlpr, templates))
                        return true;
                }
            }
            else //assignment failure means new dsdb
            {
                // Without type codes, the file extension is compared in lower case. So ".MECHDB"
                // is handled like ".mechdb".
                string fileExtension = System.IO.Path.GetExtension(legacyHlpr.LegacyDSDBPath).ToLower();

                if (fileExtension.CompareTo(".dsdb") == 0 ||
                    fileExtension.CompareTo(".mechdat") == 0 || 
                    fileExtension.CompareTo(".mechdb") == 0 )
                {
                    // This branch still returns false even when it sets the name, so the return
                    // value shows only whether a system class matched.
                    legacyHlpr.systemTemplateName = "Mechanical Model";
                }                
            }
            return false;
        }

        /// <summary>
        /// GetLegacyTemplateName
        /// </summary>
        /// <param name="legacyHlpr"></param>
        /// <param name="systemClass"></param>
        private static bool GetLegacyTemplateName(legacyDSDBDataHelper legacyHlpr, TemplatesLoader.SystemClass systemClass)
        {
            if ((systemClass.AnalysisTypeString == legacyHlpr.analysisType) &&
                (systemClass.PhysicsType == legacyHlpr.physicsType))
            {
                // The solver target is lower-cased and its hyphens removed before comparison. So
                // "M-BD" becomes "mbd", which is then mapped to "rbd".
                string solverTargetTmp = legacyHlpr.SolverTarget.ToLower().Replace("-", "");
                if (solverTargetTmp == "mbd")
                {
                    solverTargetTmp = "rbd";
                }
                foreach (string item in systemClass.Solvers)
                {
                    // Each listed solver is compared in lower case with the normalised target. The
                    // first match stores the class Id as the template name.
                    if (String.Compare(item.ToLower(), solverTargetTmp) == 0)
                    {
                        legacyHlpr.systemTemplateName = systemClass.Id;
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Must run before CreateSystem, which reads MasterWorkList and RootEnvList.
        /// </summary>
        public void SortModelDetailList()
        {
            //First, create a list of linked environments that point to their dependents
            //This will provide the entry point necessary to create proper on create traversal logic
            MasterWorkList = BuildRootModelList();
            // Edges must be added after the nodes exist and before roots are computed, because
            // roots are defined by the absence of incoming edges.
            BuildLinkedModelList(MasterWorkList);
            // For environment 2 linking to 1 and environment 3 linking to 2, the edges are 1→2 and
            // 2→3, and the only root is 1.
            RootEnvList = GetRootEnvList(MasterWorkList);
        }

        private ImportLegacyDBHelper.NodeList<string> GetRootEnvList(ImportLegacyDBHelper.Graph<string> masterWorkList)
        {
            // Starts from a clone of all nodes and removes each node found as any node's neighbor,
            // leaving only those with no incoming edge.
            ImportLegacyDBHelper.NodeList<string> tmpNodeListTmp = masterWorkList.Nodes.Clone();
            foreach (ImportLegacyDBHelper.GraphNode<string> item in masterWorkList.Nodes)
            {
                foreach (ImportLegacyDBHelper.Node<string> itemTmp in item.Neighbors)
                {
                    tmpNodeListTmp.Remove(itemTmp);
                }
            }
            return tmpNodeListTmp;
        }

        private void BuildLinkedModelList(ImportLegacyDBHelper.Graph<string> modeldetailWorkList)
        {
            // Covers every helper of every environment, not only the first one of each entry.
            foreach (modelDetail item in ModelDetailList)
            {
                foreach (legacyDSDBDataHelper itemTmp in item.DSDBDataHlprWorkList)
                {
                    foreach (string linkedItem in itemTmp.LinkedEnvironments)
                    {
                        // The edge runs from the linked environment to the environment that lists
                        // it, so data sources come before their consumers.
                        modeldetailWorkList.AddDirectedEdge(linkedItem, itemTmp.EnvID);
                    }
                }
            }
        }
        private ImportLegacyDBHelper.Graph<string> BuildRootModelList()
        {
            // Repeated environment ids become a single node.
            ImportLegacyDBHelper.Graph<string> retNodeList = new ImportLegacyDBHelper.Graph<string>();
            foreach (modelDetail item in ModelDetailList)
            {
                if (!retNodeList.Contains(item.EnvId))
                {
                    retNodeList.AddNode(item.EnvId);
                }
            }
            return retNodeList;
        }
        #region modelDetail class
        /// <summary>
        /// One environment id with its helpers; the helper constructor starts the list with a
        /// single entry.
        /// </summary>
        public class modelDetail : ILegacyModelSortAdapter
        {
            #region private fields
            private string _EnvId;
            private List<legacyDSDBDataHelper> _DSDBDataHlprWorkList; 
            #endregion

            public bool HasEngineeringData 
            {
                // Looks only at the first helper and throws if the work list is empty.
                get { return (this.DSDBDataHlprWorkList[0].edContainerRef != DataContainerReference.Null); }
            }

            public modelDetail ModelDetail
            {
                // Returns the instance itself.
                get { return this; }
            }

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
                // The list starts empty and non-null, so callers can add to it at once.
                DSDBDataHlprWorkList = new List<legacyDSDBDataHelper>();
            }

            public modelDetail(string envId)
                : this()
            {
                EnvId = envId;
            }

            public modelDetail(string envId, legacyDSDBDataHelper dsdbWorkList)
                : this()
            {
                EnvId = envId;
                // Replaces the list created by the chained constructor, leaving exactly the one
                // given helper.
                DSDBDataHlprWorkList = new List<legacyDSDBDataHelper>();
                DSDBDataHlprWorkList.Add(dsdbWorkList);
            }
        } 
        #endregion
    }
}
