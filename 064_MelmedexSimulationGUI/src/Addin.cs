/*
 * Acts as the simulation GUI add-in. It hooks framework UI events and a core event handler on
 * Load, undoes them on Unload, and registers the assembly's GUI definitions and image folder
 * through IDefineGui. Static helpers classify the current schematic selection by comparing
 * container type strings, and they store the last folder and filter index of the import dialog in
 * the registry. They also keep the cell id cache in line with the schematic layout. View-layout
 * changes drive UpdateCellIdProperties, selection changes register property translators, and
 * context-menu events add design-assessment entries built from the menu data created in Load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.Utilities.Registry;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// The framework lifecycle (Load/Unload) and the GUI definition hook (IDefineGui.Load) are both
    /// on this class. Most helpers are static, so commands and event handlers can call them without
    /// holding an instance.
    /// </summary>
    public class Addin : AddinBase, IDefineGui
    {
        #region constructor

        /// <summary>
        /// Does nothing beyond the base constructor. All setup happens in Load, so handlers and
        /// menu data exist only once the framework has loaded the add-in.
        /// </summary>
        public Addin()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// Created in Load and subscribed to the framework event registry. Unload reads it back to
        /// unsubscribe and detach, so Unload relies on Load having got past that step.
        /// </summary>
        private static CoreAddinEventHandler _coreAddinEvtHandler;
        /// <summary>
        /// Set to true only at the end of IDefineGui.Load, after GUI definitions and the image
        /// directory are registered. Nothing in this class sets it back to false.
        /// </summary>
        private static bool _hasInitialized = false;

        /// <summary>
        /// Read-only access for other code that needs to know whether GUI registration has
        /// finished.
        /// </summary>
        internal static bool HasInitialized
        {
            get { return _hasInitialized; }
        }

        #region colloborative edit

        /// <summary>
        /// Created lazily on the first single-component selection and then reused for every
        /// solution container it is registered against.
        /// </summary>
        SimulationSolutionSettingsEntityPropertyTranslator propertyTranslator = null;

        /// <summary>
        /// Same lazy pattern as propertyTranslator, but it is registered against setup containers
        /// instead of solution containers.
        /// </summary>
        DesignAssessmentSetupSettingsEntityPropertyTranslator designAssessmentPropertyTranslator = null;

        /// <summary>
        /// Stays null until Load builds it, so readers before Load get null.
        /// </summary>
        internal static DesignAssessmentContextMenuData _designAssessmentMenuData = null;
        /// <summary>
        /// Read-only accessor for the menu data built in Load.
        /// </summary>
        internal static DesignAssessmentContextMenuData DesignAssessmentContextMenuData
        {
            get { return _designAssessmentMenuData; }
        }

        #region helper methods

        /// <summary>
        /// Reads the filter index stored for a dialog type under the LastExtensionIndex subkey and
        /// parses it as an integer. A missing key, a missing value or non-numeric text all land in
        /// the catch and give 0. For example, a stored "2" returns 2 and a stored "abc" returns 0.
        /// </summary>
        internal static int GetLastExtensionIndex(string type)
        {
            RegistryKey rkMechanical = null;
            RegistryKey rkIndices = null;
            try
            {
                string sExtensionIndex = String.Empty;
                // Any exception from opening the key or subkey, or from reading the value, skips
                // to the catch. Control then falls through to the final return of 0.
                rkMechanical = Registry.OpenKey("Mechanical");
                rkIndices = rkMechanical.OpenSubKey("LastExtensionIndex");

                sExtensionIndex = rkIndices.GetStringValue(type);

                // Int32.Parse throws on empty or non-numeric text, which is routed to the catch
                // like a missing key.
                return Int32.Parse(sExtensionIndex);
            }
            catch (Exception) { }
            finally
            {
                // Closed in reverse order of opening. The null checks cover a failure part way
                // through, when only the outer key was opened.
                if (rkIndices != null) rkIndices.Close();
                if (rkMechanical != null) rkMechanical.Close();
            }
            // Reached only when the try block threw, since the successful path returns from inside
            // it.
            return 0;
        }

        /// <summary>
        /// Writes the filter index as text, so GetLastExtensionIndex can parse it back, and then
        /// saves the registry. Exceptions are caught and dropped, so the caller gets no signal
        /// either way.
        /// </summary>
        internal static void SetLastExtensionIndex(string type, int index)
        {
            try
            {
                RegistryKey rkMechanical = Registry.CreateKey("Mechanical");
                RegistryKey rkIndices = rkMechanical.CreateSubKey("LastExtensionIndex");

                // Stored as a decimal string. For example, index 3 is written as "3" and read back
                // by Int32.Parse as 3.
                rkIndices.SetValue(type, index.ToString());
                rkIndices.Close();
                rkMechanical.Close();
                // Save runs after both keys are closed, persisting the value for the next session.
                Registry.Save();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Folder counterpart of SetLastExtensionIndex, writing under the LastOpenedFolders subkey
        /// with the same swallow-all error handling.
        /// </summary>
        internal static void SetLastOpenedFolder(string type, string folder)
        {
            try
            {
                RegistryKey rkMechanical = Registry.CreateKey("Mechanical");
                RegistryKey rkLastOpenedFolders = rkMechanical.CreateSubKey("LastOpenedFolders");

                rkLastOpenedFolders.SetValue(type, folder);
                rkLastOpenedFolders.Close();
                rkMechanical.Close();
                Registry.Save();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the stored folder for the dialog type, or "" when the key, subkey or value
        /// cannot be read. The finally block closes whatever was opened.
        /// </summary>
        internal static string GetLastOpenedFolder(string type)
        {
            RegistryKey rkMechanical = null;
            RegistryKey rkLastOpenedFolders = null;
            try
            {
                string sFolder = String.Empty;
                rkMechanical = Registry.OpenKey("Mechanical");
                rkLastOpenedFolders = rkMechanical.OpenSubKey("LastOpenedFolders");

                sFolder = rkLastOpenedFolders.GetStringValue(type);
                return sFolder;
            }
            catch (Exception) { }
            finally
            {
                if (rkLastOpenedFolders != null) rkLastOpenedFolders.Close();
                if (rkMechanical != null) rkMechanical.Close();
            }
            // Reached only after an exception. The empty string is handed to the file dialog as
            // its starting folder.
            return "";
        }

        /// <summary>
        /// Opens the import dialog for external load files, seeded with the folder and filter index
        /// last stored under "ImportExternalLoad". When a path comes back, its directory and the
        /// filter the user ended on are written back, so the next call starts there. The dialog
        /// result is returned unchanged and callers act on it.
        /// </summary>
        internal static DialogResult ShowOpenFileDialogForImportExternalLoadSelection(Window parent, out String filePath)
        {
            int iExtIndex = GetLastExtensionIndex("ImportExternalLoad");
            string sFolder = GetLastOpenedFolder("ImportExternalLoad");

            // iExtIndex goes in as the starting filter and is overwritten through the out
            // parameter with the filter the dialog reports.
            DialogResult rc = FileDialog.ShowOpenDialog(parent, sFolder, StaticGUIStrings.sc_SelectionFilterImportExternalLoadFiles, iExtIndex, out filePath, out iExtIndex);

            try
            {
                // A null or empty path skips the update, so the stored folder and index keep their
                // previous values.
                if (!String.IsNullOrEmpty(filePath))
                {
                    // The directory of the chosen file is stored, not the file itself. For
                    // example, "D:\loads\case1.txt" stores "D:\loads".
                    sFolder = Path.GetDirectoryName(filePath);
                    SetLastOpenedFolder("ImportExternalLoad", sFolder);
                    SetLastExtensionIndex("ImportExternalLoad", iExtIndex);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from deriving or storing the folder are traced, not rethrown, so the
                // dialog result still reaches the caller.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }

            return rc;
        }

        /// <summary>
        /// Determines whether [is simulation model container selected] [the specified view].
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns>
        ///     <c>true</c> if [is simulation model container selected] [the specified view]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsSimulationModelContainerSelected(View view, IReadDataModel project)
        {
            // The Is…Selected and Get…Container helpers share one pattern. They walk the view's
            // selected data container references and compare each container's type string with a
            // fully qualified "namespace:type" name, stopping at the first match. An item whose
            // type lookup throws is traced and skipped, so it does not hide a later match. An
            // empty selection gives false or null.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    // Exact, case-sensitive equality, unlike the Contains checks in
                    // UpdateCellIdProperties. Only this precise type string counts.
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Same scan as IsSimulationModelContainerSelected, but for the enhanced model type string.
        /// Because equality is exact, a plain model container does not satisfy this check, and an
        /// enhanced model does not satisfy the plain one.
        /// </summary>
        internal static bool IsSimulationEnhancedModelContainerSelected(View view, IReadDataModel project)
        {
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel")
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is simulation setup container selected] [the specified view].
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns>
        ///     <c>true</c> if [is simulation setup container selected] [the specified view]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsSimulationSetupContainerSelected(View view, IReadDataModel project)
        {
            // Same selection scan, matching only setup containers.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is simulation solution container selected] [the specified view].
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns>
        ///     <c>true</c> if [is simulation solution container selected] [the specified view]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsSimulationSolutionContainerSelected(View view, IReadDataModel project)
        {
            // Same selection scan, matching only solution containers.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is simulation results container selected] [the specified view].
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns>
        ///     <c>true</c> if [is simulation results container selected] [the specified view]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsSimulationResultsContainerSelected(View view, IReadDataModel project)
        {
            // Same selection scan, matching only results containers. GetResultDataContainer below
            // returns the matching reference instead of a flag.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationResults")
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the result data container.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        internal static DataContainerReference GetResultDataContainer(View view, IReadDataModel project)
        {
            // Returns the first selected results container in selection order, or null when none
            // matches. With several results containers selected, only the first is returned.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationResults")
                    {
                        return dcr;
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
        /// Gets the solution data container.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        internal static DataContainerReference GetSolutionDataContainer(View view, IReadDataModel project)
        {
            // Reference-returning twin of IsSimulationSolutionContainerSelected. It gives null
            // when no solution container is selected.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                    {
                        return dcr;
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
        /// Gets the model container.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        internal static DataContainerReference GetModelDataContainer(View view, IReadDataModel project)
        {
            // Reference-returning twin of IsSimulationModelContainerSelected. It gives null when
            // no model container is selected.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                    {
                        return dcr;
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
        /// Gets the enhanced model container.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        internal static DataContainerReference GetEnhancedModelContainer(View view, IReadDataModel project)
        {
            // Reference-returning twin of IsSimulationEnhancedModelContainerSelected. It gives
            // null when none is selected.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel")
                    {
                        return dcr;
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
        /// Gets the setup data container.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        internal static DataContainerReference GetSetupDataContainer(View view, IReadDataModel project)
        {
            // Reference-returning twin of IsSimulationSetupContainerSelected. It gives null when
            // none is selected.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                    {
                        return dcr;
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
        /// Determines whether [is geometry container selected] [the specified view].
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns>
        ///     <c>true</c> if [is geometry container selected] [the specified view]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsGeometryContainerSelected(View view, IReadDataModel project)
        {
            // Unlike the helpers above, this matches a geometry container type from a namespace
            // outside the simulation core add-in.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.DesignModeler.Core.Addin:Geometry")
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the geometry data container.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        internal static DataContainerReference GetGeometryDataContainer(View view, IReadDataModel project)
        {
            // Reference-returning twin of IsGeometryContainerSelected. It gives the first selected
            // geometry container, or null.
            foreach (DataContainerReference dcr in view.GetSelection<DataContainerReference>().Items)
            {
                try
                {
                    if (project.GetContainerType(dcr) == "Melmedex.DesignModeler.Core.Addin:Geometry")
                    {
                        return dcr;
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
        /// Checks whether the DM geometry file is set in the Geometry filepath property
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dcr">The container.</param>
        /// <returns>True if file is defined to be consumed</returns>
        internal static bool IsGeometryFileDefined(IProtectedContext context, DataContainerReference dcr)
        {
            // Finds the container's "Geometry" entity, then asks the core add-in for the latest
            // geometry file path behind that entity's container. The answer is true only when that
            // path is non-empty.
            DataSourceHelper sourceHelper = new DataSourceHelper(context);
            DataReference geometryEntity = sourceHelper.GetEntity(dcr, "Geometry");
            String geometryFilePath = null;

            String parent = String.Empty;
            // The lookup uses the Geometry entity's own container, which may differ from dcr.
            geometryFilePath = Melmedex.Simulation.Core.Addin.GetLatestGeometryFromDesignModeler(context, geometryEntity.Container, out parent);

            return !string.IsNullOrEmpty(geometryFilePath); 
        }

        /// <summary>
        /// Update UI labels for containers that can be adopted.
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="view">The View</param>
        /// <param name="dcr">The container to be updated</param>
        internal static void UpdateCellIdProperties(IProtectedContext context, ProjectSchematicView view, DataContainerReference dcr)
        {
            
            // Without a schematic view there is no layout to take ids from, so nothing in the
            // cache or captions is touched.
            if (view == null)
            {
                return;
            }

            // Holds every provider container found in the first pass. Duplicates shared by several
            // models collapse here. The second pass tests membership to decide which containers
            // outside the simulation namespace get ids recorded as changed.
            HashSet<DataContainerReference> dcrsToUpdate = new HashSet<DataContainerReference>();

            // Maps each model container to its geometry providers. The first loop after the two
            // passes consumes it to rename those providers.
            Dictionary<DataContainerReference, List<DataContainerReference>> dataSourcesForGeometry = new Dictionary<DataContainerReference, List<DataContainerReference>>();
            // Maps each model or setup container to its external-field providers. The second loop
            // after the passes consumes it.
            Dictionary<DataContainerReference, List<DataContainerReference>> dataSourcesForExternalFile = new Dictionary<DataContainerReference, List<DataContainerReference>>();
            // Copies the project's containers into a list once, so both passes iterate the same
            // snapshot.
            ReadOnlyCollection<DataContainerReference> containers = new List<DataContainerReference>(context.Project.GetContainers()).AsReadOnly();
            // First pass. It gathers providers for model and setup containers, limited to dcr when
            // one is given and covering every container when dcr is null.
            foreach (DataContainerReference container in containers)
            {
                string containerType = context.Project.GetContainerType(container);
                if (!string.IsNullOrEmpty(containerType))
                {
                    // A model container gets both geometry and external-field providers gathered,
                    // while a setup container gets only external-field providers.
                    if (containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationModel") ||
                            containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationSetup"))
                    {
                        if (containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationModel"))
                        {
                            // Keep track of any containers we need to change and adopt
                            if (dcr == null || dcr == container)
                            {
                                // Only a non-null, non-empty provider list is recorded, so models
                                // without geometry providers never enter dataSourcesForGeometry.
                                List<DataContainerReference> dataSourcesWithGeometry = ModelSourceHelper.GetModelAssemblyDataProviders(container, false);
                                if (dataSourcesWithGeometry != null && dataSourcesWithGeometry.Count > 0)
                                {
                                    dataSourcesForGeometry.Add(container, dataSourcesWithGeometry);
                                    // UnionWith adds only providers not already in the set, so a
                                    // provider shared by two models is counted once.
                                    dcrsToUpdate.UnionWith(dataSourcesWithGeometry);
                                }
                            }
                        }
                        // Keep track of any containers we need to change and adopt
                        if (dcr == null || dcr == container)
                        {
                            // This block runs for both model and setup containers, unlike the
                            // geometry block above it, which is limited to models.
                            List<DataContainerReference> simAssemblies = ModelSourceHelper.GetExternalFieldDataProviders(container);
                            if (simAssemblies != null && simAssemblies.Count > 0)
                            {
                                dataSourcesForExternalFile.Add(container, simAssemblies);
                                dcrsToUpdate.UnionWith(simAssemblies);
                            }
                        }
                    }
                }
            }

            // Keyed by container name. Each value maps the new cell id to an empty string, and the
            // whole map is later handed to UpdateDataCellIdSetInWB1.
            Dictionary<string, Dictionary<string, string>> modifiedDcrToIdMap = new Dictionary<string, Dictionary<string, string>>();

            // First go through the entire system and add the IDs based on the current layout
            foreach (DataContainerReference container in containers)
            {
                // Second pass, with three cases. Simulation-namespace containers get their cached
                // id updated. Provider containers get their new id recorded and cached. Other
                // containers that already have a cached id have it refreshed from the view.
                string containerType = context.Project.GetContainerType(container);
                if (!string.IsNullOrEmpty(containerType))
                {
                    // Matches every type in the simulation core namespace, including solution and
                    // results, not only model and setup.
                    if (containerType.Contains("Melmedex.Simulation.Core.Addin"))
                    {
                        // The id comes from the container's place in the view. An empty id leaves
                        // this container untouched.
                        string cellID = UIHelpers.GetIdForContainer(view, container);

                        if (!string.IsNullOrEmpty(cellID))
                        {

                            // Captured before any change, so the branch below knows whether to add
                            // a new cache entry or change an existing one.
                            bool cellIdExists = CellUIDisplayHelper.CellIDExists(container);

                            // Only change it when it is different
                            if (!cellIdExists || !CellUIDisplayHelper.GetCellID(container).Equals(cellID))
                            {
                                // A simulation container that is also a provider of another model
                                // is recorded as modified, so the final loops rename it too.
                                if (dcrsToUpdate.Contains(container))
                                {
                                    // Keep track of any containers we need to change and adopt
                                    Dictionary<string, string> id = new Dictionary<string, string>();
                                    id.Add(cellID, string.Empty);
                                    modifiedDcrToIdMap.Add(container.Name, id);
                                }

                                // Add the item to the ID cache.  If it is in WB1, changing the caption and variable name will work like a "set".  
                                // There is no way to determine in advance if it is in WB1 so go ahead and optimistically set the caption.
                                bool idChangedInWB1 = CellUIDisplayHelper.ChangeCellIdInWB1(context, container, cellID);

                                // Now we have to update the cell in WB1 based on whether or not we think it exists
                                if (idChangedInWB1)
                                {
                                    // The cache is updated only when ChangeCellIdInWB1 reports
                                    // success. On failure the cache keeps the old id, and the next
                                    // call sees the mismatch again.
                                    if (!cellIdExists)
                                    {
                                        // Owner should have been gotten from the View and GetIdForContainer
                                        CellUIDisplayHelper.AddCellID(container, cellID);
                                    }
                                    else
                                    {
                                        // Replaces the cached id of a container whose id changed,
                                        // as opposed to AddCellID for one that had no entry yet.
                                        CellUIDisplayHelper.ChangeCellID(container, cellID);
                                    }
                                }
                            }
                        }
                    }
                    else if (dcrsToUpdate.Contains(container))
                    {
                        // Keep track of any containers we need to change and adopt
                        string cellID = UIHelpers.GetIdForContainer(view, container);
                        // A missing cache entry counts as an empty id. For example, an uncached
                        // provider whose view id is "B" differs from "", so {"B": ""} is recorded
                        // under its name.
                        string currentID = CellUIDisplayHelper.CellIDExists(container) ? CellUIDisplayHelper.GetCellID(container) : string.Empty;
                        if (currentID != cellID)
                        {
                            Dictionary<string, string> id = new Dictionary<string, string>();
                            id.Add(cellID, string.Empty);
                            modifiedDcrToIdMap.Add(container.Name, id);
                        }
                        // Item is in Mechanical only, add it 
                        CellUIDisplayHelper.AddCellID(container, cellID);
                    }
                    else if (CellUIDisplayHelper.CellIDExists(container))
                    {
                        // Update the template of the cell id
                        CellUIDisplayHelper.AddCellID(container, UIHelpers.GetIdForContainer(view, container));
                    }
                }
            }

            // Update each of the components with the appropriate ID 
            // based on whether it is directly sourced from mechanical or adopted by mechanical - no need to rename DM
            foreach (KeyValuePair<DataContainerReference, List<DataContainerReference>> modelIdPair in dataSourcesForGeometry)
            {
                // Runs after both passes, so the cache already holds the ids computed above when
                // the providers are renamed.
                if (dcr == null || dcr == modelIdPair.Key)
                {
                    ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(context, modelIdPair.Key, modelIdPair.Value);
                }
            }
            foreach (KeyValuePair<DataContainerReference, List<DataContainerReference>> modelIdPair in dataSourcesForExternalFile)
            {
                if (dcr == null || dcr == modelIdPair.Key)
                {
                    // Each selected model receives the whole modified map, not only the entries of
                    // its own providers.
                    CellUIDisplayHelper.UpdateDataCellIdSetInWB1(context, modelIdPair.Key, modifiedDcrToIdMap);
                }
            }

            // Refreshes system captions once, after all id changes of this call are in place.
            CellUIDisplayHelper.UpdateSystemCaption(context, null);
        }

        /// <summary>
        /// Gets the sibling cell with type.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        internal static DataReference GetSiblingCell(IProtectedContext context, DataReference cell, String type)
        {
            // Resolves the system that owns the cell, then scans that system's Components. It
            // returns the first component whose data container has exactly the given type, or null
            // when there is no system or no match.
            DataReference system = Melmedex.Simulation.Core.Addin.GetSystemFromCell(context, cell);
            if (system == null)
            {
                return null;
            }
            // Components is read as a typed enumerable. Order of the scan follows that property,
            // so the first matching component wins.
            IEnumerable<DataReference> cells = (IEnumerable<DataReference>)DataModelHelper.GetProperty<IEnumerable<DataReference>>(
                                                   context, system, "Components");
            foreach (DataReference component in cells)
            {
                DataContainerReference dcr = ((DataContainerReference)DataModelHelper.GetProperty<DataContainerReference>(
                                                  context, component, "DataContainer"));
                if (context.Project.GetContainerType(dcr) == type)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the cell from a system if cell is the specified type.
        /// </summary>
        /// <param name="system">The system.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        internal static DataReference GetCellFromSystem(IProtectedContext context, DataReference system, String type)
        {
            // Same component scan as GetSiblingCell, but the caller supplies the system directly
            // instead of deriving it from a cell.
            IEnumerable<DataReference> cells =
                (IEnumerable<DataReference>)DataModelHelper.GetProperty<IEnumerable<DataReference>>(
                    context, system, "Components");
            foreach (DataReference component in cells)
            {

                DataContainerReference dcr =
                        ((DataContainerReference)DataModelHelper.GetProperty<DataContainerReference>(
                                context, component, "DataContainer"));
                // Type strings are compared with exact equality, so a partial or differently
                // qualified type returns null.
                if (context.Project.GetContainerType(dcr) == type)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Determines whether [is parameter editing operation pending] [the specified container].
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        /// <returns>
        ///     <c>true</c> if [is parameter editing operation pending] [the specified container]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool ParameterValueRefreshPending(IProtectedContext context, DataContainerReference container)
        {
            // Only the RefreshRequired state counts as pending; every other cell state gives
            // false.
            return StateHelper.GetCellState(context, container) == State.RefreshRequired;
        }

        /// <summary>
        /// Gets the user defined icon from the corresponding solver template from the project;
        /// if no user defined icon from solver template,returns empty string.
        /// </summary>
        /// <param name="guiInformation">The gui information.</param>
        /// <returns></returns>
        public static string GetSystemIcon(GuiInformationContext guiInformation)
        {
            // Reads the system properties of the first selected component. Each property maps to a
            // list, of which only the first value is used. All three keys must be present before
            // any template is compared.
            UISelection<IComponentSelection> selections = guiInformation.View.GetSelection<IComponentSelection>();
            Dictionary<string, List<string>> sysDict = selections.Items[0].GetSystemProperties();
            if (sysDict.ContainsKey("PhysicsType") && sysDict.ContainsKey("AnalysisType") && sysDict.ContainsKey("SolverType"))
            {
                string physicsType = sysDict["PhysicsType"][0];
                string analysisType = sysDict["AnalysisType"][0];
                string solverType = sysDict["SolverType"][0];
                // Templates are scanned in repository order, and the image of the first one whose
                // three attributes all equal the selection's values is returned.
                IEnumerable<SystemTemplateRecord> records = guiInformation.QueryContext.Session.TemplateRepository.SystemTemplates;
                foreach (SystemTemplateRecord systemTemplateRecord in records)
                {
                    if (systemTemplateRecord.Attributes.ContainsKey("PhysicsType") &&
                        systemTemplateRecord.Attributes.ContainsKey("AnalysisType") &&
                        systemTemplateRecord.Attributes.ContainsKey("SolverType") &&
                        systemTemplateRecord.Attributes["PhysicsType"].Equals(physicsType) &&
                        systemTemplateRecord.Attributes["AnalysisType"].Equals(analysisType) &&
                        systemTemplateRecord.Attributes["SolverType"].Equals(solverType))
                    {
                        return systemTemplateRecord.Image;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks the selection count before indexing and returns the first AnalysisType value. It
        /// returns an empty string when nothing is selected or the key is absent.
        /// </summary>
        public static string GetAnalysisType(GuiInformationContext guiInformation)
        {
            UISelection<ProjectSchematic.IComponentSelection> selections = guiInformation.View.GetSelection<ProjectSchematic.IComponentSelection>();
            if (selections.Count > 0)
            {
                Dictionary<string, List<string>> sysDict = selections[0].GetSystemProperties();
                if (sysDict.ContainsKey("AnalysisType"))
                    return sysDict["AnalysisType"][0];
            }
            return String.Empty;
        }


        /// <summary>
        /// This method checks if the set of Downstream containers for the Submit / EB operations have an Upstream container state that is unedited or refresh complete.
        /// If any of the Upstream containers have an edited state such as refresh required in the Downstream set of containers, then the Submit/EB
        /// operation is exited and a message to carry out a refresh first is conveyed to user.
        /// </summary>
        /// <param name="downstreamContainers">Downstream containers.</param>
        internal static void VerifyUpstreamContainerStatesValidForRefreshForMultipleDownstreamContainers(IProtectedContext context, List<DataContainerReference> downstreamContainers)
        {
            // Checks each downstream container in list order. The first whose modified upstream
            // containers fail verification ends the loop with an exception, so later containers
            // are not checked.
            foreach (DataContainerReference dcr in downstreamContainers)
            {
                SourceContainerDictionary modifiedUpstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, dcr);
                try
                {
                    Melmedex.Simulation.Core.RefreshHelper.VerifyUpstreamContainerStatesValidForRefresh(context, modifiedUpstreamContainers, null);
                }
                catch (Melmedex.Addins.Infrastructure.Exceptions.AddinUserException ex)
                {
                    // Rewraps the add-in exception as a user-readable failure shown as an error.
                    // The message and the original exception are kept as text and inner exception.
                    throw new UserReadableFailureException(ex.Message, ex).OverrideVisibility(Melmedex.Core.Messaging.MessageType.Error);
                }
            }
        }

        #endregion

        #endregion

        #region AddinBase Overrides

        /// <summary>
        /// Steps run in this order: trace, load translations, attach three UI handlers, subscribe
        /// the core handler, then build the design-assessment menu data. Any exception is traced
        /// and rethrown, so the framework sees the load fail.
        /// </summary>
        public override void Load(AddinLoadContext context)
        {
            try
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Simulation.GUI: Load Started");

                //Initializing the translation.
                TranslationFile.LoadTranslation("Addins/Simulation");

                //Subscribe to framework events that affect the UI
                FrameworkEvents events = FrameworkEvents.Instance;
                // The handlers are attached to instance methods of this add-in. Unload removes
                // them with the core event handler.
                events.UIEvents.ViewCoordinateMapChanged += new EventHandler<FrameworkEventArgs>(UIEvents_ViewCoordinateMapChanged);
                // Selection changes drive the lazy translator registration in
                // UIEvents_SelectionChanged.
                events.UIEvents.SelectionChanged += new EventHandler<FrameworkEventArgs>(UIEvents_SelectionChanged);
                // Context-menu events drive the dynamic design-assessment entries added in
                // UIEvents_ContextMenuShown.
                events.UIEvents.ContextMenuShown += new EventHandler<FrameworkEventArgs>(UIEvents_ContextMenuShown);

                // register event handler
                _coreAddinEvtHandler = new CoreAddinEventHandler();
                //acquires a reference to the IEventRegistry for the entire framework.
                IEventRegistry registry = EventManager.FrameworkInstance;
                // The same instance kept in the static field must later be passed to Unsubscribe
                // in Unload.
                registry.Subscribe(_coreAddinEvtHandler);

                // Created last, so a failure in any earlier step leaves it null.
                _designAssessmentMenuData = new DesignAssessmentContextMenuData();

                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Simulation.GUI: Load Finished");

            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                // A bare throw keeps the original stack trace for the framework.
                throw;
            }
        }

        /// <summary>
        /// Reverses Load: it unsubscribes the core handler, detaches it, then removes the three UI
        /// handlers. Exceptions are traced and not rethrown, unlike Load.
        /// </summary>
        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Simulation.GUI: Unload Started");

                // unregister event handler
                IEventRegistry registry = EventManager.FrameworkInstance;
                // Unsubscribes before Detach, so the registry stops delivering events before the
                // handler tears itself down.
                registry.Unsubscribe(_coreAddinEvtHandler);
                _coreAddinEvtHandler.Detach();
                FrameworkEvents events = FrameworkEvents.Instance;
                // Removing with a newly created delegate works because C# delegate equality
                // compares the target instance and method. This removes the handlers added by this
                // same instance in Load.
                events.UIEvents.ViewCoordinateMapChanged -= new EventHandler<FrameworkEventArgs>(UIEvents_ViewCoordinateMapChanged);
                events.UIEvents.SelectionChanged -= new EventHandler<FrameworkEventArgs>(UIEvents_SelectionChanged);
                events.UIEvents.ContextMenuShown -= new EventHandler<FrameworkEventArgs>(UIEvents_ContextMenuShown);

                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Melmedex.Simulation.GUI: Unload Finished");

            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
            }
        }

        #endregion

        #region IDefineGui Members

        /// <summary>
        /// Registers every GUI definition found in this assembly and the Images folder under the
        /// add-ins base directory, then marks the add-in as initialized.
        /// </summary>
        void IDefineGui.Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();
            // Combines the add-ins base directory with "Images". For example, a base of
            // "D:\addins" gives "D:\addins\Images".
            string sImagesPath = Path.Combine(PathHelper.AddinsBaseDirectory, "Images");
            context.RegisterImageDirectory(sImagesPath);
            // Set after both registrations, so the flag turns true only when they returned without
            // throwing.
            _hasInitialized = true;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Adds entries only when several conditions hold. The event must be a context-menu event
        /// named "Context Menu Shown", the single selected container must be a setup, and its
        /// system type object must match the MELMEDEX/Customizable/DesignAssessment triple. It then
        /// adds one entry per menu item valid on the current platform and ticks the one matching
        /// the stored solver target.
        /// </summary>
        private void UIEvents_ContextMenuShown(object sender, FrameworkEventArgs e)
        {
            UIContextMenuManagerEvent contextMenuEvent = e.EventInformation as UIContextMenuManagerEvent;

            if (contextMenuEvent == null)
            {
                return;
            }
            // The event type alone is not enough; only this event name leads to entries being
            // added.
            if (e.EventInformation.Name == "Context Menu Shown")
            {
                // A null here means no single container is selected, and no entries are added.
                DataContainerReference setupDCR = contextMenuEvent.View.GetSingleUISelection<DataContainerReference>();
                if (setupDCR == null)
                {
                    return;
                }

                if (CurrentContext.AsQueryContext.Project.GetContainerType(setupDCR) != "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    return; //operation not valid for this selection
                }

                // The system type object read from this container decides whether the
                // design-assessment entries apply at all.
                DataObjectContainer selectedObjectContainer = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(setupDCR,
                                            SimulationStringConstants.szMagicKey);
                bool bIsAddItem = false;
                SystemTypeObject stObject = Core.Addin.GetDataObject<SystemTypeObject>(selectedObjectContainer);
                if (stObject != null)
                {
                    // Same three-way test as IsForDA. All three strings must match exactly.
                    if (stObject.SolverType == "MELMEDEX" &&
                        stObject.PhysicsType == "Customizable" &&
                        stObject.AnalysisType == "DesignAssessment")
                    {
                        bIsAddItem = true;
                    }
                }
                if (!bIsAddItem)
                {
                    return;
                }

                DataReference solverTargetDR;
                // The read lock is held only while the settings entity is located. The using block
                // releases it even if the query throws.
                using (CurrentContext.AsQueryContext.ContainerReadLock(setupDCR))
                {
                    solverTargetDR = ListOperations.TryFirst(CurrentContext.AsQueryContext.Project.GetDataReferencesByType(setupDCR, "DesignAssessmentSetupSettingsType"));
                }
                // The stored SolverTarget is compared with item names below to decide which entry
                // appears checked.
                string curSelection = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, solverTargetDR, "SolverTarget");

                //for each entry in _menuItems
                //    if current platform is in the 'validFor' then
                //        AddDynamicEntity
                foreach (DesignAssessmentContextMenuData.MenuEntry item in DesignAssessmentContextMenuData.menuItems)
                {
                    // Validity holds platform names that must match the strings returned by
                    // GetCurrentPlatform ("Windows" or "Linux").
                    if (item.Validity.Contains(GetCurrentPlatform()))
                    {
                        // Items with bHasRFL get a DesignAssessmentContextMenu2 command and no
                        // check state. The others get a check state and a
                        // DesignAssessmentContextMenu command, with the parent name passed through
                        // Message.Format.
                        if (item.bHasRFL)
                        {
                            UIManager.Instance.ContextMenuManager.AddDynamicEntity(MenuEntityType.MenuItem, item.Name, false, null, null, item.Priority, new string[] { DesignAssessmentContextMenuData.BaseMenuName },
                                new DesignAssessmentContextMenu2(item.Name), true, false);
                        }
                        else
                        {
                            // For example, with a SolverTarget of "X", the item named "X" gets
                            // "check" and every other item gets "uncheck".
                            string strCheck = "uncheck";
                            if (item.Name.Equals(curSelection))
                                strCheck = "check";

                            UIManager.Instance.ContextMenuManager.AddDynamicEntity(MenuEntityType.MenuItem, item.Name, false, strCheck, null, item.Priority, new string[] { Message.Format(DesignAssessmentContextMenuData.BaseMenuName) },
                                new DesignAssessmentContextMenu(item.Name), true, false);
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Any layout change rebuilds cell ids for all containers, since dcr is passed as null. A
        /// view that is not a ProjectSchematicView arrives as null and UpdateCellIdProperties
        /// returns at once.
        /// </summary>
        void UIEvents_ViewCoordinateMapChanged(object sender, FrameworkEventArgs e)
        {
            ViewCoordinateMapChangedEvent evt = e.EventInformation as ViewCoordinateMapChangedEvent;
            if (evt != null)
            {
                // The command context is passed because the update writes captions and ids, not
                // only reads.
                UpdateCellIdProperties(CurrentContext.AsCommandContext, evt.View as ProjectSchematicView, null);
            }
        }

        /// <summary>
        /// Acts only on a single selected Component in a schematic view. It registers the solution
        /// translator for a solution owner and the design-assessment translator for a setup owner.
        /// Both translators are created on the first such selection, whatever the owner's type.
        /// </summary>
        void UIEvents_SelectionChanged(object sender, FrameworkEventArgs e)
        {
            UISelectionEvent evt = e.EventInformation as UISelectionEvent;
            if (evt != null && evt.View is ProjectSchematicView)
            {
                List<DataReference> selections = evt.GetSelection<DataReference>();
                if (selections.Count == 1)
                {
                    DataReference dataReference = selections[0] as DataReference;
                    if (dataReference.Type == "Component")
                    {
                        if (propertyTranslator == null)
                        {
                            propertyTranslator = new SimulationSolutionSettingsEntityPropertyTranslator();
                        }

                        // The owner is read from the component's "DataContainer" property and then
                        // compared against the two container types.
                        DataContainerReference owner = DataModelHelper.GetProperty<DataContainerReference>(CurrentContext.AsCommandContext, dataReference, "DataContainer");
                        if (evt.View.Project.GetContainerType(owner) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                        {
                            DataReferenceTableModel.RegisterPropertyTranslator(owner, propertyTranslator);
                        }

                        if (designAssessmentPropertyTranslator == null)
                        {
                            designAssessmentPropertyTranslator = new DesignAssessmentSetupSettingsEntityPropertyTranslator();
                        }
                        if (evt.View.Project.GetContainerType(owner) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                        {
                            DataReferenceTableModel.RegisterPropertyTranslator(owner, designAssessmentPropertyTranslator);
                        }
                    }
                }
            }
        }

        #endregion

        #region Common Code

        /// <summary>
        /// This method removes the container from the cell id cache
        /// </summary>
        /// <param name="pc">The ProtectedContainerAccessor whose cell id association should be removed from cache</param>
        internal static void RemoveContainerFromIdCache(ProtectedContainerAccessor pc)
        {
            // Looks the container up in the cell id cache by the accessor's name and removes its
            // entry. A name with no cached container leaves the cache unchanged.
            DataContainerReference containerRef = CellUIDisplayHelper.GetContainerRefForCellID(pc.GetName());
            if (containerRef != null)
            {
                CellUIDisplayHelper.RemoveCellID(containerRef);
            }
        }

        /// <summary>
        /// Win32NT maps to "Windows", and every other PlatformID value maps to "Linux". Menu items
        /// are filtered on these exact strings.
        /// </summary>
        private string GetCurrentPlatform()
        {
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
            { return "Windows"; }
            else { return "Linux"; }
        }

        /// <summary>
        /// Convenience overload that takes the context and entity from a tree node.
        /// </summary>
        private bool IsForDA(ITreeNode node)
        {
            return IsForDA(node.QueryContext, node.Entity);
        }


        /// <summary>
        /// Returns true only for a DesignAssessmentSetupSettingsType entity whose container holds a
        /// system type object with the MELMEDEX/Customizable/DesignAssessment triple. Any other
        /// entity type returns false without reading the container.
        /// </summary>
        private bool IsForDA(IQueryContext context, DataReference entity)
        {
            if (entity.Type == "DesignAssessmentSetupSettingsType")
            {
                DataObjectContainer selectedObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(entity.Container,
                                            SimulationStringConstants.szMagicKey);
                SystemTypeObject stObject = Core.Addin.GetDataObject<SystemTypeObject>(selectedObjectContainer);
                if (stObject != null)
                {
                    if (stObject.SolverType == "MELMEDEX" &&
                        stObject.PhysicsType == "Customizable" &&
                        stObject.AnalysisType == "DesignAssessment")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
