/*
 * Entry class for the meshing GUI add-in, plus static helpers used by its operations. On load it
 * loads translations, hooks the view coordinate map change event and registers a
 * CoreAddinEventHandler with the event manager. Unload removes both, using the shared static
 * handler field. The file-dialog helpers keep, per import kind, the last folder and filter index
 * under a registry key: they read them before showing the dialog and write them back once a file
 * is chosen. Cell predicates classify system types by their physics, analysis and solver strings,
 * and UpdateCellIdProperties keeps a cell ID cache and model source IDs in step with the schematic
 * view whenever its coordinate map changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Meshing.Core;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.Core.Commands;
using Melmedex.Utilities.Registry;
using System.IO;

using Melmedex.Meshing.Core.Commands;
using Melmedex.UI.Toolkit;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using static Melmedex.Meshing.Core.Addin;

using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Locale;

namespace Melmedex.Meshing.GUI
{
    /// <summary>
    /// Represents the ICEngine mechanical addin
    /// </summary>

    public class Addin : AddinBase, IDefineGui
    {

     

        /// <summary>
        /// Created in Load and used again in Unload, so the instance that was subscribed is the one
        /// unsubscribed; it is null until Load runs.
        /// </summary>
        private static CoreAddinEventHandler _coreAddinEvtHandler;

        #region Local functions

        #region File Dialog

        /// <summary>
        /// Reads the filter index saved for the given dialog kind from the LastExtensionIndex
        /// subkey. Any failure falls through to 0, such as a missing key or a value int.Parse
        /// rejects: a stored "2" gives 2, and "abc" gives 0.
        /// </summary>
        internal static int GetLastExtensionIndex(string type)
        {
            RegistryKey mechanicalKey = null;
            RegistryKey valuesKey = null;
            try
            {
                mechanicalKey = Registry.OpenKey("Mechanical");
                valuesKey = mechanicalKey.OpenSubKey("LastExtensionIndex");
                string index = valuesKey.GetStringValue(type);
                return int.Parse(index);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Closed inner to outer whether the read worked or not; either may still be null
                // if opening failed before it was assigned.
                if (valuesKey != null) valuesKey.Close();
                if (mechanicalKey != null) mechanicalKey.Close();
            }
            return 0;
        }


        /// <summary>
        /// Stores the index as text, creating the key and subkey when needed, then saves;
        /// GetLastExtensionIndex parses it back. Any exception is swallowed, so the caller never
        /// sees a failed write.
        /// </summary>
        internal static void SetLastExtensionIndex(string type, int index)
        {
            try
            {
                RegistryKey mechanicalKey = Registry.CreateKey("Mechanical");
                RegistryKey valuesKey = mechanicalKey.CreateSubKey("LastExtensionIndex");
                valuesKey.SetValue(type, index.ToString());
                valuesKey.Close();

                mechanicalKey.Close();
                // Save is the last step, so an exception in any earlier step skips it.
                Registry.Save();
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Same pattern as SetLastExtensionIndex, but under the LastOpenedFolders subkey and
        /// storing the folder path as given.
        /// </summary>
        internal static void SetLastOpenedFolder(string type, string folder)
        {
            try
            {
                RegistryKey mechanicalKey = Registry.CreateKey("Mechanical");
                RegistryKey valuesKey = mechanicalKey.CreateSubKey("LastOpenedFolders");
                valuesKey.SetValue(type, folder);
                valuesKey.Close();
                mechanicalKey.Close();
                Registry.Save();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the stored folder for the dialog kind, or an empty string when the key, subkey
        /// or value cannot be read. That empty string is then passed to the file dialog as its
        /// starting folder.
        /// </summary>
        internal static string GetLastOpenedFolder(string type)
        {
            RegistryKey mechanicalKey = null;
            RegistryKey valuesKey = null;
            try
            {
                mechanicalKey = Registry.OpenKey("Mechanical");
                valuesKey = mechanicalKey.OpenSubKey("LastOpenedFolders");
                string folder = valuesKey.GetStringValue(type);
                return folder;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (valuesKey != null) valuesKey.Close();
                if (mechanicalKey != null) mechanicalKey.Close();
            }
            return "";
        }

        #endregion

        /// <summary>
        /// Maps a file's last extension, lower-cased, to a mesh format. For example, "grid.msh.gz"
        /// has extension ".gz" and maps to FluentMesh, ".CFX" matches ".cfx", and a name with no
        /// extension yields "" and falls to CommonMesh. A null or empty path makes the FileInfo
        /// constructor throw.
        /// </summary>
        internal static MeshFileType GetMeshTypeByExtension(string file)
        {
            FileInfo fi = new FileInfo(file);
            switch( fi.Extension.ToLower())
            {
                case ".gtm":
                case ".cfx":
                    return MeshFileType.CFXMesh;
                case ".cfx5":
                    return MeshFileType.CFXSOLVEDMesh;
                case ".cas":
                case ".msh":
                case ".gz":
                    return MeshFileType.FluentMesh;
                case ".poly":
                case ".neu":
                    return MeshFileType.POLYFLOWMesh;
                default:
                    return MeshFileType.CommonMesh;
            }
        }

        /// <summary>
        /// Opens the open file dialog for ImportMesh (used in Mechanical Meshing tool)
        /// </summary>
        internal static Melmedex.UI.Toolkit.DialogResult ShowOpenFileDialogForImportMeshSelection(
                                      Melmedex.UI.Toolkit.Window parent, out string filePath, out int selectedFilterIndex)
        {
            // The previous filter index and folder for this kind seed the dialog; selectedFilter
            // is also the out argument, so afterwards it holds the user's choice.
            int selectedFilter = GetLastExtensionIndex("ImportMesh");
            string lastFolder = GetLastOpenedFolder("ImportMesh");
            DialogResult retVal = FileDialog.ShowOpenDialog(parent,
                                             lastFolder, StaticGUIStrings.sc_SelectionFilterImportMeshFiles,
                                             selectedFilter, out filePath, out selectedFilter);
            // output the selectedFilterIndex to the function to detect the input file format
            selectedFilterIndex = selectedFilter;
            // The Set helpers swallow their own failures, so this catch covers
            // Path.GetDirectoryName, which can throw on a malformed path.
            try
            {
                // The dialog result is not checked here: any non-empty path is enough to save the
                // folder and filter for next time.
                if (!string.IsNullOrEmpty(filePath))
                {
                    lastFolder = System.IO.Path.GetDirectoryName(filePath);
                    SetLastOpenedFolder("ImportMesh", lastFolder);
                    SetLastExtensionIndex("ImportMesh", selectedFilter);
                }
            }
            catch(Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Opens the open file dialog for CFXMesh
        /// </summary>
        internal static Melmedex.UI.Toolkit.DialogResult ShowOpenFileDialogForImportCFXMeshSelection(
                                      Melmedex.UI.Toolkit.Window parent, out string filePath, out int selectedFilterIndex)
        {
            // Same flow as the ImportMesh dialog, but with its own filter string and its own saved
            // folder and index under the ImportCFXMesh value name.
            int selectedFilter = GetLastExtensionIndex("ImportCFXMesh");
            string lastFolder = GetLastOpenedFolder("ImportCFXMesh");
            DialogResult retVal = FileDialog.ShowOpenDialog(parent,
                                             lastFolder, StaticGUIStrings.sc_SelectionFilterImportCFXMeshFiles,
                                             selectedFilter, out filePath, out selectedFilter);
            // output the selectedFilterIndex to the function to detect the input file format
            selectedFilterIndex = selectedFilter;
            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    lastFolder = System.IO.Path.GetDirectoryName(filePath);
                    SetLastOpenedFolder("ImportCFXMesh", lastFolder);
                    SetLastExtensionIndex("ImportCFXMesh", selectedFilter);
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Opens the open file dialog for Fluent
        /// </summary>
        internal static Melmedex.UI.Toolkit.DialogResult ShowOpenFileDialogForImportFluentMeshSelection(
                                      Melmedex.UI.Toolkit.Window parent, out string filePath, out int selectedFilterIndex)
        {
            // Same flow again, keyed by the ImportFluentMesh value name.
            int selectedFilter = GetLastExtensionIndex("ImportFluentMesh");
            string lastFolder = GetLastOpenedFolder("ImportFluentMesh");
            DialogResult retVal = FileDialog.ShowOpenDialog(parent,
                                             lastFolder, StaticGUIStrings.sc_SelectionFilterImportFluentMeshFiles,
                                             selectedFilter, out filePath, out selectedFilter);
            // output the selectedFilterIndex to the function to detect the input file format
            selectedFilterIndex = selectedFilter;
            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    lastFolder = System.IO.Path.GetDirectoryName(filePath);
                    SetLastOpenedFolder("ImportFluentMesh", lastFolder);
                    SetLastExtensionIndex("ImportFluentMesh", selectedFilter);
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Opens the open file dialog for Polyflow Mesh
        /// </summary>
        internal static Melmedex.UI.Toolkit.DialogResult ShowOpenFileDialogForImportPolyflowMeshSelection(
                                      Melmedex.UI.Toolkit.Window parent, out string filePath, out int selectedFilterIndex)
        {
            // Same flow again, keyed by the ImportPolyflowMesh value name.
            int selectedFilter = GetLastExtensionIndex("ImportPolyflowMesh");
            string lastFolder = GetLastOpenedFolder("ImportPolyflowMesh");
            DialogResult retVal = FileDialog.ShowOpenDialog(parent,
                                             lastFolder, StaticGUIStrings.sc_SelectionFilterImportPolyflowMeshFiles,
                                             selectedFilter, out filePath, out selectedFilter);
            // output the selectedFilterIndex to the function to detect the input file format
            selectedFilterIndex = selectedFilter;
            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    lastFolder = System.IO.Path.GetDirectoryName(filePath);
                    SetLastOpenedFolder("ImportPolyflowMesh", lastFolder);
                    SetLastExtensionIndex("ImportPolyflowMesh", selectedFilter);
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// True when PhysicsType is one of three exact, case-sensitive strings and the upper-cased
        /// SolverType is one of four. So PhysicsType "Fluids" with SolverType "Cfx" passes, while
        /// PhysicsType "fluids" does not. Any exception, for example a null SolverType, is logged
        /// and the result stays false.
        /// </summary>
        internal static bool IsMeshCell(SystemTypeObject systemTypeObject)
        {
            bool isMeshCell = false;
            try
            {
                if (systemTypeObject.PhysicsType == "Any" || systemTypeObject.PhysicsType == "Fluids" ||
                    systemTypeObject.PhysicsType == "ImportedFluids")
                {
                    string solver = systemTypeObject.SolverType.ToUpperInvariant();
                    if (solver == "ANY" || solver == "CFX" || solver == "FLUENT" ||
                        solver == "POLYFLOW")
                    {
                        isMeshCell = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return isMeshCell;
        }

        /// <summary>
        /// Stricter than IsMeshCell: "ImportedFluids" is not accepted, AnalysisType must be "Any",
        /// and SolverType must equal "FLUENT" exactly, so "Fluent" fails.
        /// </summary>
        internal static bool IsFluentMeshCell(SystemTypeObject systemTypeObject)
        {
            bool isMeshCell = false;
            try
            {
                if (systemTypeObject.PhysicsType == "Any" || systemTypeObject.PhysicsType == "Fluids")
                {
                    if (systemTypeObject.AnalysisType == "Any" && systemTypeObject.SolverType == "FLUENT")
                    {
                        isMeshCell = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return isMeshCell;
        }

        /// <summary>
        /// Accepts any analysis type; the solver comparison is case-sensitive, unlike in IsMeshCell
        /// and IsPolyflowMeshCell.
        /// </summary>
        internal static bool IsCFXMeshCell(SystemTypeObject systemTypeObject)
        {
            bool isMeshCell = false;
            try
            {
                if (systemTypeObject.PhysicsType == "Any" || systemTypeObject.PhysicsType == "Fluids")
                {
                    if (systemTypeObject.SolverType == "CFX")
                    {
                        isMeshCell = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return isMeshCell;
        }

        /// <summary>
        /// Accepts the same three physics types as IsMeshCell, requires AnalysisType "Any" and
        /// compares the solver case-insensitively, so "Polyflow" matches.
        /// </summary>
        internal static bool IsPolyflowMeshCell(SystemTypeObject systemTypeObject)
        {
            bool isMeshCell = false;
            try
            {
                if (systemTypeObject.PhysicsType == "Any" || systemTypeObject.PhysicsType == "Fluids" ||
                    systemTypeObject.PhysicsType == "ImportedFluids")
                {
                    if (systemTypeObject.AnalysisType == "Any" && 
                        systemTypeObject.SolverType.ToUpperInvariant() == "POLYFLOW")
                    {
                        isMeshCell = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return isMeshCell;
        }

        /// <summary>
        /// Scans the view's selected containers in order and returns the first whose type is
        /// exactly the SimulationModel type string, or null when none match. An exception on one
        /// container is logged and the scan moves on.
        /// </summary>
        internal static DataContainerReference GetModelDataContainer(Melmedex.UI.Views.View view, IReadDataModel project)
        {
            foreach (DataContainerReference dc in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dc) == "Melmedex.Meshing.Core.Addin:SimulationModel")
                    {
                        return dc;
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Brings the cell ID cache in line with the IDs shown in the schematic view, then
        /// refreshes model source IDs. With dcr null, every SimulationModel container has its
        /// sources updated; otherwise only the one equal to dcr is updated.
        /// </summary>
        internal static void UpdateCellIdProperties(IProtectedContext context, ProjectSchematicView view, DataContainerReference dcr)
        {
            // Callers may pass a view cast with as; a null view leaves the cache, the sources and
            // the caption untouched.
            if (view == null) return;

            // list of all geometryDCR. For each geometry, we want just update the model once. Now we might update
            // the geometry of a mesh twice if both transient and steady exist
            HashSet<DataContainerReference> allGeoms = new HashSet<DataContainerReference>();
            foreach (DataContainerReference container in context.Project.GetContainers())
            {
                string containerType = context.Project.GetContainerType(container);
                // This is a substring match on the core add-in type prefix, so every meshing
                // container type qualifies, not only SimulationModel.
                if (!string.IsNullOrEmpty(containerType) && containerType.Contains("Melmedex.Meshing.Core.Addin"))
                {
                    if (containerType.Contains("Melmedex.Meshing.Core.Addin:SimulationModel"))
                    {
                        allGeoms.Add(container);
                    }
                    // An empty ID means the container has no ID in this view, and its cache entry
                    // is left as it is.
                    string idInMelmedex = UIHelpers.GetIdForContainer(view, container);
                    if (!string.IsNullOrEmpty(idInMelmedex))
                    {
                        // Whether the ID was cached is read before ChangeCellIdInWB1 runs. That
                        // call's result decides whether the cache is touched at all, and the
                        // earlier read chooses between adding and changing the entry.
                        bool systemIdIsCached = CellUIDisplayHelper.CellIDExists(container);
                        bool systemBelongsToWB1 = CellUIDisplayHelper.ChangeCellIdInWB1(context, container, idInMelmedex);
                        if (systemBelongsToWB1)
                        {
                            if (!systemIdIsCached)
                            {
                                CellUIDisplayHelper.AddCellID(container, idInMelmedex);
                            }
                            else
                            {
                                CellUIDisplayHelper.ChangeCellID(container, idInMelmedex);
                            }
                        }
                    }
                }
            }

            //update each unique geometryDCR
            foreach (DataContainerReference geom in allGeoms)
            {
                if ((dcr == null) || (dcr == geom))
                {
                    ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(context, geom);
                }
            }

            // Called once after all containers are handled, with dcr as given, which may be null.
            CellUIDisplayHelper.UpdateSystemCaption(context, dcr);
        }

        /// <summary>
        /// Determines if a context button for transfer mesh should be visible
        /// </summary>
        internal static bool HasAnyOutGoingConnections(DataObjectContainer containerModel, string[] arrAllowedTransfers)
        {
            // Without a generated-mesh object, or with an empty transfer map, there is nothing
            // outgoing and the result is false.
            GeneratedMeshDataObject dataObject = GetDataObject<GeneratedMeshDataObject>(containerModel);
            if (dataObject == null)
                return false;
            var transfers = dataObject.transferDataMap;
            if (transfers.Count == 0)
                return false;
            bool foundSupportedTransfer = false;
            // Returns true as soon as one transfer key is absent from arrAllowedTransfers. Keys
            // {"A","B"} with allowed {"A"} give true at "B". Any key at all gives true when the
            // allowed array is empty.
            foreach (string var in transfers.Keys)
            {
                // for each transfer, check if it is one of the allowed ones
                // if not one of allowedTransfers, no connections should exist
                foundSupportedTransfer = false;
                foreach (string allowedTransfer in arrAllowedTransfers)
                {
                    if (allowedTransfer == var)
                    {
                        foundSupportedTransfer = true;
                        break;
                    }
                }
                if (!foundSupportedTransfer)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the outgoing component type of the generated mesh transfers
        /// </summary>
        internal static int getOutgoingComponentIdx(DataObjectContainer containerModel, string[] arrAllowedTransfers)
        {
            int res = 0;
            GeneratedMeshDataObject dataObject = GetDataObject<GeneratedMeshDataObject>(containerModel);
            // 0 also covers a missing data object or an empty transfer map.
            if (dataObject == null)
                return 0;
            var transfers = dataObject.transferDataMap;
            if (transfers.Count == 0)
                return 0;
            // The result depends only on the transfer keys, read in the map's enumeration order. A
            // "FluentMesh" key returns 1 and a "POLYFLOWMesh" key returns 3 at once. "CMDBMesh"
            // sets 2 and only leaves the inner loop, so a later key of the other two still
            // overrides it. Keys {"CMDBMesh","FluentMesh"} give 1, and {"CMDBMesh"} alone gives 2.
            // With an empty arrAllowedTransfers the inner loop never runs and the result is 0.
            foreach (string var in transfers.Keys)
            {
                foreach (string allowedTransfer in arrAllowedTransfers)
                {
                    if (var == "FluentMesh" )
                    {
                        res = 1;
                        return res;
                    }
                    else if (var == "CMDBMesh")
                    {
                        res = 2;
                        break;
                    }
                    else if (var == "POLYFLOWMesh")
                    {
                        res = 3;
                        return res;
                    }
                }
            }
            return res;
        }

        internal static bool ParameterValueRefreshPending(IProtectedContext context, DataContainerReference container)
        {
                // True only for exactly the ParameterValueNeedsRefresh state; every other state
                // gives false.
                return StateHelper.GetCellState(context, container) == State.ParameterValueNeedsRefresh;
        }

        /// <summary>
        /// The container's first data object of the type, as the core add-in finds it.
        /// </summary>
        internal static ObjectType GetDataObject<ObjectType>(DataObjectContainer container) where ObjectType : DataObject
        {
            return Melmedex.Meshing.Core.Addin.GetDataObject<ObjectType>(container);
        }

        #endregion
        /// <summary>
        /// Returns the icon of the System associated to the given associated Mesh Cell
        /// </summary>
        public static string GetSystemIcon(Melmedex.UI.GuiInformationContext guiInformation)
        {
            // Only the first component selection is read, so at least one component must be
            // selected for Items[0] to exist.
            var comSelections = guiInformation.View.GetSelection<IComponentSelection>();

            // All ComponentSelections are of same kind for the same selected SystemTemplate
            var sysComSelection = comSelections.Items[0];
            // Each property maps to a list, and only the first value of each list is used below.
            Dictionary<string, List<string>> sysInfo = sysComSelection.GetSystemProperties();

            // If any of the three properties is missing, no template is searched and the result is
            // an empty string.
            if (sysInfo.ContainsKey("PhysicsType") &&
                sysInfo.ContainsKey("AnalysisType") &&
                sysInfo.ContainsKey("SolverType"))
            {
                string physicsType = sysInfo["PhysicsType"][0];
                string analysisType = sysInfo["AnalysisType"][0];
                string solverType = sysInfo["SolverType"][0];

                // The explicit cast requires the query context to be an IExecutionContext;
                // otherwise it throws InvalidCastException.
                IEnumerable<Melmedex.Core.Addins.SystemTemplateRecord> templateRecords = ((IExecutionContext)guiInformation.QueryContext).Session.
                                                                                                    TemplateRepository.SystemTemplates;

                // Check for new system template attributes
                foreach (Melmedex.Core.Addins.SystemTemplateRecord record in templateRecords)
                {
                    // Templates lacking any of the three attributes are skipped. The first
                    // template whose three values all equal the selection's values wins, and its
                    // Image string is returned.
                    if (record.Attributes.ContainsKey("PhysicsType") &&
                        record.Attributes.ContainsKey("AnalysisType") &&
                        record.Attributes.ContainsKey("SolverType"))
                    {
                        if(record.Attributes["PhysicsType"].Equals(physicsType)  &&
                            record.Attributes["AnalysisType"].Equals(analysisType)  &&
                            record.Attributes["SolverType"].Equals(solverType) )
                        {
                            return record.Image;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// In this function, we verify that all the upstream containers of all downstreamContainers can be refereshed.  
        ///We do this since several systems may depend on one container so we should verify they're all valid beofre 
        ///calling refresh since refreshing components are considered to be state machines and changing states is subject to the needsRefresh validation.  
        /// </summary>
        internal static void VerifyUpstreamContainerStatesValidForRefreshForMultipleDownstreamContainers(IProtectedContext context, List<DataContainerReference> downstreamContainers)
        {
            // Downstream containers are checked in list order; the first failure ends the loop, so
            // later containers are not verified.
            foreach (DataContainerReference downstreamContainer in downstreamContainers)
            {
                var modifiedUpstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, downstreamContainer);

                try
                {
                    // Only AddinUserException is converted, and the original is kept as the inner
                    // exception; other exceptions propagate unchanged.
                    RefreshHelper.VerifyUpstreamContainerStatesValidForRefresh(context, modifiedUpstreamContainers, null);
                }
                catch (AddinUserException aex)
                {
                    //translate to UserReadableFailureException, while overriding visibiliyt
                    throw new UserReadableFailureException(aex.Message, aex).OverrideVisibility(MessageType.Error);
                }

            }

        }

        public override void Load(AddinLoadContext context)
        {
            try
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Meshing.GUI: Load Started");
                TranslationFile.LoadTranslation("Addins/Meshing");
                FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
                // With this handler, every coordinate map change calls UpdateCellIdProperties;
                // Unload removes it.
                frameworkEvents.UIEvents.ViewCoordinateMapChanged += new EventHandler<FrameworkEventArgs>(UIEvents_ViewCoordinateMapChanged);
                // The handler's constructor also subscribes it to ContainerDeleted, so creating it
                // is enough for deleted containers to leave the cell ID cache.
                _coreAddinEvtHandler = new CoreAddinEventHandler();
                // Registered as an observer so that its IsMatch and Receive see framework events.
                EventManager.FrameworkInstance.Subscribe((IEventObserver)_coreAddinEvtHandler);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Meshing.GUI: Load Finished");
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                // Rethrown after logging, so a failed load still reaches the host.
                throw;
            }
        }

        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Meshing.GUI: Unload Started");
                // Uses the static handler created in Load.
                EventManager.FrameworkInstance.Unsubscribe((IEventObserver)_coreAddinEvtHandler);
                // Removing a newly built delegate works because delegate equality compares target
                // and method, and both match the delegate added in Load.
                FrameworkEvents.Instance.UIEvents.ViewCoordinateMapChanged -= new EventHandler<FrameworkEventArgs>(UIEvents_ViewCoordinateMapChanged);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Meshing.GUI: Unload Finished");
            }
            catch (Exception ex)
            {
                // Errors during unload are logged and not rethrown, unlike in Load.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        void IDefineGui.Load(Melmedex.UI.GuiDefineContext context)
        {
            // Registers the assembly's GUI items and the Images folder under the add-ins base
            // directory.
            context.RegisterAllFromExecutingAssembly();
            string imageDirectory = System.IO.Path.Combine(PathHelper.AddinsBaseDirectory, "Images");
            context.RegisterImageDirectory(imageDirectory);
            // Registers DisplayICEngineMeshDialogOperation as the property edit action for the
            // "MechanicalSystemType" and "ICEngineMeshSettings" names.
            Melmedex.UI.PropertyEditActionRegistry.RegisterAction("MechanicalSystemType", "ICEngineMeshSettings", typeof(DisplayICEngineMeshDialogOperation),
                                                               (Melmedex.UI.PropertyEditActionRegistry.ActivationMode)32);
        }

        private void UIEvents_ViewCoordinateMapChanged(object sender, FrameworkEventArgs e)
        {
            // Events carrying other information types are ignored. A view that is not a
            // ProjectSchematicView becomes null through the as cast, and UpdateCellIdProperties
            // then does nothing. Passing a null dcr makes it update every model container's
            // sources.
            Melmedex.UI.ViewCoordinateMapChangedEvent mapChangedEvent = e.EventInformation as Melmedex.UI.ViewCoordinateMapChangedEvent;
            if (mapChangedEvent != null)
            {
                UpdateCellIdProperties(CurrentContext.AsCommandContext, mapChangedEvent.View as ProjectSchematicView, null);
            }
        }

        internal static void RemoveContainerFromIdCache(ProtectedContainerAccessor pc)
        {
            // Looks up the cached entry by the deleted container's name and removes it; a name
            // with no cached container changes nothing. This is reached from
            // CoreAddinEventHandler's ContainerDeleted handler.
            DataContainerReference containerRef = CellUIDisplayHelper.GetContainerRefForCellID(pc.GetName());
            if (containerRef != null)
            {
                CellUIDisplayHelper.RemoveCellID(containerRef);
            }
        }
    }
}
