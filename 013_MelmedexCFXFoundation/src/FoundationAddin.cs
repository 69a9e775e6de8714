using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.ParameterManager.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using DataContainerReference = Melmedex.Core.DataModel.ProjectSystem.DataContainerReference;

namespace Melmedex.CFX.Foundation
{
    /// <summary>
    /// Provides the addin implementation
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public partial class FoundationAddin : PersistableAddinBase
    {
        /// <summary>
        /// The Addin Type Key.  Used to identify data for this addin
        /// </summary>
        internal const string AddinType = "Melmedex.CFX.Foundation.FoundationAddin";

        /// <summary>
        /// The addin name used for files.
        /// </summary>
        public const string FileAddinName = "CFX";

        /// <summary>
        /// The Key for Associating Container Key with the CFX Addin - governs the posistionin in system tree,
        /// and controls deferred loading for containers of this type.
        /// </summary>
        internal static ContainerKey ContainerKey = new ContainerKey();

        private DesignPointFileRemapObserver obs;

        /// <summary>
        /// Gets the version of this addin
        /// </summary>
        public override Version Version
        {
            get { return new Version(13, 0, 0, 0); }
        }

        /// <summary>
        /// Loads the addin
        /// </summary>
        /// <param name="context">A <see cref="AddinLoadContext" /> object.</param>
        public override void Load(AddinLoadContext context)
        {
            // Writes to the console at load start and finish, so a hang or failure during load can
            // be located between the two messages.
            System.Console.WriteLine("Melmedex.CFX.Foundation: Load Started");
            // Registers commands with the Command Manager
            context.CommandManager.RegisterAllFromExecutingAssembly();
         
            //Register CFX Commands
            LoadTimeInitializer.RegisterCommandsAndQueries(context);

            // Translations are loaded here before the design point handler is attached.
            LoadTimeInitializer.LoadTranslation();
            // Attached on load and detached in Unload.
            FrameworkEvents.Instance.DesignPointAboutToChange += this.FrameworkEventsDPAboutToChange;

            // Load translations for text defined in non-Gui assemblies
            TranslationFile.LoadTranslation("Addins/CFX");
                      
            // Any value turns developer tools on, even an empty string, because only the
            // variable's presence is checked.
            if (Environment.GetEnvironmentVariable("WB_CFX_DEVELOPER") != null)
            {
                _devToolsEnabled = true;
            }
            // The observer is built last, so if an earlier step throws, obs stays null and Unload
            // will throw on obs.Unsubscribe.
            obs = new Melmedex.Addins.Infrastructure.DesignPoints.DesignPointFileRemapObserver(AddinType, ContainerKey);
            System.Console.WriteLine("Melmedex.CFX.Foundation: Load Finished");
        }

        /// <summary>
        /// Unloads the addin
        /// </summary>
        /// <param name="context">A <see cref="AddinUnloadContext" /> object.</param>
        public override void Unload(AddinUnloadContext context)
        {
            FrameworkEvents.Instance.DesignPointAboutToChange -= this.FrameworkEventsDPAboutToChange;
            // Stops every solver session before the commands are unregistered, so no session is
            // left running against commands that no longer exist. The false argument is the
            // opposite of the design point path.
            FoundationAddin.AppManager.TerminateAll(false);
            obs.Unsubscribe();
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// A cast of a missing or non-bool "ChangeBaseDesignPoint" entry throws here, so the event
        /// data must always carry a bool under that key.
        /// </summary>
        void FrameworkEventsDPAboutToChange(object sender, FrameworkEventArgs e)
        {
            if ((bool)e.EventInformation.GetData("ChangeBaseDesignPoint"))
            {
                // Sessions run against the current base design point, so they are terminated
                // before it changes.
                FoundationAddin.AppManager.TerminateAll(true);
            }
        }

        #region Utility Methods

        /// <summary>
        /// Returns null when the view is null or is not the project schematic, or when no selected
        /// container has a CFX type. When several match, the first in selection order wins.
        /// </summary>
        internal static DataContainerReference GetSelectedCFXContainer(View view, IReadDataModel project)
        {
            if (view != null && view.Name == "ProjectSchematic")
            {
                var selection = view.GetSelection<DataContainerReference>();
                foreach (DataContainerReference containerRef in selection.Items)
                {
                    var type = project.GetContainerType(containerRef);
                    // Matching is by type-name prefix, so any container type under these three
                    // namespaces counts as a CFX container.
                    if (type.StartsWith("Melmedex.CFX.Foundation") ||
                        type.StartsWith("Melmedex.CFX.CFXCore") ||
                        type.StartsWith("Melmedex.CFX.CFDPost"))
                    {
                        return containerRef;
                    }
                }
            }
            return null;
        }

        ///<summary>
        /// Retrieve a cell template from the template library given the template cell name.
        ///</summary>
        internal static DataReference GetCellTemplateByName(IProtectedContext context, String name)
        {
            // Unlike GetSystemTemplateByName, this lookup takes no read lock on the schematic
            // container. Names are compared case-sensitively and the first match wins. Returns
            // null when there is no match.
            DataContainerReference projectSchematicContainer = context.Project.GetStaticContainer("Schematic");
            ReadOnlyCollection<DataReference> refs = context.Project.GetDataReferencesByType(projectSchematicContainer, "CellTemplate");
            DataReference result = null;
            foreach (DataReference temprefs in refs)
            {
                if (temprefs.Name == name)
                {
                    result = temprefs;
                    break;
                }
            }
            return result;
        }

        ///<summary>
        /// Retrieve a system template from the template library given the template name.
        ///</summary>
        internal static DataReference GetSystemTemplateByName(IProtectedContext context, String name)
        {
            DataContainerReference projectSchematicContainer = context.Project.GetStaticContainer("Schematic");
            ReadOnlyCollection<DataReference> refs;
            DataReference result = null;
            // The read lock covers both the query and the loop, so the list cannot change while it
            // is being scanned.
            using (context.ContainerReadLock(projectSchematicContainer))
            {
                refs = context.Project.GetDataReferencesByType(projectSchematicContainer, "Template");
                foreach (DataReference temprefs in refs)
                {
                    if (temprefs.Name == name)
                    {
                        result = temprefs;
                        break;
                    }
                }
            }
            return result;
        }

        #region System Factory Service Methods

        internal static string GetSystemDisplayName(IQueryContext context, DataContainerReference contRef)
        {
            // Only the first component of the container is used. An empty container gives
            // String.Empty.
            ReadOnlyCollection<DataReference> componentsInContainer = GetComponentsForContainerQuery.InvokeAndWait(context, contRef, false);
            DataReference component = null;
            if (componentsInContainer.Count > 0)
            {
                component = componentsInContainer[0];
            }
            string systemDisplayName = String.Empty;

            if (component != null)
            {
                DataReference sysRef = GetSystemForComponentQuery.InvokeAndWait(context, component);
                using (context.ContainerReadLock(sysRef.Container))
                {
                    // Returns null rather than empty if the property is not a string.
                    systemDisplayName = context.Project.GetProperty(sysRef, "DisplayText") as String;
                }
            }
            return systemDisplayName;
        }

        #endregion

        #endregion
        #region factory container duplicate helper methods

        /// <summary>
        /// Order matters here: container, then source save, then replication, then parameters, then
        /// per-object fixups. newSystemProperties must contain "UniqueSystemDirectoryName", or the
        /// indexer throws.
        /// </summary>
        internal static DataContainerReference DuplicateContainer(IFullContext context, string name, DataContainerReference source,
            Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Dictionary<string, List<string>> newSystemProperties,
            Assembly assembly, object containerKey)
        {
            string type = context.Project.GetContainerType(source);
            CFXDataObjectContainer oldCont = (CFXDataObjectContainer)context.Project.GetContainerObject(source, containerKey);
            CFXDataObjectContainer newCont = new CFXDataObjectContainer(assembly, type);
            // The new container is added to the project before any data is copied into it.
            DataContainerReference dst = context.Project.AddContainer(newCont, name, containerKey);
            string UDN = "";
            UDN = ListOperations.First(newSystemProperties["UniqueSystemDirectoryName"]);
            CFXDataObjectReplicator worker = new CFXDataObjectReplicator(oldCont, newCont, context, UpstreamContainerMap, UDN);
            SourceDataObject srcdata = null;
            using (context.ContainerReadLock(source))
            {
                // copy the data objects
                foreach (DataObject dataObj in oldCont.GetAllDataObjects())
                {
                    if (dataObj is SourceDataObject)
                    {
                        srcdata = dataObj as SourceDataObject;
                        // Only the first SourceDataObject is saved. Saving it makes the source's
                        // pending state current before replication reads it.
                        break;
                    }
                }
            }
            if (srcdata != null)
            {
                srcdata.SaveAllData(context);
            }
            // Fills UpstreamContainerMap, which the parameter duplication and PostDuplicate calls
            // below rely on.
            worker.LockAndReplicateAll(context, UpstreamContainerMap);

            //parameters - nb AFTER replication as we need the _ContainerMap to set the EXP bindings
            DuplicateParametersForContainerCommand.InvokeAndWait(context, oldCont.ContainerReference, newCont.ContainerReference);
            //specific duplicate cases
            foreach (DataObject dataObj in newCont.GetAllDataObjects())
            {
                // Runs after parameters are duplicated, so each object sees the final copied
                // state. No container lock is held during the enumeration.
                if (dataObj is ICustomDuplicate)
                {
                    ICustomDuplicate postDuplicateObject = dataObj as ICustomDuplicate;
                    postDuplicateObject.PostDuplicate(context, oldCont, UpstreamContainerMap, UDN);
                }
            }
            return dst;
        }

        /// <summary>
        /// The Design Exploration factory material duplicate service inherits the execution content (ExternalFileDataObjects)
        /// from the source DX material container.  The CUEPostTransformHelper (which is invoked as CUESourceDataObject.PostDuplicate)
        /// creates new ExternalFileDataObjects in the target DEVICE container and replaces the old references in the CUESourceDataObject
        /// with the new references.  This method swaps out the listed ExternalFileDataObject(s) inherited from the DX for those
        /// created for the device container.
        /// </summary>
        public static void RemoveUnusedExternalFilesAfterDuplication(IFullContext context, DataObjectContainer cont)
        {

            // If several CUESourceDataObjects exist, the last one found is used. With none,
            // nothing is removed.
            CUESourceDataObject source = null;
            List<ExternalFileDataObject> esources = new List<ExternalFileDataObject>();
            using (context.ContainerReadLock(cont.ContainerReference))
            {

                // copy the data objects
                foreach (DataObject dataObj in cont.GetAllDataObjects())
                {
                    if (dataObj is CUESourceDataObject)
                    {
                        source = dataObj as CUESourceDataObject;
                    }
                    else if (dataObj is ExternalFileDataObject)
                    {
                        esources.Add(dataObj as ExternalFileDataObject);
                    }
                }
            }
            if (source != null)
            {
                foreach (ExternalFileDataObject eFdo in esources)
                {
                    if (!(source.ExternalFileMap.ContainsValue(eFdo.GetDataReference())))
                    {
                        // Objects are collected under a read lock and deleted under separate write
                        // locks. An object is disposed before it is removed from the container.
                        eFdo.Dispose();
                        using (context.ContainerWriteLock(cont.ContainerReference))
                        {
                            cont.DeleteDataObject(eFdo);
                        }
                    }
                }
            }
        }

        #endregion

        #region interop
        /// <summary>
        /// Get the application manager.
        /// </summary>
        internal static ApplicationManager AppManager
        {
            // Lazy creation with no locking, so concurrent first access could create two managers.
            get
            {
                if (_appManager == null)
                {
                    _appManager = new ApplicationManager();
                }
                return _appManager;
            }
        }
        private static ApplicationManager _appManager;
        #endregion

        #region interop
        /// <summary>
        /// Returns true if QA dev tools have been enabled
        /// </summary>
        internal static bool DevToolsEnabled
        {
            get
            {
                return _devToolsEnabled;
            }
        }
        private static Boolean _devToolsEnabled = false;
        #endregion

        #region methods for IPersistableAddin implementation

        /// <summary>
        /// Determines the appropriate persistence scope for the project data container.
        /// This signals to Workbench the level of persistence to use when generating
        /// the data for a given data container type retrieved from a project.
        /// </summary>
        /// <param name="containerType">Data Container type name.</param>
        /// <returns>Persistence level for that container type.</returns>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // Every container type gets addin scope, whatever the type name.
            return PersistenceScope.Addin;
        }

        /// <summary>
        /// Performs post-processing on a container when it is restored from the persisted project.
        /// This method is only called once per container.
        /// </summary>
        /// <param name="container">The data container.</param>
        /// <param name="reference">The reference for the data container.</param>
        /// <param name="context">The persistence context.</param>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            ((PersistenceContext)context).ReKeyContainer((DataContainerReference)reference, ContainerKey);
        }

        #endregion
        /// <summary>
        /// Throws InvalidOperationException when the container has no component. Otherwise the
        /// state comes from the first component.
        /// </summary>
        internal static ComponentState GetCellStateForContainer(IQueryContext context, DataContainerReference dataContainerReference)
        {
            ReadOnlyCollection<DataReference> dataRefs = GetComponentsForContainerQuery.InvokeAndWait(context, dataContainerReference, false);
            if (dataRefs.Count.Equals(0))
            {
                throw new System.InvalidOperationException("Could not locate component for container.");
            }
            ComponentState state = GetComponentStateQuery.InvokeAndWait(context, dataRefs[0]);
            return state;
        }

    }
}
