/*
 * Finds AQWA data references and data containers in the project data model. The paired get-by-type
 * methods take a read lock on a container, ask the project for references of one entity type and
 * keep the first. The other methods do wider searches: through a system entity's containers,
 * through the schematic's system list, or through the source-container dictionaries, to find
 * containers upstream or downstream of a parent. Most lookups have one overload for IQueryContext
 * and one for IProtectedContext. Container types carry the prefix "Melmedex.AQWA.CoreAddin:",
 * which some methods strip to get the entity type name. All methods are static and share no state.
 */
namespace Melmedex.AQWA.Commands.HelperClasses
{
    using System.Linq;
    using Melmedex.AQWA.Commands;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.Data;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.UI.Views;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Helper methods for locating AQWA data containers and data references
    /// </summary>
    public class ContainerHelper
    {
        /// <summary>
        /// Reads the references of entity type "AqwaModel" inside the container and returns the
        /// first one that TryFirst yields. The entity type has no add-in prefix, unlike the
        /// container type strings used further down.
        /// </summary>
        internal static DataReference GetModelObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            // The read lock is held while the references are queried and the first one is taken,
            // and the using block releases it when the method returns.
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaModel").TryFirst();
            }
        }

        /// <summary>
        /// Same lookup as the IQueryContext overload, for callers that hold a protected context.
        /// </summary>
        internal static DataReference GetModelObjectDataReference(IProtectedContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaModel").TryFirst();
            }
        }

        /// <summary>
        /// Same pattern as the model lookup, with the setup entity type "AqwaSetup".
        /// </summary>
        internal static DataReference GetSetupObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaSetup").TryFirst();
            }
        }

        internal static DataReference GetSetupObjectDataReference(IProtectedContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaSetup").TryFirst();
            }
        }

        /// <summary>
        /// Same pattern, with the solution entity type "AqwaSolution".
        /// </summary>
        internal static DataReference GetAnalysisObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaSolution").TryFirst();
            }
        }

        internal static DataReference GetAnalysisObjectDataReference(IProtectedContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaSolution").TryFirst();
            }
        }
        /// <summary>
        /// Same pattern, with the results entity type "AqwaResults".
        /// </summary>
        internal static DataReference GetResultObjectDataReference(IQueryContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaResults").TryFirst();
            }
        }

        internal static DataReference GetResultObjectDataReference(IProtectedContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, "AqwaResults").TryFirst();
            }
        }


        /// <summary>
        /// Returns the data reference of the AQWA INternal Model
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="aqwaDataContainer">The AQWA model container</param>
        public static DataReference GetAQWAInternalModel(IQueryContext context, DataContainerReference aqwaDataContainer)
        {
			// Unlike GetModelObjectDataReference, this method takes no lock of its own and leaves
			// the lookup of the "AqwaModel" entity to DataSourceHelper.GetEntity.
			DataSourceHelper mHelper = new DataSourceHelper(context);
			DataReference aqwaInternalModelReference = mHelper.GetEntity(aqwaDataContainer, "AqwaModel");
            return aqwaInternalModelReference;
        }




        /// <summary>
        /// Returns the aqwa datacontainerReference for a specified containertype
        /// </summary>
        /// <param name="type">The datatype to find</param>
        /// <param name="context">The iprotected context</param>
        /// <param name="system">The system data reference</param>
        public static DataContainerReference GetAQWADataContainerReferenceByContainerType(string type, IProtectedContext context, DataReference system)
        {
            SystemEntity mSystem = null;
            DataContainerReference AQWADataContainer = null;
            // The lock is taken on the container that holds the system reference itself, not on
            // the child containers that are searched below.
            AQWADataContainer = system.Container;
            using (context.ContainerReadLock(AQWADataContainer))
            {
                // The Implements check comes before Bind, so a reference that is not a
                // SystemEntity falls through to the null return and is never bound.
                if (context.Project.Implements<SystemEntity>(system))
                {
                    mSystem = context.Project.Bind<SystemEntity>(system);

                    // get the AQWA data container
                    foreach (DataContainerReference cont in mSystem.ContainsContainers)
                    {
                        // Matching uses the full container type string, so callers must pass the
                        // prefixed type, for example "Melmedex.AQWA.CoreAddin:AqwaSolution".
                        if (context.Project.GetContainerType(cont) == type)
                        {
                            // Only the first child container whose type matches is returned.
                            // Returning inside the using block still releases the read lock.
                            return cont;
                        }
                    }
                }
            }
            // Reached when the reference is not a system or when no child container has the exact
            // type string.
            return null;
        }

        /// <summary>
        /// Returns the aqwa datacontainerReference for a specified containertype
        /// </summary>
        /// <param name="type">The datatype to find</param>
        /// <param name="context">The iprotected context</param>
        /// <param name="system">The system data reference</param>
        public static DataContainerReference GetAQWADataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            // Same search as the IProtectedContext overload. Here too the type must be the full
            // prefixed container type for the string comparison to succeed.
            SystemEntity mSystem = null;
            DataContainerReference AQWADataContainer = null;
            AQWADataContainer = system.Container;
            using (context.ContainerReadLock(AQWADataContainer))
            {
                if (context.Project.Implements<SystemEntity>(system))
                {
                    mSystem = context.Project.Bind<SystemEntity>(system);

                    // get the AQWA data container
                    foreach (DataContainerReference cont in mSystem.ContainsContainers)
                    {
                        if (context.Project.GetContainerType(cont) == type)
                        {
                            return cont;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The type is passed straight to GetDataReferencesByType, so it is an entity type name
        /// rather than a prefixed container type.
        /// </summary>
        public static DataReference GetExternalLoadDataReferenceFromContainerByType(string type, IQueryContext context, DataContainerReference container)
        {
            using (context.ContainerReadLock(container))
            {
                IEnumerable<DataReference> waveDRefs = context.Project.GetDataReferencesByType(container, type);
                // The emptiness check is needed because LINQ First throws
                // InvalidOperationException on an empty sequence. With it, a container without
                // references of the type gives null.
                if (waveDRefs.IsEmpty()) return null;

                return waveDRefs.First();
            }
        }
        /// <summary>
        /// Returns the directory path of the AQWA workbench addin for a given datacontainer
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="container">The data container to find the directory path for</param>

        public static string GetAddinWorkingDirectory(IQueryContext context, DataContainerReference container)
        {
            // The query runs synchronously and returns the system's unique directory name for the
            // container. The file manager then resolves the active add-in directory under that
            // name for the "AQW" key.
            string baseDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
            string workingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(baseDir, "AQW");

            return workingDir;
        }

        /// <summary>
        /// Returns the top level system dataReference from a containerReference
        /// </summary>
        public static DataReference GetSystemReferenceFromAQWAContainerReference(IProtectedContext context, DataContainerReference cont)
        {
            DataContainerReference sds = null;
            // System entities live in the schematic's static container, found through
            // CreateSchematicCommand.StaticID, so that is the container locked and queried here.
            sds = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemRefs;
            using (context.ContainerReadLock(sds))
            {
                systemRefs = context.Project.GetDataReferencesByType(sds, "System");
            }
            // The search goes system → its "Components" list → each component's "DataContainer"
            // property. The first system with a matching component is returned.
            foreach (DataReference dRef in systemRefs)
            {
                // This overload only considers systems whose BaseName is "AQW". The IQueryContext
                // overload below has no such filter.
                if (dRef.BaseName.Equals("AQW"))
                {
                    DataContainerReference container = dRef.Container;
                    List<DataReference> listComponents = DataModelHelper.GetProperty<List<DataReference>>(context, dRef, "Components");
                    foreach (DataReference component in listComponents)
                    {
                        DataContainerReference container2 = component.Container;
                        DataContainerReference aqwaContainer = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                        // Containers are matched by Name, not by reference equality, so any
                        // component container with the same name counts as a match.
                        if (aqwaContainer.Name == cont.Name)
                        {
                            return dRef;
                        }
                    }
                }
            }
            // Reached when no AQW system has a component whose container name matches.
            return null;
        }

        /// <summary>
        /// Returns the top level system dataReference from a containerReference
        /// </summary>
        public static DataReference GetSystemReferenceFromAQWAContainerReference(IQueryContext context, DataContainerReference cont)
        {
            DataContainerReference sds = null;
            sds = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemRefs;
            using (context.ContainerReadLock(sds))
            {
                systemRefs = context.Project.GetDataReferencesByType(sds, "System");
            }
            // Every system in the schematic is checked here, whatever its BaseName, so the first
            // system with a component in a container of the same name wins.
            foreach (DataReference dRef in systemRefs)
            {
                DataContainerReference container = dRef.Container;
                List<DataReference> listComponents = DataModelHelper.GetProperty<List<DataReference>>(context, dRef, "Components");
                foreach (DataReference component in listComponents)
                {
                    DataContainerReference container2 = component.Container;
                    DataContainerReference aqwaContainer = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                    if (aqwaContainer.Name == cont.Name)
                    {
                        return dRef;
                    }
                }
            }
            return null;
        }




        /// <summary>
        /// Scans every container of the given prefixed type and returns the first one whose
        /// entity's "StableHash" property equals Hash, or null if none does.
        /// </summary>
        public static DataContainerReference GetAnyDataContainerOfTypeStableHash(IProtectedContext context, string Hash, string cType)
        {
            DataSourceHelper mHelper = new DataSourceHelper(context);
            foreach (DataContainerReference cont in context.Project.GetContainersByType(cType))
            {
                string toRemove = "Melmedex.AQWA.CoreAddin:";
 

                // The container type is expected to be "Melmedex.AQWA.CoreAddin:" followed by the
                // entity type, e.g. "Melmedex.AQWA.CoreAddin:AqwaSetup" gives "AqwaSetup". A type
                // name shorter than the prefix makes Substring throw ArgumentOutOfRangeException.
                string subtype = cType.Substring(toRemove.Length);
                // A container whose entity of that subtype cannot be found is skipped rather than
                // compared.
                DataReference ele = mHelper.GetEntity(cont, subtype);
                if(ele!=null)
                {
                    string ContainerHash = DataModelHelper.GetProperty<string>(context, ele, "StableHash");

                    // The comparison is ordinal and case-sensitive, so hashes that differ only in
                    // letter case do not match.
                    if (ContainerHash.Equals(Hash))
                    {
                        return cont;
                    }
                }
        
            }
            return null;
        }

        /// <summary>
        /// Maps a container to the alphabetic label of its position in the view's coordinate map.
        /// </summary>
        public static string GetSystemCoordForContainer(View view, DataContainerReference dcRef)
        {
            List<string> matches = new List<string>();
            List<UI.Coordinate> coords;
            // A container that is absent from the map leaves matches empty, and the method then
            // returns null.
            if (view.CoordinateMap.TryGetValue(dcRef, out coords))
             {
                 foreach (UI.Coordinate c in coords)
                 {
                     // Each coordinate of the container is turned into its label. Only the first
                     // label is used in the end, in the order that CoordinateMap stores the
                     // coordinates.
                     string s = UI.IDManager.GetAlphabeticLabelFromCoordinate(c);
                     matches.Add(s);
                 }
             }

            if (matches.Count > 0)
                return matches[0];

            return null;
        }


        #region Collected data sources


        /// <summary>
        /// Returns the AQWA datacontainerReference for a specified containertype
        /// </summary>
        /// <param name="type">The datatype to find</param>
        /// <param name="context">The iprotected context</param>
        /// <param name="system">The system data reference</param>
        public static DataContainerReference GetDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            // TryBind replaces the Implements-then-Bind pair used above, and this method takes no
            // read lock of its own. A reference that does not bind to a SystemEntity gives null.
            SystemEntity mSystem = DataModelHelper.TryBind<SystemEntity>(context, system);
            if (mSystem != null)
            {
                // get the AQWA data container
                foreach (DataContainerReference cont in mSystem.ContainsContainers)
                {
                    if (context.Project.GetContainerType(cont) == type)
                    {
                        return cont;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a list of containers that are direct downstream reference to a data container
        /// </summary>
        public static List<DataContainerReference> GetDownstreamReferencingAQWAContainers(IProtectedContext context, DataContainerReference ParentContainer, string containerTypeToFind)
        {
            // Works in two passes: first it collects every container of the requested type, then
            // it keeps those that take ParentContainer as a source. A source can count directly,
            // or one level deeper through an intermediate solution or setup source. Example:
            // results container R lists S under key "AqwaSolution", and S lists P among its
            // sources, so R is returned for parent P even though R does not reference P directly.
            // Chains longer than two links are not followed.
            List<DataContainerReference> queryContainers = new List<DataContainerReference>();

            // A list of the containers that are downstream referencing the AQWA Analysis container
            List<DataContainerReference> outputContainers = new List<DataContainerReference>();

            IEnumerable<DataContainerReference> containers = context.Project.GetContainers();

            // Find all containers of the requested type
            foreach (DataContainerReference cont in containers)
            {
                // The type comparison is exact, so the caller must pass the full prefixed
                // container type.
                if (context.Project.GetContainerType(cont).Equals(containerTypeToFind))
                {
                    queryContainers.Add(cont);
                }
            }

            // Find all containers which are downstream to the parent container
            foreach (DataContainerReference cont in queryContainers)
            {
                // The dictionary groups each container's source containers by a string key. The
                // key is checked below to decide whether to look one level further up.
                SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, cont);

                foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sources)
                {
                    foreach (DataContainerReference sourceCont in kvp.Value)
                    {
                        // This check keeps each container in the output at most once, even when
                        // several sources lead to the parent.
                        if (!outputContainers.Contains(cont))
                        {
                            if (sourceCont.Equals(ParentContainer))
                            {
                                outputContainers.Add(cont);
                            }
                            else if (kvp.Key == "AqwaSolution" || kvp.Key == "AqwaSetup")
                            {
                                // Check the sources of an intermediate solution or setup container
                                SourceContainerDictionary sources2 = GetSourcesForContainerQuery.InvokeAndWait(context, sourceCont);
                                foreach (KeyValuePair<string, List<DataContainerReference>> kvp2 in sources2)
                                {
                                    foreach (DataContainerReference sourceCont2 in kvp2.Value)
                                    {
                                        if (!outputContainers.Contains(cont) && sourceCont2.Equals(ParentContainer) )
                                        {
                                            outputContainers.Add(cont);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return outputContainers;
        }

        public static List<DataContainerReference> GetDownstreamReferencingAQWAContainers(IProtectedContext context, DataContainerReference ParentContainer, DataContainerReference container)
        {
            // Uses the full container type of the given container as the type to search for, then
            // runs the type-based search.
            string type = context.Project.GetContainerType(container);
            return GetDownstreamReferencingAQWAContainers(context, ParentContainer, type);
        }


        /// <summary>
        /// Searches the upstream trasnfer sources for a stable hashnumber
        /// </summary>
        public static string GetUpstreamTransferContainerHash(IProtectedContext context, DataContainerReference ParentContainer, DataContainerReference container)
        {
            // Holds the hash that is returned when no source container of the matching type
            // exists.
            string hash = "";

            // Find the container type
            string type = context.Project.GetContainerType(container);

            DataSourceHelper dHelper = new DataSourceHelper(context);

            // Find the source containers of the parent container
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, ParentContainer);

            // The loops do not stop at the first match. When several sources of ParentContainer
            // share the type, the hash read last wins.
            foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sources)
            {
                foreach (DataContainerReference sourceCont in kvp.Value)
                {
                    if (context.Project.GetContainerType(sourceCont) == type)
                    {
                        string toRemove = "Melmedex.AQWA.CoreAddin:";

                        // Create the subtype string

                        string subtype = type.Substring(toRemove.Length);
                        DataReference ele = dHelper.GetEntity(sourceCont, subtype);
                        // Reads the matching source entity's "StableHash" property and overwrites
                        // any hash found earlier.
                        hash = DataModelHelper.GetProperty<string>(context, ele, "StableHash");
                    }
                }
            }

            return hash;
        }

        /// <summary>
        /// Searches the upstream trasnfer sources of a specified datacontainerRefernce to find the matching container
        /// </summary>
        public static DataContainerReference GetUpstreamTransferContainer(IProtectedContext context, DataContainerReference ParentContainer, DataContainerReference container)
        {
            // Find the container type

            string type = context.Project.GetContainerType(container);

            DataSourceHelper dHelper = new DataSourceHelper(context);

            // Find the source containers of the parent container
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, ParentContainer);

            // Unlike GetUpstreamTransferContainerHash, this search returns on the first source of
            // ParentContainer whose full type equals that of the given container.
            foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sources)
            {

                foreach (DataContainerReference sourceCont in kvp.Value)
                {
                    if (context.Project.GetContainerType(sourceCont) == type)
                    {
                        return sourceCont;
                    }

                }
            }

            // Reached when ParentContainer has no source of the same type as the given container.
            return null;
            
        }



        /// <summary>
        /// Returns the reference of a cell data structure
        /// </summary>
        internal static DataReference GetCellReference(IQueryContext context, DataContainerReference dcref, string entityType = null)
        {
            // The branch is chosen by the full container type. Example:
            // "Melmedex.AQWA.CoreAddin:AqwaSolution" goes to GetEntity(dcref, "AqwaSolution"). Any
            // other type matches no branch and leaves cellRef null.
            DataReference cellRef = null;
            DataSourceHelper mHelper = new DataSourceHelper(context);
            string dcType = context.Project.GetContainerType(dcref);
            if (dcType == "Melmedex.AQWA.CoreAddin:AqwaModel")
            {
                // Model containers are read through a type query with TryFirst instead of
                // GetEntity, the same way GetModelObjectDataReference reads them.
                IEnumerable<DataReference> aqwaModels = ProjectSchematicHelper.GetDataReferencesByType(context, dcref, "AqwaModel");
                cellRef = aqwaModels.TryFirst();
            }
            else if (dcType == "Melmedex.AQWA.CoreAddin:AqwaSetup")
            {
                cellRef = mHelper.GetEntity(dcref, "AqwaSetup");
            }
            else if (dcType == "Melmedex.AQWA.CoreAddin:AqwaSolution")
            {
                cellRef = mHelper.GetEntity(dcref, "AqwaSolution");
            }
            else if (dcType == "Melmedex.AQWA.CoreAddin:AqwaResults")
            {
                cellRef = mHelper.GetEntity(dcref, "AqwaResults");
            }
            return cellRef;
        }
        #endregion // Collected methods
    }
}
