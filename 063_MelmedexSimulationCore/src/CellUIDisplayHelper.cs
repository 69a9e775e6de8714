using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.UI;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.DataSpecs;
using System.Linq;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Helper class to manage cell IDs and system captions in WB1.0
    /// </summary>
    public static class CellUIDisplayHelper
    {
        #region internal variables and properties
        /// <summary>
        /// One static cache is shared across the whole process. It is keyed by container reference
        /// and is not synchronized, so callers must not touch it from several threads at once.
        /// </summary>
        static Dictionary<DataContainerReference, String> _cachedCellIds = new Dictionary<DataContainerReference, string>();

        /// <summary>
        /// Returns null when not running interactively, or when looking up the "ProjectSchematic"
        /// view throws. Callers must handle a null view.
        /// </summary>
        internal static View PSView
        {
            get
            {
                View view = null;
                try
                {
                    if (UIManager.IsRunningInteractively)
                        view = (View)UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                }
                catch (Exception)
                {
                    view = null;
                }
                return view;
            }
        }
        #endregion
        #region public Methods
        /// <summary>
        /// Method to Add CellIds against DATACONTAINER
        /// </summary>
        /// <param name="dcr">DataContainerReference for which CellID is added</param>
        /// <param name="cellID">CellID to be cached</param>
        public static void AddCellID(DataContainerReference dcr, string cellID)
        {
            // This is an insert-or-overwrite, so calling it again for the same container replaces
            // the earlier ID rather than throwing.
            if(!_cachedCellIds.ContainsKey(dcr))
                _cachedCellIds.Add(dcr, cellID);
            else
                _cachedCellIds[dcr]=cellID;

        }

        /// <summary>
        /// Method to Remove CellIds against DATACONTAINER
        /// </summary>
        /// <param name="dcr">DataContainerReference for which CellID is deleted</param>
        public static void RemoveCellID(DataContainerReference dcr)
        {
            // Removing a container that is not cached does nothing.
            if (_cachedCellIds.ContainsKey(dcr))
                        _cachedCellIds.Remove(dcr);

        }

        /// <summary>
        /// Method to check if CellID Exists against DATACONTAINER Or not
        /// </summary>
        /// <param name="dcr">DataContainerReference for which CellID to be verified</param>
        public static bool CellIDExists(DataContainerReference dcr)
        {
            return _cachedCellIds.ContainsKey(dcr);

        }

        /// <summary>
        /// Method to GET CellIds agasint DATACONTAINER
        /// </summary>
        /// <param name="dcr">DataContainerReference for which CellID to be retrived</param>
        public static string GetCellID(DataContainerReference dcr)
        {
            if (_cachedCellIds.ContainsKey(dcr))
                return _cachedCellIds[dcr];
            // Null is returned both for an uncached container and for a container cached with a
            // null ID, so callers cannot tell these two apart.
            return null;
        }

        /// <summary>
        /// Method to Change CellIds against DATACONTAINER
        /// </summary>
        /// <param name="dcr">DataContainerReference agasint which chnage CellID is being Requested</param>
        /// <param name="cellID">CellID to be cached</param>
        public static void ChangeCellID(DataContainerReference dcr, string cellID)
        {
            // This behaves the same as AddCellID: the ID is overwritten if present and added if
            // absent.
            if (_cachedCellIds.ContainsKey(dcr))
                _cachedCellIds[dcr] = cellID;
            else
                _cachedCellIds.Add(dcr, cellID);

        }

        /// <summary>
        /// Returns the DataContainerReference for the passed cellID
        /// </summary>
        /// <param name="cellID">The CellID for which DataContainerReference is required</param>
        /// <returns>DataContainerReference if found else null</returns>
        public static DataContainerReference GetContainerRefForCellID(string cellID)
        {
            // This is a linear scan that compares the key's Name with cellID, not the cached ID
            // value. If several keys match, the one returned depends on the dictionary's
            // enumeration order.
            foreach (DataContainerReference key in _cachedCellIds.Keys)
            {
                // Throws if a key has a null Name.
                if (key.Name.Equals(cellID))
                    return key;
            }

            return null;
        }

        /// <summary>
        /// Update System caption in wb1.0
        /// </summary>
        /// <param name="context">context</param>
        /// <param name="dcr">container reference</param>
        public static void UpdateSystemCaption(IProtectedContext context, DataContainerReference dcr)
        {
            // With a container given, only that one is updated. With null, every container in the
            // project is visited.
            if (dcr != null)
            {
                UpdateSystemCaptionForContainer(context, dcr);
                return;
            }

            foreach (var containerRef in context.Project.GetContainers())
            {

                UpdateSystemCaptionForContainer(context, containerRef);
            }
        }

        static void UpdateSystemCaptionForContainer(IProtectedContext context, DataContainerReference dcr)
        {

            if (dcr == null)
                return;

            var containerType = context.Project.GetContainerType(dcr);
            if (string.IsNullOrEmpty(containerType))
                return;

            // The type is matched with Contains rather than equality, so any type string that
            // embeds these identifiers is also routed here.
            if (containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                UpdateSystemCaptionInEnvironment(context, dcr);
            }
            else if (containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationSolution") ||
                     containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationResults"))
            {
                var dataHelper = new DataSourceHelper(context);

                // start from this Solution and go back to the setup container
                var setupContainerRef = dataHelper.GetSourceContainer(dcr, "Melmedex.Simulation.Core.Addin:SimulationSetup", false);
                // Solution and results captions are shown on the environment, so the update is
                // redirected to the upstream setup container.
                UpdateSystemCaptionInEnvironment(context, setupContainerRef);
            }
            else if (containerType.Contains("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                UpdateSystemCaptionInModel(context, dcr);
            }
        }

        /// <summary>
        /// Update System Caption In Environment
        /// </summary>
        /// <param name="context">IProtectedContext</param>
        /// <param name="dcrSetup">Container reference for Simulation Setup</param>
        /// <returns>false</returns>
        public static bool UpdateSystemCaptionInEnvironment(IProtectedContext context, DataContainerReference dcrSetup)
        {
            // The mechanical application is only contacted when a caption is found; otherwise the
            // method falls through and returns false.
            var systemCaption = CellUIDisplayHelper.GetSystemCaption(context, dcrSetup, "Melmedex.Simulation.Core.Addin:SimulationSetup");
            if (!string.IsNullOrEmpty(systemCaption))
            {
                try
                {
                    var dataHelper = new DataSourceHelper(context);
                    var dcr = dcrSetup;
                    DataReference dataRef = null;
                    // Only the first setup entity is used, even if several are found.
                    var setupEntities = ProjectSchematicHelper.GetDataReferencesByType(context, dcr, dataHelper.GetSimulationSetupEntityType(dcr));

                    if (setupEntities != null && setupEntities.Any())
                        dataRef = setupEntities.First();

                    if (dataRef == null)
                        return false;

                    var envId = DataModelHelper.GetProperty<int>(context, dataRef, "EnvironmentId");

                    // An id of -1 is treated as "no environment assigned", so nothing is sent.
                    if (envId == -1)
                        return false;

                    var entity = dataHelper.GetEntity(dcr, "MechanicalModel");
                    
                    if (entity == null)
                        return false;

                    // Gather simulation connection associated with the MechanicalModel
                    var simconnectionEntity = dataHelper.GetEntity(entity.Container, "SimulationConnection");
                    if (simconnectionEntity == null)
                        return false;

                    var simcon = Addin.GetSimulationConnectionObject(context, simconnectionEntity);
                    if (simcon == null)
                        return false;

                    // check if simcon is running else no need to invoke anything
                    if (!simcon.IsRunning())
                        return false;

                    simcon.MechanicalApplicationApi.SetSystemCaptionInEnvironment(envId, systemCaption);
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            // This is reached after a successful push as well, so the method always returns false.
            // Callers cannot use the result to detect success.
            return false;
        }

        /// <summary>
        /// Update System Caption In Model
        /// </summary>
        /// <param name="context">Context of execution</param>
        /// <param name="dcrModel">Container to start search for caption</param>
        public static void UpdateSystemCaptionInModel(IProtectedContext context, DataContainerReference dcrModel)
        {
            var systemCaption = CellUIDisplayHelper.GetSystemCaption(context, dcrModel, "Melmedex.Simulation.Core.Addin:SimulationModel");
            if (string.IsNullOrEmpty(systemCaption))
                return;

            try
            {
                var dataHelper = new DataSourceHelper(context);
                var entity = dataHelper.GetEntity(dcrModel, "MechanicalModel");
                if (entity == null)
                    return;

                // A model id of -1 means no model is assigned, so no call is made.
                var modelId = DataModelHelper.GetProperty<int>(context, entity, "ModelId");
                if (modelId == -1)
                    return;

                var dataEntity = dataHelper.GetEntity(dcrModel, "SimulationConnection");
                if (dataEntity == null)
                    return;

                // Gather simulation connection associated with the MechanicalModel
                var simcon = Addin.GetSimulationConnectionObject(context, dataEntity);
                // Unlike the environment path, simcon is not null-checked here. A null value
                // throws, and the catch below traces the exception.
                if (!simcon.IsRunning())
                    return;

                simcon.MechanicalApplicationApi.SetSystemCaptionInModel(modelId, systemCaption);
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        /// <summary>
        /// Get System caption (if exists) for a given setup container
        /// </summary>
        /// <param name="context">Context to query for system caption</param>
        /// <param name="dcrSetup">Container Ref</param>
        /// <param name="containerType">Container type under which SystemID will be searched</param>
        /// <returns>System Caption if found else null </returns>
        public static string GetSystemCaption(IProtectedContext context, DataContainerReference dcrSetup, string containerType)
        {
            // Stays null unless a component of the given type is found whose sharing is not
            // Unique.
            string retval = null;

            // The system ID is matched against UniqueSystemDirectoryName, so it names the system's
            // directory.
            var systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, dcrSetup);

            if (!string.IsNullOrEmpty(systemID))
            {
                // Get the System Entity
                var systemEntity = GetSystemFromUniqueDirectory(context, systemID);

                if (systemEntity == null)
                    return retval;

                // Now get Components from that SystemEntity
                var components = DataModelHelper.GetProperty<List<DataReference>>(context, systemEntity, "Components");

                if (components == null)
                    return retval;

                // Now Pick the First Component with Share Type As Copy
                foreach (var comp in components)
                {
                    var containerRef = DataModelHelper.GetProperty<DataContainerReference>(context, comp, "DataContainer");

                    // The container type is compared exactly here, unlike the Contains checks used
                    // for routing.
                    if (context.Project.GetContainerType(containerRef) == containerType)
                    {
                        var shareType = DataModelHelper.GetProperty<ComponentShare>(context, comp, "DataSharing");

                        // Components with Unique sharing are skipped; the caption is taken from
                        // the first component of this type that is shared.
                        if (shareType != ComponentShare.Unique)
                        {

                            // The caption returned is the system's DisplayText, not the
                            // component's.
                            retval = DataModelHelper.GetProperty<string>(context, systemEntity, "DisplayText");
                            break;
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Method to get System Entity
        /// </summary>
        /// <param name="context">Context to query for system caption</param>
        /// <param name="uniqueSystemDir">Unique System</param>
        /// <returns>SystemEntity if found , else null</returns>
        public static DataReference GetSystemFromUniqueDirectory(IProtectedContext context, string uniqueSystemDir)
        {
            // Get the ProjectSchematic container
            var projectSchematicContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            var systemType = TypeSpecAttribute.GetTypeString(typeof(SystemEntity));

            // This scans every SystemEntity in the schematic container and returns the first one
            // whose directory name matches exactly (ordinal, case-sensitive), or null.
            foreach (var system in ProjectSchematicHelper.GetDataReferencesByType(context, projectSchematicContainer, systemType))
            {
                var uniqueSysDir = DataModelHelper.GetProperty<string>(context, system, "UniqueSystemDirectoryName");
                if (uniqueSysDir == uniqueSystemDir)
                    return system;
            }

            return null;
        }

        /// <summary>
        /// Change CellId in Work Bench 1.0
        /// </summary>
        /// <param name="context">Underlying Context</param>
        /// <param name="dcr">Container agasint which cellID is being Requested </param>
        /// <param name="strCellId">The cellID for which Changes are requested</param>
        /// <returns>If success, then true, else false</returns>
        public static bool ChangeCellIdInWB1(IProtectedContext context, DataContainerReference dcr, string strCellId)
        {
            // Throws if GetContainerType returns null, because Equals is then called on null.
            // Unlike the other methods, this one has no try block.
            var containerType = context.Project.GetContainerType(dcr);

            if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                return CellUIDisplayHelper.ChangeModelCellId(context, dcr, strCellId);

            }
            if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                return CellUIDisplayHelper.ChangeEnvironmentCellId(context, dcr, strCellId);
            }
            if (containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                return CellUIDisplayHelper.ChangeSolutionCellId(context, dcr, strCellId);
            }

            // Container types other than model, setup and solution are not supported and return
            // false.
            return false;
        }

        internal static bool ChangeModelCellId(IProtectedContext context, DataContainerReference containerRef, string strCellId)
        {
            try
            {
                var dataHelper = new DataSourceHelper(context);
                var dcr = containerRef;
                var entity = dataHelper.GetEntity(dcr, "MechanicalModel", null);
                if (entity == null)
                    return false;

                var modelId = DataModelHelper.GetProperty<int>(context, entity, "ModelId");

                if (modelId == -1)
                    return false;

                var dataEntity = dataHelper.GetEntity(dcr, "SimulationConnection");

                if (dataEntity == null)
                    return false;

                // Gather simulation connection associated with the MechanicalModel
                var simcon = Addin.GetSimulationConnectionObject(context, dataEntity);

                // simcon is not null-checked here; a null value ends up in the catch below and
                // returns false.
                if (!simcon.IsRunning())
                    return false;

                // The caption is refreshed even if the application reports the change failed, and
                // the application's result is returned unchanged.
                var retval = simcon.MechanicalApplicationApi.ChangeObjectCellId(modelId, strCellId);

                UpdateSystemCaptionInModel(context, containerRef);

                return retval;

            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return false;
        }

        internal static bool ChangeEnvironmentCellId(IProtectedContext context, DataContainerReference containerRef, string strCellId)
        {
            try
            {
                var dataHelper = new DataSourceHelper(context);
                var dcr = containerRef;
                var entity = dataHelper.GetEntity(dcr, dataHelper.GetSimulationSetupEntityType(dcr), null);
                if (entity == null)
                    return false;

                var envId = DataModelHelper.GetProperty<int>(context, entity, "EnvironmentId");

                if (envId == -1)
                    return false;

                var modelEntity = dataHelper.GetEntity(dcr, "MechanicalModel");

                if (modelEntity == null)
                    return false;

                // Gather simulation connection associated with the MechanicalModel
                var dataEntity = dataHelper.GetEntity(modelEntity.Container, "SimulationConnection");

                if (dataEntity == null)
                    return false;

                var simcon = Addin.GetSimulationConnectionObject(context, dataEntity);

                if (simcon == null)
                    return false;

                if (!simcon.IsRunning())
                    return false;

                // The id is changed first and the caption refreshed afterwards, so the caption
                // reflects the new ID.
                var retval = simcon.MechanicalApplicationApi.ChangeObjectCellId(envId, strCellId);

                UpdateSystemCaptionInEnvironment(context, containerRef);

                return retval;

            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return false;

        }

        internal static bool ChangeSolutionCellId(IProtectedContext context, DataContainerReference containerRef, string strCellId)
        {
            try
            {
                var dataHelper = new DataSourceHelper(context);
                var dcr = containerRef;
                var entity = dataHelper.GetEntity(dcr, dataHelper.GetSimulationSolutionEntityType(dcr), null);
                if (entity == null)
                    return false;

                var resultId = DataModelHelper.GetProperty<int>(context, entity, "ResultId");

                if (resultId == -1)
                    return false;

                var modelEntity = dataHelper.GetEntity(dcr, "MechanicalModel");

                if (modelEntity == null)
                    return false;

                // Gather simulation connection associated with the MechanicalModel
                var dataEntity = dataHelper.GetEntity(modelEntity.Container, "SimulationConnection");

                if (dataEntity == null)
                    return false;

                var simcon = Addin.GetSimulationConnectionObject(context, dataEntity);

                if (simcon == null)
                    return false;

                if (!simcon.IsRunning())
                    return false;

                // Unlike the model and setup paths, no caption refresh follows the change.
                var retval = simcon.MechanicalApplicationApi.ChangeObjectCellId(resultId, strCellId);

                return retval;

            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return false;
        }

        internal static string BuildNameWithCoordinate(View psView, DataReference systemOrComponent, bool system)
        {
            // This reads the global current context, not one passed in by the caller.
            var name = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, systemOrComponent, "DisplayText");

            List<Coordinate> cList;
            // Without a view or without coordinates, the plain display text is returned
            // unprefixed.
            if (psView != null && psView.CoordinateMap.TryGetValue(systemOrComponent, out cList) && cList.Count > 0)
            {
                try
                {
                    // A system is labelled by its column letter only, while a component gets a
                    // full coordinate label. The result is formatted as "label:name", for example
                    // "A:Static Structural".
                    var xCoord = system ? IDManager.GetAlphabeticLabelFromIndex(cList[0].Column) : IDManager.GetAlphabeticLabelFromCoordinate(cList[0]);
                    name = xCoord + ":" + name;
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return name;
        }

        /// <summary>
        /// Update Cell Ids in WB1.0 for Model assembly data
        /// </summary>
        /// <param name="context">Underlying Context</param>
        /// <param name="containerRef">Container reference for which Model assembly data to be updated</param>
        /// <param name="containerDisplayInfo">Container reference to all assemblies under that Model container</param>
        /// <param name="renameType">Rename type</param>
        /// <returns>If success true, else false</returns>
        public static bool UpdateModelAssemblyDataCellIdsInWB1(IProtectedContext context, DataContainerReference containerRef, Dictionary<string, String[]> containerDisplayInfo, GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical renameType)
        {
            // An empty map needs no work and counts as success. A null map throws here, outside
            // the try block.
            if (containerDisplayInfo.Count <= 0)
                return true;

            try
            {
                var dataHelper = new DataSourceHelper(context);
                var dcr = containerRef;
                var entity = dataHelper.GetEntity(dcr, "MechanicalModel");
                if (entity == null)
                    return false;

                var modelId = DataModelHelper.GetProperty<int>(context, entity, "ModelId");

                if (modelId == -1)
                    return false;

                var dataEntity = dataHelper.GetEntity(dcr, "SimulationConnection");

                if (dataEntity == null)
                    return false;

                // Gather simulation connection associated with the MechanicalModel
                var simcon = Addin.GetSimulationConnectionObject(context, dataEntity);

                // simcon is not null-checked here; a null value is caught below and returns false.
                if (!simcon.IsRunning())
                    return false;

                return simcon.MechanicalApplicationApi.UpdateModelAssemblyDataCellIdsInWB1(modelId, containerDisplayInfo, renameType); ;

            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Host the command UpdateCellId
        /// </summary>
        /// <param name="context">Underlying Context</param>
        /// <param name="containerRef">The Container for which dispaly Info is being Updated</param>
        /// <param name="containerNameCellIdDictionary">Dictionary of containers along with cellids to update</param>
        internal static void UpdateDataCellIdSetInWB1(IProtectedContext context, DataContainerReference containerRef,
            Dictionary<string, Dictionary<string, string>> containerNameCellIdDictionary)
        {
            // Recording is disabled so the cell ID update is not captured in the command journal.
            // It is re-enabled when the using block ends.
            using (context.DisableRecording())
            {
                UpdateCellIdInvoker.InvokeAndWait(context, containerRef, containerNameCellIdDictionary);
            }
        }
        #endregion
    }

}
