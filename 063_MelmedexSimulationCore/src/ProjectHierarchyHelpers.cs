/*
 * Navigates the project's container graph for simulation work: it finds the system a container
 * belongs to, the containers a system holds, the source containers that feed a container, the
 * containers that consume it, and the typed entities (model, setup, solution, results, import
 * options) inside them. Systems are read either from the schematic's static container, whose
 * System references list Components that each point at a DataContainer, or from a SystemEntity's
 * ContainsContainers. Source and consumer links come from a SourceContainerDictionary keyed by
 * transfer type. Lookups return the first match in enumeration order, and they return null or an
 * empty collection when nothing matches. Several lookups swallow exceptions to get that result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Commands;

using Melmedex.Simulation.Core.Commands.Refresh;

namespace Melmedex.Simulation.Core
{
    internal static class ProjectHierarchyHelpers
    {
        /// <summary>
        /// Wraps the source query so callers always get a dictionary. A null query result and any
        /// exception both become a new empty SourceContainerDictionary. The downstream scans below
        /// enumerate this result without null checks, and that relies on this substitution.
        /// </summary>
        internal static SourceContainerDictionary GetSourcesForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
                if (null == sources)
                {
                    return new SourceContainerDictionary(new Dictionary<string, List<DataContainerReference>>());
                }

                return sources;
            }
            catch (Exception) { }
            return new SourceContainerDictionary(new Dictionary<string, List<DataContainerReference>>());
        }

        /// <summary>
        /// Returns the results entity of the first SimulationResults container in the project whose
        /// source SimulationModel container is the one holding modelRef.
        /// </summary>
        internal static DataReference GetModelResultsEntity(IFullContext context, DataReference modelRef)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            // Finds the SimulationModel container that holds modelRef by scanning every container
            // of that type in the project for a matching DataIdentifier. The result is null when
            // no model container holds it.
            DataContainerReference modelContainer = GetDataContainerReferenceFromSimulationDataReference("Melmedex.Simulation.Core.Addin:SimulationModel", context, modelRef);
            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults"))
            {
                // The static object.Equals compares without throwing even when either side is
                // null. Results containers fed by a different model container are skipped.
                if (!object.Equals(helper.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationModel", false), modelContainer))
                    continue;
                // The results entity type is read separately for each results container, so
                // different results containers can resolve to different entity types.
                string sResType = helper.GetSimulationResultsEntityType(container);
                // The loop body returns on the first results container of that model.
                // ListOperations.First is used here rather than TryFirst, so an empty
                // match is not turned into null by this method.
                DataReference ret = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(context, container, sResType));
                return ret;
            }

            return null;
        }

        /// <summary>
        /// Returns the first Engineering Data container found among the components of the given
        /// system in the schematic.
        /// </summary>
        internal static DataContainerReference GetEDContainerFromSystem(DataReference system, IFullContext context)
        {
            // Systems are taken from the schematic's static container. The requested system is
            // picked by DataIdentifier rather than by reference equality.
            DataContainerReference schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemReferences = ProjectSchematicHelper.GetDataReferencesByType(context, schematic, "System");
            foreach (DataReference sysRef in systemReferences)
            {
                if (sysRef.DataIdentifier != system.DataIdentifier)
                    continue;
                // Components are checked in their stored order. The first one whose DataContainer
                // has the Engineering Data container type wins, even when later components also
                // hold one.
                List<DataReference> refs = DataModelHelper.GetProperty<List<DataReference>>(context, sysRef, "Components");
                foreach (DataReference compRef in refs)
                {
                    DataContainerReference compCont = DataModelHelper.GetProperty<DataContainerReference>(context, compRef, "DataContainer");
                    if (context.Project.GetContainerType(compCont) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                    {
                        return compCont;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first system, in schematic order, whose Components include a container with
        /// the same Name as cont. The match is on Name only, so two distinct references with equal
        /// names match. GetSystemReferencesFromSimulationContainerReference returns every such
        /// system instead of the first.
        /// </summary>
        public static DataReference GetSystemReferenceFromContainerReference(IProtectedContext context, DataContainerReference cont)
        {
            DataContainerReference schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemReferences = ProjectSchematicHelper.GetDataReferencesByType(context, schematic, "System");
            foreach (DataReference sysRef in systemReferences)
            {
                List<DataReference> refs = DataModelHelper.GetProperty<List<DataReference>>(context, sysRef, "Components");
                foreach (DataReference compRef in refs)
                {
                    DataContainerReference compCont = DataModelHelper.GetProperty<DataContainerReference>(context, compRef, "DataContainer");
                    if (compCont.Name == cont.Name)
                    {
                        return sysRef;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the container to its unique system directory name, then to the system carrying
        /// that name. GetSystemIDForContainer yields string.Empty on failure, and this method turns
        /// that into null.
        /// </summary>
        public static DataReference GetSystemReferenceFromContainer(IQueryContext context, DataContainerReference container)
        {
            string systemID = GetSystemIDForContainer(context, container);

            if (!string.IsNullOrEmpty(systemID))
                return GetSystemReferenceFromSystemID(context, systemID);
            else
                return null;
        }

        /// <summary>
        /// Linear search of the schematic's systems for one whose UniqueSystemDirectoryName equals
        /// systemID under C# ordinal string equality. The type string comes from the SystemEntity
        /// type's spec attribute rather than from a literal.
        /// </summary>
        public static DataReference GetSystemReferenceFromSystemID(IQueryContext context, string systemID)
        {
            DataContainerReference schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            string type = TypeSpecAttribute.GetTypeString(typeof(SystemEntity));
            IEnumerable<DataReference> systemReferences = ProjectSchematicHelper.GetDataReferencesByType(context, schematic, type);
            foreach (DataReference sysRef in systemReferences)
            {
                string uniqueName = DataModelHelper.GetProperty<string>(context, sysRef, "UniqueSystemDirectoryName");
                if (uniqueName == systemID)
                    return sysRef;
            }
            return null;
        }

        /// <summary>
        /// Returns the first data reference of the given type in the container. Any exception
        /// raised by the type lookup or by ListOperations.First is swallowed and gives null.
        /// </summary>
        public static DataReference GetSimulationDataReferenceFromContainerByType(string type, IProtectedContext context, DataContainerReference container)
        {
            try
            {
                return ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(context, container, type));
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Walks the system's containers in ContainsContainers order and returns the first
        /// reference of the type from the first container that has one; the inner foreach returns
        /// on its first element. A system that does not bind to SystemEntity yields null. A later
        /// overload taking IQueryContext has the same body, and the compiler picks between them by
        /// the static type of the context argument.
        /// </summary>
        public static DataReference GetSimulationDataReference(string type, IProtectedContext context, DataReference system)
        {
            // Gets the specific reference content in the system.
            SystemEntity se = DataModelHelper.TryBind<SystemEntity>(context, system);
            if (null != se)
            {
                foreach (DataContainerReference container in se.ContainsContainers)
                {
                    IEnumerable<DataReference> refList = ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
                    foreach (DataReference dr in refList)
                    {
                        return dr;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Scans every container of container_type in the whole project, not just one system, and
        /// returns the first container holding a reference with simDataRef's DataIdentifier. The
        /// work grows with the number of containers times the references in each. The result is
        /// null when nothing matches.
        /// </summary>
        internal static DataContainerReference GetDataContainerReferenceFromSimulationDataReference(string container_type, IFullContext context, DataReference simDataRef)
        {
            // Gets the specific reference content in the system.

            foreach (DataContainerReference container in context.Project.GetContainersByType(container_type))
            {
                foreach (DataReference refToCheck in context.Project.GetAllDataReferences(container))
                {
                    if (refToCheck.DataIdentifier == simDataRef.DataIdentifier)
                        return container;
                }
            }

            return null;
        }

        /// <summary>
        /// Follows the same walk as GetSimulationDataReference but returns the container instead of
        /// the reference. Example: if the first contained container has no reference of the type
        /// and the second has two, the second container is returned.
        /// </summary>
        internal static DataContainerReference GetSimulationDataContainerReferenceByDataObjectType(string type, IProtectedContext context, DataReference system)
        {
            // Gets the specific reference content in the system.
            SystemEntity se = DataModelHelper.TryBind<SystemEntity>(context, system);
            if (null != se)
            {
                foreach (DataContainerReference container in se.ContainsContainers)
                {
                    IEnumerable<DataReference> refList = ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
                    foreach (DataReference dr in refList)
                    {
                        return container;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on each data reference's Name rather than its type, checking all data references
        /// of each contained container. The first container holding any reference named name wins.
        /// </summary>
        internal static DataContainerReference GetSimulationDataContainerReferenceByDataObjectName(string name, IFullContext context, DataReference system)
        {
            // Gets the specific reference content in the system.
            SystemEntity se = DataModelHelper.TryBind<SystemEntity>(context, system);
            if (null != se)
            {
                foreach (DataContainerReference container in se.ContainsContainers)
                {
                    foreach (DataReference refToCheck in context.Project.GetAllDataReferences(container))
                    {
                        if (refToCheck.Name == name)
                            return container;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first contained container whose container type equals type exactly. When a
        /// system holds two containers of the same type, the ContainsContainers order decides which
        /// one is returned. GetAllMechanicalContainersInSystem and HasEnhancedDataModel build on
        /// this lookup.
        /// </summary>
        public static DataContainerReference GetDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            // Gets the specific reference content in the system.
            SystemEntity se = DataModelHelper.TryBind<SystemEntity>(context, system);
            if (null != se)
            {
                foreach (DataContainerReference container in se.ContainsContainers)
                {
                    if (context.Project.GetContainerType(container) == type)
                        return container;
                }
            }
            return null;
        }

        //Takes in a container reference and locates the source engineering data container
        internal static DataContainerReference GetEDContainerFromModel(DataContainerReference ModelContainer, IFullContext context)
        {
            // Only the model container's own source link of the Engineering Data type is
            // consulted. The result is whatever GetSourceContainer returns for that type.
            DataSourceHelper sourcehelper = new DataSourceHelper(context);
            DataContainerReference EDContainer = sourcehelper.GetSourceContainer(ModelContainer, "Melmedex.EngineeringData.Commands.Addin:Engineering Data", false);
            return EDContainer;
        }

        /// <summary>
        /// With no entityType, the container type selects the entity. A SimulationModel container
        /// gives its first MechanicalModel reference. Setup, solution and results containers
        /// recurse with the name of the property that holds their entity type. Any other container
        /// type returns null. With entityType given, that property is read from the container's
        /// MechanicalSystemType reference, and the named type is looked up locally and then in the
        /// container's source.
        /// </summary>
        internal static DataReference GetCellReference(IQueryContext context, DataContainerReference dcref, string entityType = null)
        {
            DataReference entityRef = null;

            if (string.IsNullOrEmpty(entityType))
            {
                string type = context.Project.GetContainerType(dcref);
                if ("Melmedex.Simulation.Core.Addin:SimulationModel" == type)
                {
                    IEnumerable<DataReference> references = ProjectSchematicHelper.GetDataReferencesByType(context, dcref, "MechanicalModel");
                    entityRef = ListOperations.TryFirst(references);
                }
                else if (type == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    // Example: for a SimulationSetup container, the second call reads
                    // SetupEntityType from the MechanicalSystemType reference. If that property
                    // names type T, the call returns the first T in this container, or otherwise
                    // the T found in its single source container.
                    entityRef = GetCellReference(context, dcref, "SetupEntityType");
                }
                else if (type == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    entityRef = GetCellReference(context, dcref, "SolutionEntityType");
                }
                else if (type == "Melmedex.Simulation.Core.Addin:SimulationResults")
                {
                    entityRef = GetCellReference(context, dcref, "ResultsEntityType");
                }
            }
            else
            {
                IEnumerable<DataReference> systemReferences = ProjectSchematicHelper.GetDataReferencesByType(context, dcref, "MechanicalSystemType");
                // This branch uses First, not TryFirst. Whatever First does on an empty sequence
                // therefore applies when the container has no MechanicalSystemType reference,
                // unlike the model branch above.
                DataReference systemRef = ListOperations.First(systemReferences);
                string type = DataModelHelper.GetProperty<string>(context, systemRef, entityType);
                IEnumerable<DataReference> references = ProjectSchematicHelper.GetDataReferencesByType(context, dcref, type);

                if (!ListOperations.IsEmpty(references))
                    entityRef = ListOperations.First(references);

                // The source container is consulted only when the container itself holds no entity
                // of that type, so a local entity always takes precedence over an upstream one.
                if (null == entityRef)
                    entityRef = GetSourceEntity(context, dcref, type);
            }

            return entityRef;
        }

        internal static DataReference GetGeometryObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            return ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "Geometry"));
        }

        internal static DataReference GetSetupObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            // Two-step lookup: the MechanicalSystemType entity names the setup entity type in its
            // SetupEntityType property, and the first reference of that type is returned.
            // Exceptions propagate to the caller, unlike in the IFullContext overload further
            // down.
            DataReference systemEntity = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSystemType"));
            string setupTypeID = DataModelHelper.GetProperty<string>(context, systemEntity, "SetupEntityType");
            return ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, setupTypeID));
        }

        internal static DataReference GetModelObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            return ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalModel"));
        }

        internal static DataReference GetModelerObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            return ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "Modeler"));
        }

        internal static DataReference GetAIMGeometryMeshOutputDataReference(IQueryContext context, DataContainerReference container)
        {
            // The mesh output provider itself is not returned; its TransferDataObject property is.
            // A container without such a provider yields null.
            DataReference aimGeoMeshRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "AIMGeometryMeshOutputProvider"));
            if (null != aimGeoMeshRef)
            {
                return (DataReference)DataModelHelper.GetProperty<DataReference>(context, aimGeoMeshRef, "TransferDataObject");
            }
            return null;
        }

        internal static DataReference GetSolutionObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            // Uses the same two-step lookup as the setup variant, reading the entity type from
            // SolutionEntityType.
            DataReference systemEntity = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSystemType"));
            string solutionTypeID = DataModelHelper.GetProperty<string>(context, systemEntity, "SolutionEntityType");
            return ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, solutionTypeID));
        }

        internal static DataReference GetResultsObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            // Uses the same two-step lookup, reading the entity type from ResultsEntityType.
            DataReference systemEntity = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSystemType"));
            string resultsTypeID = DataModelHelper.GetProperty<string>(context, systemEntity, "ResultsEntityType");
            return ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, resultsTypeID));
        }

        /// <summary>
        /// Has the same body as the IProtectedContext overload above: a Name-based match that
        /// returns the first system in schematic order. The compiler chooses between the two by the
        /// static type of context.
        /// </summary>
        internal static DataReference GetSystemReferenceFromContainerReference(IQueryContext context, DataContainerReference cont)
        {
            DataContainerReference schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemReferences = ProjectSchematicHelper.GetDataReferencesByType(context, schematic, "System");
            foreach (DataReference sysRef in systemReferences)
            {
                List<DataReference> refs = DataModelHelper.GetProperty<List<DataReference>>(context, sysRef, "Components");
                foreach (DataReference compRef in refs)
                {
                    DataContainerReference compCont = DataModelHelper.GetProperty<DataContainerReference>(context, compRef, "DataContainer");
                    if (compCont.Name == cont.Name)
                    {
                        return sysRef;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every system that has a component whose container Name equals cont's, so a
        /// container shared between systems yields several entries. A system is added once per
        /// matching component, so it appears twice if it lists two components with that container
        /// name.
        /// </summary>
        internal static List<DataReference> GetSystemReferencesFromSimulationContainerReference(IQueryContext context, DataContainerReference cont)
        {
            List<DataReference> ret = new List<DataReference>();
            DataContainerReference schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemReferences = ProjectSchematicHelper.GetDataReferencesByType(context, schematic, "System");
            foreach (DataReference sysRef in systemReferences)
            {
                List<DataReference> refs = DataModelHelper.GetProperty<List<DataReference>>(context, sysRef, "Components");
                foreach (DataReference compRef in refs)
                {
                    DataContainerReference compCont = DataModelHelper.GetProperty<DataContainerReference>(context, compRef, "DataContainer");
                    if (compCont.Name == cont.Name)
                    {
                        ret.Add(sysRef);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// This is the IQueryContext twin of the IProtectedContext overload. It returns the first
        /// reference of the type from the first contained container that has one, or null if the
        /// system does not bind.
        /// </summary>
        internal static DataReference GetSimulationDataReference(string type, IQueryContext context, DataReference system)
        {
            // Gets the specific reference content in the system.
            SystemEntity se = DataModelHelper.TryBind<SystemEntity>(context, system);
            if (null != se)
            {
                foreach (DataContainerReference container in se.ContainsContainers)
                {
                    IEnumerable<DataReference> refList = ProjectSchematicHelper.GetDataReferencesByType(context, container, type);
                    foreach (DataReference dr in refList)
                    {
                        return dr;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks for entityType in the container's single source under that key. Unlike
        /// GetSourcesForContainer, the query result is used directly, with no null substitution or
        /// exception handling. Example: no sources under entityType, or two source containers, give
        /// null. Exactly one source gives its first reference of entityType, or null if it has
        /// none.
        /// </summary>
        internal static DataReference GetSourceEntity(IQueryContext context, DataContainerReference container, string entityType)
        {
            SourceContainerDictionary dict = GetSourcesForContainerQuery.InvokeAndWait(context, container);

            List<DataContainerReference> sourceContainers;
            // TryGetValue leaves sourceContainers null when the key is missing, and the check that
            // follows handles that case.
            dict.TryGetValue(entityType, out sourceContainers);

            if (null == sourceContainers || 0 == sourceContainers.Count)
            {
                return null;
            }
            else if (sourceContainers.Count > 1)
            {
                // It shouldn't be possible to have more than one data 
                // dependency for this type of object
                return null;
            }

            // At this point the list holds exactly one entry, so index 0 is the only source.
            IEnumerable<DataReference> references = ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainers[0], entityType);

            if (ListOperations.IsEmpty(references))
                return null;
            else
                return ListOperations.First(references);
        }

        /// <summary>
        /// Guarded variant of the setup lookup: any exception in the three steps is swallowed and
        /// gives null. GetSystemFromEnvironmentIdAndModel does not reach this overload, because its
        /// context is typed IQueryContext.
        /// </summary>
        internal static DataReference GetSetupObjectDataReference(IFullContext context, DataContainerReference container)
        {

            try
            {
                IEnumerable<DataReference> systemEntities = ProjectSchematicHelper.GetDataReferencesByType(context, container, "MechanicalSystemType");

                DataReference systemEntity = ListOperations.First(systemEntities);

                if (null != systemEntity)
                {
                    string setupTypeID = DataModelHelper.GetProperty<string>(context, systemEntity, "SetupEntityType");

                    IEnumerable<DataReference> setups = ProjectSchematicHelper.GetDataReferencesByType(context, container, setupTypeID);

                    DataReference setupEntity = ListOperations.First(setups);

                    return setupEntity;
                }
                else
                    return null;
            }
            catch (Exception) { }
            return null;
        }

        internal static string GetCellDisplayText(IProtectedContext context, DataContainerReference container)
        {
            // The third argument matches the IncludeUserDataShares slot used by
            // GetCellsForContainer, so user data shares are left out here. The first component's
            // DisplayText is returned, and the result is null when there are no components.
            IList<DataReference> containerComponents = GetComponentsForContainerQuery.InvokeAndWait(context, container, false);

            if (null != containerComponents)
            {
                DataReference firstContainerComponent = ListOperations.TryFirst(containerComponents);
                if (null != firstContainerComponent)
                {
                    return DataModelHelper.GetProperty<string>(context, firstContainerComponent, "DisplayText");
                }
            }

            return null;
        }

        /// <summary>
        /// Among the systems that contain model, returns the first one holding a SimulationSetup
        /// container whose setup entity's EnvironmentId equals nEnvironmentId. Systems are checked
        /// in schematic order and their components in stored order. Any exception from the queries
        /// or property reads is caught and gives null.
        /// </summary>
        public static DataReference GetSystemFromEnvironmentIdAndModel(int nEnvironmentId, DataContainerReference model, IQueryContext context)
        {
            try
            {
                // FIND SYSTEM IF ANY, BASED ON ENVIRONMENT ID

                List<DataReference> lSystems = ProjectHierarchyHelpers.GetSystemReferencesFromSimulationContainerReference(context, model);

                foreach (DataReference syst in lSystems)
                {
                    List<DataReference> lSystemsComps = DataModelHelper.GetProperty<List<DataReference>>(context, syst, "Components");

                    foreach (DataReference comp in lSystemsComps)
                    {
                        DataContainerReference cont = DataModelHelper.GetProperty<DataContainerReference>(context, comp, "DataContainer");
                        string sContainerType = context.Project.GetContainerType(cont);

                        if (sContainerType == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                        {
                            // This call binds to the IQueryContext overload, whose exceptions are
                            // not caught there; they reach the catch of this method.
                            DataReference setupObj = GetSetupObjectDataReference(context, cont);

                            // A setup container without a setup entity keeps -1, so it matches
                            // only when nEnvironmentId is -1. Example: with nEnvironmentId 3 and
                            // setups reporting 1 and then 3, the system owning the second setup is
                            // returned.
                            int setup_env_id = -1;
                            if (null != setupObj)
                            {
                                setup_env_id = DataModelHelper.GetProperty<int>(context, setupObj, "EnvironmentId");
                            }

                            // if current env id is same we use the found system
                            if (setup_env_id == nEnvironmentId)
                            {
                                return syst;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        internal static ReadOnlyCollection<DataReference> GetCellsForContainer(IQueryContext context, DataContainerReference container, bool IncludeUserDataShares)
        {
            try
            {
                // Any exception from the component query becomes an empty read-only collection, so
                // callers can enumerate the result without checks.
                return GetComponentsForContainerQuery.InvokeAndWait(context, container, IncludeUserDataShares);
            }
            catch (Exception) { }
            return new ReadOnlyCollection<DataReference>(new List<DataReference>());
        }

        internal static string GetSystemDisplayNameForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                // GetSystemForContainer returns null rather than throwing. Any exception raised
                // while reading DisplayText ends here as string.Empty.
                DataReference sysRef = GetSystemForContainer(context, container);
                return DataModelHelper.GetProperty<string>(context, sysRef, "DisplayText");
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }

        internal static string GetSystemIDForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                // Any exception becomes string.Empty, which GetSystemReferenceFromContainer treats
                // as no system.
                return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the component references, not their containers, for Engineering Data, Geometry
        /// and SimulationModel components. They come back in the system's Components order, and
        /// components of other types are left out.
        /// </summary>
        public static List<DataReference> GetCellsToShareForSharedModel(IQueryContext context, DataReference system)
        {
            List<DataReference> components = DataModelHelper.GetProperty<List<DataReference>>(context, system, "Components");
            List<DataReference> allSharedContainers = new List<DataReference>();

            foreach (DataReference component in components)
            {
                DataContainerReference compContainer = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                string type = context.Project.GetContainerType(compContainer);
                if ((type == "Melmedex.EngineeringData.Commands.Addin:Engineering Data") ||
                    (type == "Melmedex.DesignModeler.Core.Addin:Geometry") ||
                    (type == "Melmedex.Simulation.Core.Addin:SimulationModel"))
                {
                    allSharedContainers.Add(component);
                }
            }
            return allSharedContainers;
        }

        internal static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                // Runs two queries in sequence: the container's master component, then the system
                // owning that component. A failure in either query returns null.
                DataReference compRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
                return GetSystemForComponentQuery.InvokeAndWait(context, compRef);
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Returns the system's simulation containers in pipeline order: model, enhanced model,
        /// setup, solution, results. Types the system lacks are skipped, and each type contributes
        /// at most its first matching container. A null system yields an empty list.
        /// </summary>
        internal static List<DataContainerReference> GetAllMechanicalContainersInSystem(IProtectedContext context, DataReference system)
        {
            // List of all relevant mechanical containers in proper order.
            List<DataContainerReference> m_lMechanicalContainers = new List<DataContainerReference>();

            // We found the system, so add all the components objects in ordered fashion
            if (null != system)
            {
                // Get all containers.
                DataContainerReference modelContainer = GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, system);
                if (modelContainer != null)
                {
                    m_lMechanicalContainers.Add(modelContainer);
                }

                DataContainerReference modelEContainer = GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel", context, system);
                if (modelEContainer != null)
                {
                    m_lMechanicalContainers.Add(modelEContainer);
                }

                DataContainerReference setupContainer = GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSetup", context, system);
                if (setupContainer != null)
                {
                    m_lMechanicalContainers.Add(setupContainer);
                }

                DataContainerReference solutionContainer = GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSolution", context, system);
                if (solutionContainer != null)
                {
                    m_lMechanicalContainers.Add(solutionContainer);
                }

                DataContainerReference resultsContainer = GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationResults", context, system);
                if (resultsContainer != null)
                {
                    m_lMechanicalContainers.Add(resultsContainer);
                }
            }
            return m_lMechanicalContainers;
        }

        internal static List<DataContainerReference> GetAllMechanicalContainersInSystem2(IProtectedContext context, DataReference system, DataContainerReference lastReference)
        {
            // List of all relevant mechanical containers in proper order.
            List<DataContainerReference> m_lMechanicalContainers = new List<DataContainerReference>();

            // Like GetAllMechanicalContainersInSystem but with model, enhanced model, setup and
            // results only, cut off after the first container whose Type equals
            // lastReference.Type. The Select is lazy, so lookups for types after the cut-off never
            // run. lastReference must be non-null because its Type is read inside the loop.
            List<string> containerTypes = new List<string> { "Melmedex.Simulation.Core.Addin:SimulationModel", "Melmedex.Simulation.Core.Addin:SimulationEnhancedModel", "Melmedex.Simulation.Core.Addin:SimulationSetup", "Melmedex.Simulation.Core.Addin:SimulationResults" };

            // We found the system, so add all the components objects in ordered fashion
            foreach (DataContainerReference container in containerTypes.Select(type => GetDataContainerReferenceByContainerType(type, context, system)).Where(container => container != null))
            {
                m_lMechanicalContainers.Add(container);
                // Example: when lastReference is the system's setup container and all four exist,
                // the result is model, enhanced model, setup. If no type matches, every found
                // container is returned.
                if (container.Type == lastReference.Type)
                    break;
            }

            return m_lMechanicalContainers;
        }

        /// <summary>
        /// Finds simulation containers that list container as a source and share its
        /// SimulationModel source. Only containers whose type string starts with the simulation
        /// addin prefix are considered. The result lists each consumer once, in project order.
        /// </summary>
        internal static List<DataContainerReference> GetDownstreamReferencingMechanicalContainers(IProtectedContext context, DataContainerReference container)
        {
            List<DataContainerReference> containersInSystem = new List<DataContainerReference>();
            List<DataContainerReference> containersReferencingSource = new List<DataContainerReference>();

            IEnumerable<DataContainerReference> allContainers = context.Project.GetContainers();
            foreach (DataContainerReference container1 in allContainers)
            {
                if (context.Project.GetContainerType(container1).StartsWith("Melmedex.Simulation.Core.Addin"))
                {
                    containersInSystem.Add(container1);
                }
            }
            foreach (DataContainerReference container1 in containersInSystem)
            {

                // The wrapper turns query failures into an empty dictionary, so a failing
                // container simply contributes nothing.
                SourceContainerDictionary dictionary = GetSourcesForContainer(context, container1);

                foreach (KeyValuePair<string, List<DataContainerReference>> kvp in dictionary)
                {
                    foreach (DataContainerReference sourceContainer in kvp.Value)
                    {
                        // A container that lists itself as a source is ignored, and a container
                        // already collected is not added a second time.
                        if (!sourceContainer.Equals(container1))
                        {
                            if (!containersReferencingSource.Contains(container1))
                            {
                                if (sourceContainer.Equals(container))
                                {

                                    DataSourceHelper helper = new DataSourceHelper(context);
                                    DataContainerReference containerForSource = helper.GetSourceContainer(container1, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                                    DataContainerReference containerForThisContainer = helper.GetSourceContainer(container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

                                    // Both model sources are compared with ==, so a consumer fed
                                    // by a different model than container is not counted.
                                    if (containerForThisContainer == containerForSource)
                                    {
                                        containersReferencingSource.Add(container1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return containersReferencingSource;
        }

        /// <summary>
        /// Returns every other container that lists container as a source under the transferType
        /// key specifically; sources under other keys are ignored. The whole project is scanned,
        /// each candidate's sources are fetched once, and each consumer appears once.
        /// </summary>
        internal static List<DataContainerReference> GetDownstreamConsumersOfType(IQueryContext context, DataContainerReference container, string transferType)
        {
            List<DataContainerReference> containersReferencingSource = new List<DataContainerReference>();

            IEnumerable<DataContainerReference> allContainers = context.Project.GetContainers();
            foreach (DataContainerReference container1 in allContainers)
            {
                // container itself is skipped, so it is never reported as its own consumer.
                if (container.Equals(container1) == false)
                {
                    SourceContainerDictionary dictionary = GetSourcesForContainer(context, container1);

                    foreach (KeyValuePair<string, List<DataContainerReference>> kvp in dictionary)
                    {
                        if (kvp.Key.Equals(transferType))
                        {
                            foreach (DataContainerReference sourceContainer in kvp.Value)
                            {
                                if (sourceContainer.Equals(container))
                                {
                                    if (containersReferencingSource.Contains(container1) == false)
                                    {
                                        containersReferencingSource.Add(container1);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return containersReferencingSource;
        }

        /// <summary>
        /// Collects the distinct direct sources of container that have containerType, across all
        /// transfer keys, excluding container itself. The sources are read through
        /// ProjectHierarchyHelper.GetSourcesForContainer rather than this class's wrapper.
        /// </summary>
        internal static List<DataContainerReference> GetUpstreamContainerOfType(IQueryContext context, DataContainerReference container, string containerType)
        {
            List<DataContainerReference> containers = new List<DataContainerReference>();

            SourceContainerDictionary dictionary = ProjectHierarchyHelper.GetSourcesForContainer(context, container);

            foreach (List<DataContainerReference> sourceContainerList in dictionary.Values)
            {

                foreach (DataContainerReference sourceContainer in sourceContainerList)
                {
                    // Skip containers of same type and ensure it's the right type, also double check doesn't aleady have it.
                    if (!container.Equals(sourceContainer) && context.Project.GetContainerType(sourceContainer) == containerType && !containers.Contains(sourceContainer))
                    {
                        containers.Add(sourceContainer);
                    }
                }
            }
            return containers;
        }

        /// <summary>
        /// Mirrors GetUpstreamContainerOfType. It scans all project containers of containerType
        /// other than container and keeps those listing container as a source under any key, each
        /// one once. Source dictionaries are fetched only for containers of the requested type.
        /// </summary>
        internal static List<DataContainerReference> GetDownstreamContainerOfType(IQueryContext context, DataContainerReference container, string containerType)
        {
            List<DataContainerReference> containers = new List<DataContainerReference>();
            foreach (DataContainerReference container1 in context.Project.GetContainers())
            {
                if (!container.Equals(container1) && context.Project.GetContainerType(container1) == containerType)
                {
                    SourceContainerDictionary dictionary = GetSourcesForContainer(context, container1);
                    foreach (KeyValuePair<string, List<DataContainerReference>> kvp in dictionary)
                    {
                        foreach (DataContainerReference sourceContainer in kvp.Value)
                        {
                            if (sourceContainer.Equals(container))
                            {
                                if (!containers.Contains(container1))
                                    containers.Add(container1);
                            }
                        }
                    }
                }
            }
            return containers;
        }

        internal static bool IsMechanicalSystem(IFullContext context, DataReference systemReference)
        {
            // A system counts as mechanical when its Attributes map has a non-empty SystemName
            // that Addin.SystemHandler.GetSystem resolves. A missing key, an empty value or an
            // unresolved name gives false.
            Dictionary<string, string> attributes = DataModelHelper.GetProperty<Dictionary<string, string>>(context, systemReference, "Attributes");
            if (attributes.ContainsKey("SystemName"))
            {
                string systemName = attributes["SystemName"];
                if (!string.IsNullOrEmpty(systemName))
                {
                    if (null != Addin.SystemHandler.GetSystem(systemName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        internal static bool ContainerHasOneOrMoreCouplingClients(IQueryContext context, DataContainerReference container)
        {
            // True when the coupled-clients query reports at least one client container.
            ListWrapper<DataContainerReference> clients = GetCoupledClientContainersQuery.InvokeAndWait(context, container);
            return clients.Count > 0;
        }

        internal static bool ContainersHaveSharedModel(IFullContext context, DataContainerReference container1, DataContainerReference container2)
        {
            // Compares the SimulationModel sources of both containers with ==. The two containers
            // need not belong to the same system.
            DataSourceHelper helper = new DataSourceHelper(context);
            DataContainerReference sourceOfContainer1 = helper.GetSourceContainer(container1, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            DataContainerReference sourceOfContainer2 = helper.GetSourceContainer(container2, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            return (sourceOfContainer1 == sourceOfContainer2);
        }

        internal static bool HasEnhancedDataModel(DataReference systemRef)
        {
            // Uses the ambient CurrentContext query context rather than one supplied by the
            // caller. The result is true when the system contains a SimulationEnhancedModel
            // container.
            DataContainerReference container = GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel", CurrentContext.AsQueryContext, systemRef);
            return (container != null);
        }

        /// <summary>
        /// Gets a specific import against a container.
        /// Returns based on a simulation container only.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static DataReference GetSimulationImportOptionsBySource(IQueryContext context, DataContainerReference container, DataReference targetSource)
        {
            // Note this will work unless some day we have more than one
            List<DataReference> allImports = new List<DataReference>();
            // SimulationImportOptions references are added before ACPImportOptions ones, so when
            // both have the same Source the simulation import wins. Each import's Source is
            // compared with == against targetSource, and the first match is returned; no match
            // gives null.
            allImports.AddRange(ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationImportOptions"));
            allImports.AddRange(ProjectSchematicHelper.GetDataReferencesByType(context, container, "ACPImportOptions"));
            DataReference foundReference = null;
            foreach (DataReference import in allImports)
            {

                // Get the source.
                DataReference source = DataModelHelper.GetProperty<DataReference>(context, import, "Source");
                if (source == targetSource)
                {
                    foundReference = import;
                    break;
                }
            }
            return foundReference;
        }

        /// <summary>
        /// Gets a specific import against a container by
        /// source container type. Because this will find simulation container imports, we have to make sure
        /// we do not find a different type (ie, engineering data import).
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        internal static DataReference GetSimulationImportOptionsBySource(IQueryContext context, DataContainerReference container, DataContainerReference sourceContainer)
        {
            // Get data source containers.
            DataReference sourceRef = null;
            DataReference modelRef = null;
            DataReference solutionRef = null;
            DataReference acpRef = null;
            DataReference targetSource = null;

            // The source container's type decides which provider reference stands for it. ACP
            // setup containers set acpRef and modelRef, and solution containers set solutionRef,
            // instead of sourceRef. These containers therefore skip the widening search below.
            string sourceContainerType = context.Project.GetContainerType(sourceContainer);
            switch (sourceContainerType)
            {
                case "ACP.Addin:SetupContainer":
                    acpRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, "SolidSectionData"));
                    modelRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, "EnhancedModelData"));
                    break;
                case "Melmedex.Simulation.Core.Addin:SimulationModel":
                    sourceRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, "SimulationModelGeneratedMesh"));
                    break;
                case "Melmedex.Simulation.Core.Addin:SimulationSolution":
                    solutionRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, "SimulationSolutionOutputProvider"));
                    break;
                case "Melmedex.DesignModeler.Core.Addin:Geometry":
                    sourceRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, "Modeler"));
                    break;
                case "Melmedex.Study.Addin.Addin:Task.Meshing":
                case "Melmedex.Study.Addin.Addin:Task.Mesh Modeling":
                    sourceRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, "AIMGeometryMeshOutputProvider"));
                    break;

                case "Melmedex.Study.Addin.Addin:Task.Physics Definition":
                    sourceRef = AIMMechanicalPhysicsDefinitionTransferHelper.GetAIMMechanicalPhysicsDefinitionOutputProviderDataReference(context, sourceContainer);
                    break;

                // Any other container type is tried against each model assembly provider type in
                // order. The first type the container holds supplies sourceRef, and if none match,
                // sourceRef stays null.
                default:
                    // Here we need to verify all the model providers
                    foreach (string modelProviderType in Melmedex.Simulation.Core.Commands.ModelSourceHelper.GetModelAssemblyProviderTypes(false))
                    {
                        sourceRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, sourceContainer, modelProviderType));
                        if (null != sourceRef)
                            break;
                    }
                    break;
            }
            // Check if we found the source in this case, and hence the import.
            if (null != sourceRef)
            {
                // On the sourceRef path, the method first looks for an import whose Source is that
                // provider. Only if none exists is the search widened to related containers.
                targetSource = sourceRef;
                // Check if this reference exists with this container.
                DataReference foundReference = GetSimulationImportOptionsBySource(context, container, targetSource);
                if (null == foundReference)
                {
                    // Check for other possibilites. Either model, or might be via a different source.
                    List<DataContainerReference> otherContainers = null;
                    // A physics definition provider is traced back to upstream Meshing task
                    // containers; any other provider is traced forward to downstream ACP setup
                    // containers. Each candidate re-enters this overload, so its own type picks
                    // its provider. An ACP setup candidate resolves through the else branch, which
                    // calls only the DataReference overload.
                    if (sourceRef.Type == "AIMMechanicalPhysicsDefinitionOutputProvider")
                    {
                        otherContainers = GetUpstreamContainerOfType(context, sourceContainer, "Melmedex.Study.Addin.Addin:Task.Meshing");
                    }
                    else
                    {
                        otherContainers = GetDownstreamContainerOfType(context, sourceContainer, "ACP.Addin:SetupContainer");
                    }
                    // Example: a Geometry container's Modeler has no import here, but an ACP setup
                    // fed by that geometry is found downstream. For that setup, its
                    // EnhancedModelData is tried first and then its SolidSectionData. The first
                    // candidate container that yields an import ends the loop.
                    foreach (DataContainerReference sourceContainerTemp in otherContainers)
                    {
                        foundReference = GetSimulationImportOptionsBySource(context, container, sourceContainerTemp);
                        if (null != foundReference)
                            break;
                    }
                }
                return foundReference;
            }
            else
            {
                // Reached when no sourceRef was found: ACP setup, solution, or nothing at all.
                // Tries the solution, then the model, then the ACP provider. Null references
                // are skipped.
                return (null != solutionRef ? GetSimulationImportOptionsBySource(context, container, solutionRef) : null)
                    ?? (null != modelRef ? GetSimulationImportOptionsBySource(context, container, modelRef) : null)
                    ?? (null != acpRef ? GetSimulationImportOptionsBySource(context, container, acpRef) : null);
            }
        }

        /// <summary>
        /// Maps a source container name to a container by gathering the container's sources under
        /// seven fixed transfer keys, in the order listed. The first source whose Name equals
        /// sourceContainerName is handed to the container overload. Sources under other keys are
        /// never matched, and a container listed under two keys is seen twice, with the first
        /// occurrence deciding.
        /// </summary>
        internal static DataReference GetSimulationImportOptionsBySource(IQueryContext context, DataContainerReference container, string sourceContainerName)
        {
            // GetSourcesForContainer returns an empty dictionary rather than null, so the
            // TryGetValue calls below need no guard.
            SourceContainerDictionary dictionary = GetSourcesForContainer(context, container);
            List<DataContainerReference> sourceContainers = new List<DataContainerReference>();

            List<DataContainerReference> refs;
            if (dictionary.TryGetValue("SimulationModelGeneratedMesh", out refs))
            {
                sourceContainers.AddRange(refs);
            }

            if (dictionary.TryGetValue("SolidSectionData", out refs))
            {
                sourceContainers.AddRange(refs);
            }

            if (dictionary.TryGetValue("EnhancedModelData", out refs))
            {
                sourceContainers.AddRange(refs);
            }

            if (dictionary.TryGetValue("SimulationSolutionOutputProvider", out refs))
            {
                sourceContainers.AddRange(refs);
            }

            if (dictionary.TryGetValue("Modeler", out refs))
            {
                sourceContainers.AddRange(refs);
            }

            if (dictionary.TryGetValue("AIMGeometryMeshOutputProvider", out refs))
            {
                sourceContainers.AddRange(refs);
            }

            if (dictionary.TryGetValue("AIMMechanicalPhysicsDefinitionOutputProvider", out refs))
            {
                sourceContainers.AddRange(refs);
            }

            foreach (DataContainerReference sourceContainer in sourceContainers)
            {
                if (sourceContainer.Name == sourceContainerName)
                {
                    return GetSimulationImportOptionsBySource(context, container, sourceContainer);
                }
            }

            return null;
        }
    }
}
