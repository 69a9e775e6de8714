/*
 * Lets callers share one data-transfer object inside a project container, with each caller
 * identified by a GUID, and keeps a help-ID table loaded from XML. AcquireDataConnectionHelper
 * finds or builds a transfer object of type T, adds a new GUID to it and points its "Data"
 * property at a reference of the requested type. RetrieveDataHelper later finds the transfer
 * object whose "Guids" list holds that GUID and returns its "Data". ReleaseDataConnectionHelper
 * removes the GUID and deletes a transfer object once it holds none, so acquire must come before
 * retrieve and release. HelpIdHelper reads one XML file into three dictionaries on first use and
 * answers sidebar, tooltip and quick-help lookups from them.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using Melmedex.Utilities;
using Melmedex.Core.FileManagement.Commands;
using Path = System.IO.Path;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System.Xml;

namespace Melmedex.IceUtils
{
    #region Connection Utilities
    /// <summary>
    /// Acquires a connection: reuses the transfer object of type T whose name matches, or
    /// constructs one, then issues a new GUID bound to it.
    /// </summary>
    public class AcquireDataConnectionHelper<T> where T : DataTransfer
    {
        /// <summary>
        /// Entity.Container is the container that is searched and locked throughout.
        /// </summary>
        readonly DataReference Entity;
        /// <summary>
        /// DataType is the name an existing transfer object must carry to be reused, and the first
        /// constructor argument of a new one. It is not the same value as the dataType parameter of
        /// Execute.
        /// </summary>
        readonly string DataType;

        /// <summary>
        /// Constructor used by wrapper functions
        /// </summary>
        /// <param name="entity">Data Connection Reference</param>
        /// <param name="dataType">Type of Input Data to recieve</param>
        public AcquireDataConnectionHelper(DataReference entity, string dataType)
        {
            Entity = entity;
            DataType = dataType;
        }

        /// <summary>
        /// Called by wrapper functions.
        /// Performs main logic of Aquire Data Connections.
        /// Checks for exisiting Data Transfer functions, and if there is one associated with this connection creates and stores a GUID.
        /// If there is none, one is created and a GUID is created and stored.
        /// The function then returns the GUID.
        /// </summary>
        /// <param name="context">Workbench API context</param>
        /// <param name="containerKey">Container key</param>
        /// <param name="dataType">Type of Data object being passed</param>
        /// <returns>a GUID, of empty Guid if failed</returns>
        public Guid Execute(IFullContext context, ContainerKey containerKey, string dataType)
        {
            IEnumerable<DataReference> Existing = null;
            using (context.ContainerReadLock(Entity.Container))
            {
                // Existing objects are looked up by T's full type name string.
                Existing = context.Project.GetDataReferencesByType(Entity.Container, typeof(T).ToString());
            }

            foreach (DataReference data in Existing)
            {
                // The first existing object whose Name equals the DataType field is reused. The
                // dataType parameter only chooses what the new GUID's "Data" property points at.
                if (data.Name == DataType)
                {
                    // Because this path returns, a bind that yields null makes CreateAndSetGuid
                    // return Guid.Empty, and no new object is built.
                    var d = context.Project.TryBind<T>(data);
                    return CreateAndSetGuid(d, context, dataType);
                }
            }
            
            DataObjectContainer Data = null;

            using (context.ContainerReadLock(Entity.Container))
            {
                // No match was found, so a new object is built. The container's data object is
                // read under a read lock because it is the second constructor argument.
                Data = (DataObjectContainer)context.Project.GetContainerObject(Entity.Container, containerKey);
            }

            //Create Data Transfer Object
            Type factory = typeof(T);

            object[] constructorparams = null;
            constructorparams = new object[] { DataType, Data };
            // The constructor is chosen by reflection from the runtime types of (DataType, Data),
            // so T needs a public constructor whose parameters accept a string and that container
            // object.
            ConstructorInfo ctor = factory.GetConstructor(Type.GetTypeArray(constructorparams));

            T newObject;
            // Construction runs under a write lock on Data's container.
            using (context.ContainerWriteLock(Data.ContainerReference))
            {
                try
                {
                    // If no constructor matched, ctor is null and Invoke throws here, inside the
                    // try, so that case also ends with newObject set to null.
                    newObject = (T)ctor.Invoke(constructorparams);
                }
                catch (Exception)
                {
                    // Any failure during construction leaves newObject null, and CreateAndSetGuid
                    // then returns Guid.Empty without adding a GUID.
                    newObject = null;
                }
            }

            return CreateAndSetGuid(newObject, context, dataType);
        }

        /// <summary>
        /// Adds a fresh GUID to the transfer object and sets its "Data" property to the first
        /// reference of type dataType in the entity's container. Returns the GUID, or Guid.Empty
        /// for a null object.
        /// </summary>
        private Guid CreateAndSetGuid(DataTransfer data, IFullContext context, string dataType)
        {
            if(data == null)
            {
                return Guid.Empty;
            }

            // The GUID is added before "Data" is written. RetrieveDataHelper later finds the
            // object through this GUID.
            Guid valueToReturn = Guid.NewGuid();
            data.AddGuid(valueToReturn);

            DataReference dataToReference = null;

            // Only the first match is taken. If the container has no reference of type dataType,
            // dataToReference stays null, and that null is what RetrieveDataHelper later returns.
            using (context.ContainerReadLock(Entity.Container))
            {
                foreach (var item in context.Project.GetDataReferencesByType(Entity.Container, dataType))
                {
                    dataToReference = item;
                    break;
                }
            }
                
            using (context.ContainerWriteLock(Entity.Container))
            {
                // The property is written through the transfer object's own data reference, under
                // a write lock on the entity's container.
                context.Project.SetProperty(data.GetDataReference(), "Data", dataToReference);
            }

            return valueToReturn;
        }
    }

    /// <summary>
    /// Maps a GUID issued by the acquire helper back to the reference stored in the "Data" property
    /// of its transfer object. T is used only for its type name in the search.
    /// </summary>
    public class RetrieveDataHelper<T>
    {
        DataReference entity;
        Guid key;

        public RetrieveDataHelper(DataReference e, Guid k) { entity = e; key = k; }
        
        public DataReference Execute(IFullContext context, string type)
        {
            var source = FindTransferData(context);
            // No transfer object holds the key. This happens, for example, when acquire returned
            // Guid.Empty or the key was already released.
            if (source == null)
            {
                var error = new StringBuilder();
                error.AppendFormat("The Data Connection must be aquired before attempting to retrieve the data {0}:{1}", entity.Name, key.ToString());
                throw new Exception(error.ToString());
            }

            DataReference outputDataRef;
            using (context.ContainerWriteLock(source.Container))
            {                
                 // The result is null when acquire found no reference of the requested type.
                 outputDataRef = (DataReference)context.Project.GetProperty(source, "Data");
            }

            return outputDataRef;
        }

        private DataReference FindTransferData(IFullContext context)
        {
            IEnumerable<DataReference> results = null;

            using (context.ContainerReadLock(entity.Container))
            {
                // This search uses T's short type name, not its full name.
                results = context.Project.GetDataReferencesByType(entity.Container, typeof(T).Name);
            }

            // Each candidate is read under a lock on its own container. The first object whose
            // "Guids" list contains the key wins.
            foreach (var item in results)
            {
                using (context.ContainerReadLock(item.Container))
                {
                   // The cast requires the "Guids" property to hold a List<Guid>.
                   var guids = (List<Guid>)context.Project.GetProperty(item, "Guids");
                    if (guids.Contains(key))
                    {
                        return item;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Undoes an acquire by removing the GUID from matching transfer objects. A transfer object is
    /// deleted once no GUIDs remain on it.
    /// </summary>
    public class ReleaseDataConnectionHelper<T> where T : DataTransfer
    {
        DataReference entity;
        Guid key;

        public ReleaseDataConnectionHelper(DataReference e, Guid k) { entity = e; key = k; }

        public void Execute(IFullContext context, ContainerKey containerKey)
        {
            IEnumerable<DataReference> results = null;
            using (context.ContainerReadLock(entity.Container))
            {
                // Candidates are found by the literal type string "DataTransfer". Each one is then
                // bound as T, and any that do not bind are skipped.
                results = context.Project.GetDataReferencesByType(entity.Container, "DataTransfer");
            }

            // The matches are copied into a list first, so objects are deleted only after the
            // project's returned sequence has been fully read.
            List<DataReference> refListToDelete = new List<DataReference>();
            foreach (var item in results)
            {
                refListToDelete.Add(item);
            }

            foreach (var item in refListToDelete)
            {
                // The key is removed from every transfer object that binds, not only from the
                // first one that holds it.
                var dataTransfer = context.Project.TryBind<T>(item);
                if (dataTransfer == null)
                {
                    continue;
                }

                //Find all GUID's for this data tansfer object
                var guids = dataTransfer.RemoveGuid(key);

                //If this function is the last one associated with this data transfer object, then delete the transfer object
                if (guids == 0)
                {
                    // The value RemoveGuid returns is treated as the number of GUIDs left. At zero
                    // the transfer object is deleted from the container's data object, under a
                    // write lock.
                    DataObjectContainer Data = null;
                    using (context.ContainerReadLock(entity.Container))
                    {
                        Data = (DataObjectContainer)context.Project.GetContainerObject(entity.Container, containerKey);
                    }
                    using (context.ContainerWriteLock(entity.Container))
                    {
                        Data.DeleteDataObject(dataTransfer);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Help IDs shared across the process, loaded from one XML file the first time Instance is
    /// called.
    /// </summary>
    public class HelpIdHelper
    {
        /// <summary>
        /// Maps a container base name, or a prefix of one, to a help ID for each State.
        /// </summary>
        Dictionary<string, Dictionary<Melmedex.ProjectSchematic.State, string>> _quickHelpIdLists = new Dictionary<string, Dictionary<Melmedex.ProjectSchematic.State, string>>();
        Dictionary<string, string> _sidebarHelpIds = new Dictionary<string, string>();
        Dictionary<string, string> _tooltipHelpIds = new Dictionary<string, string>();

        /// <summary>
        /// The shared instance. The first call with a non-null addinName fixes it, and names passed
        /// later are ignored. A first call with null returns null.
        /// </summary>
        static HelpIdHelper _instance = null;
        public HelpIdHelper()
        { }

        private static HelpIdHelper InitInstance(string addinName)
        {
            if (_instance == null && addinName != null)
            {
                _instance = new HelpIdHelper();
                string parentDir = ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/Icepak");
                StringBuilder pathName = new StringBuilder();
                // The name is appended directly, with no separator: for addinName "Foo" the path
                // is the module root, a separator, then "FooHelpIds.xml".
                pathName.AppendFormat("{0}{1}{2}{3}", parentDir, System.IO.Path.DirectorySeparatorChar, addinName, "HelpIds.xml");
                // _instance is assigned before Load runs. If Load throws, later calls return the
                // same instance with its empty tables and do not reload.
                _instance.Load(pathName.ToString());
            }

            return _instance;
        }
        public static HelpIdHelper Instance(string addinName)
        {
            return InitInstance(addinName);
        }

        /// <summary>
        /// Returns null both for an unknown template and for an empty help ID. A null templateName
        /// makes TryGetValue throw.
        /// </summary>
        public string GetSidebarHelpId(string templateName)
        {
            string helpId = null;
            _sidebarHelpIds.TryGetValue(templateName, out helpId);

            if (String.IsNullOrEmpty(helpId))
                return null;

            return helpId;
        }

        public string GetTooltipHelpId(string templateName)
        {
            string helpId = null;
            _tooltipHelpIds.TryGetValue(templateName, out helpId);

            if (String.IsNullOrEmpty(helpId))
                return null;

            return helpId;
        }

        /// <summary>
        /// Tries an exact match on the container's BaseName first. Otherwise it uses the first key
        /// that is a prefix of the name, so a key "Foo" serves a container named "Foo2".
        /// </summary>
        public string GetQuickHelpId(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, Melmedex.ProjectSchematic.State state)
        {
            var containerName = container.BaseName;

            Dictionary<Melmedex.ProjectSchematic.State, string> helpIdList;
            _quickHelpIdLists.TryGetValue(containerName, out helpIdList);

            // An exact entry ends the search even when it has no ID for this state. In that case
            // null is returned and no prefix key is tried.
            if (helpIdList != null)
            {
                string helpId = null;
                helpIdList.TryGetValue(state, out helpId);

                if (String.IsNullOrEmpty(helpId))
                    return null;

                return helpId;
            }

            var iter = _quickHelpIdLists.GetEnumerator();
            while (iter.MoveNext())
            {
                // When several keys are prefixes of the name, the first one enumerated wins. Its
                // result is final even if it has no ID for the state.
                if (containerName.StartsWith(iter.Current.Key))
                {
                    string helpId = null;
                    iter.Current.Value.TryGetValue(state, out helpId);

                    if (String.IsNullOrEmpty(helpId))
                        return null;

                    return helpId;
                }
            }

            return null;
        }

        private void Load(string xmlFileName)
        {
            var doc = new System.Xml.XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched.
            doc.XmlResolver = null;
            try
            {
                // Load errors, such as a missing file, reach the caller unchanged.
                doc.Load(xmlFileName);
            }
            catch (System.Exception)
            {
                throw;
            }

            // If there is no root HelpIds element, all three tables stay empty.
            XmlNode baseNode = doc.SelectSingleNode("/HelpIds");
            if (baseNode == null)
                return;

            foreach (XmlNode parentNode in baseNode.ChildNodes)
            {
                if (parentNode.Name == "QuickHelpIdList")
                {
                    // Each child of QuickHelpIdList needs a "For" attribute, and each of its
                    // children needs a "State" attribute that names a State value. A missing
                    // attribute, an unknown name or a duplicate key throws and stops the load.
                    foreach (XmlNode childNode in parentNode.ChildNodes)
                    {
                        var state = new Dictionary<Melmedex.ProjectSchematic.State, string>();
                        foreach (XmlNode helpIdNode in childNode.ChildNodes)
                        {
                            var attribute = helpIdNode.Attributes.GetNamedItem("State");
                            var stateType = (Melmedex.ProjectSchematic.State)Enum.Parse(typeof(Melmedex.ProjectSchematic.State), attribute.Value);
                            var helpId = helpIdNode.InnerText;
                            state.Add(stateType, helpId);
                        }

                        var attr = childNode.Attributes.GetNamedItem("For");
                        _quickHelpIdLists.Add(attr.Value, state);
                    }
                }
                else if (parentNode.Name == "SidebarHelpIds")
                {
                    foreach (XmlNode helpIdNode in parentNode.ChildNodes)
                    {
                        // Sidebar entries without a "For" attribute are skipped. A duplicate "For"
                        // value makes Add throw.
                        var attribute = helpIdNode.Attributes.GetNamedItem("For");
                        if (attribute != null)
                        {
                            var helpId = helpIdNode.InnerText;
                            _sidebarHelpIds.Add(attribute.Value, helpId);
                        }
                    }
                }
                else if (parentNode.Name == "TooltipHelpIds")
                {
                    foreach (XmlNode helpIdNode in parentNode.ChildNodes)
                    {
                        // Tooltip entries follow the same rules as the sidebar entries.
                        var attribute = helpIdNode.Attributes.GetNamedItem("For");
                        if (attribute != null)
                        {
                            var helpId = helpIdNode.InnerText;
                            _tooltipHelpIds.Add(attribute.Value, helpId);
                        }
                    }
                }
            }
        }
    }
    #endregion
}
