/*
 * Keeps this add-in's geometry containers in step with project, design-point, file and view events
 * raised by the framework. The constructor subscribes every handler and caches the design-point
 * update manager. The update-start, all-updates-completed and design-point-change handlers share
 * that manager, and its IsDPUpdateAll flag carries an update-all batch from its "Before" phase to
 * its completion. Most handlers work the same way: list the containers of type AddIn_ID plus
 * ":Geometry", resolve each one's Geometry data reference through Addin, then read or write its
 * properties. Project replace, revert, save and exit check that no editor is busy or close running
 * editors. Relink, repair, partial-update deletion and design-point change keep geometry file
 * paths, registered file info and transfer files pointing at the right files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.DesignModeler.Utilities.CAD;
using Melmedex.Utilities;
using Melmedex.Core;

using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Events;
using Melmedex.UI;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Reacts only through the subscriptions made in its constructor; it has no public members, so
    /// building an instance is the whole setup.
    /// </summary>
    internal class FrameworkEventHandler
    {
        /// <summary>
        /// Design-point update manager from Addin, shared by the update, completion and
        /// design-point-change handlers. Its IsDPUpdateAll flag is set by
        /// frameworkEvents_AboutToUpdateDPs and cleared by frameworkEvents_CompletedDPs.
        /// </summary>
        private DesignPointUpdateManager _dpUpdateMgr;
        /// <summary>
        /// Wires all handlers to the framework event singleton, to the design-point event source
        /// and to the UI events. Then it fetches the update manager the design-point handlers rely
        /// on.
        /// </summary>
        internal FrameworkEventHandler()
        {
            // One shared event source serves project, system, entity, file and session events;
            // each handler receives FrameworkEventArgs whose EventInformation carries its data
            // keyed by name.
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.SystemFullyCreated += new EventHandler<FrameworkEventArgs>(frameworkEvents_SystemFullyCreated);
            frameworkEvents.SystemAboutToDelete += new EventHandler<FrameworkEventArgs>(frameworkEvents_SystemAboutToDelete);
            frameworkEvents.EntityModified += new EventHandler<FrameworkEventArgs>(frameworkEvents_EntityModified);
            frameworkEvents.ProjectAboutToReplace += new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectAboutToReplace);
            frameworkEvents.ProjectAboutToRevert += new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectAboutToRevert);
            frameworkEvents.ProjectAboutToSave += new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectAboutToSave);
            frameworkEvents.ProjectReplaced += new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectReplaced);
            frameworkEvents.ProjectUnarchived += new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectUnarchived);
            frameworkEvents.ProjectSaved += new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectSaved);
            frameworkEvents.ProjectUnitSystemChanged += new EventHandler<FrameworkEventArgs>(frameworkEvents_ProjectUnitSystemChanged);

            // Design-point update start and completion come from a separate source with their own
            // argument types, so they are subscribed through DesignPointEventSource and not
            // FrameworkEvents.
            DesignPointEventSource.GetEventSource().Update += new EventHandler<UpdateEventArgs>(frameworkEvents_AboutToUpdateDPs);
            DesignPointEventSource.GetEventSource().AllUpdatesCompleted += new EventHandler<AllUpdatesCompletedEventArgs>(frameworkEvents_CompletedDPs);

            frameworkEvents.DesignPointChanged += new EventHandler<FrameworkEventArgs>(frameworkEvents_DesignPointChanged);
            frameworkEvents.AboutToDeleteDesignPointFilesFromPartialUpdate += 
                new EventHandler<FrameworkEventArgs>(frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate);

            frameworkEvents.FilesRelinked += new EventHandler<FrameworkEventArgs>(frameworkEvents_FilesRelinked);
            frameworkEvents.FilesRepaired += new EventHandler<FrameworkEventArgs>(frameworkEvents_FilesRepaired);

            frameworkEvents.SessionExiting += new EventHandler<FrameworkEventArgs>(frameworkEvents_SessionExiting);

            // View coordinate map changes arrive through the UI sub-object of the same framework
            // events.
            frameworkEvents.UIEvents.ViewCoordinateMapChanged += new EventHandler<FrameworkEventArgs>(UIEvents_ViewCoordinateMapChanged);

            // Taken after the subscriptions; the update, completion and design-point-change
            // handlers all dereference this field.
            _dpUpdateMgr = Addin.GetDPUpdateMgr();
            
        }

        /// <summary>
        /// Pushes the project's configured length and angle units to every geometry editor that is
        /// running, so open editors follow a unit system change without being reopened.
        /// </summary>
        private void frameworkEvents_ProjectUnitSystemChanged(object sender, FrameworkEventArgs e)
        {
            // Without a context there is no project to list containers from and no unit
            // configuration to read, so nothing is done.
            if (e.Context == null) {
                return;
            }

            // Get unit to set for attached geometry editors
            string configLengthUnit = Addin.GetLengthUnit(e.Context);
            // Both units are read once from the context and applied to every qualifying container
            // in the loop below.
            string configAngleUnit = Addin.GetAngleUnit(e.Context);

            // Set unit on attached geometry editors
            foreach (DataContainerReference geomContainerRef in
                e.Context.Project.GetContainersByType(Addin.AddIn_ID+":Geometry"))
            {
                // Get geometry data object for this container
                DataReference geomDataRef = Addin.GetDataReferenceFromContainer (e.Context, 
                                                                                 geomContainerRef,
                                                                                 "Geometry");
                // The bound object gives access to the live editor; the IsRunning property is read
                // separately through DataModelHelper below.
                GeometryDataObject geomDataObject = e.Context.Project.Bind<GeometryDataObject>(geomDataRef);

                // Continue loop if geometry editor is not attached to this container.
                bool isRunning = DataModelHelper.GetProperty<bool>(e.Context,
                                                                   geomDataRef,
                                                                   "IsRunning");
                // Containers whose editor is not running, or whose geometry is flagged
                // IsSpaceClaimGeometry, are skipped and get no SetLengthUnit call.
                if (!isRunning || geomDataObject.IsSpaceClaimGeometry) {
                    continue;
                }

                // Set lengh unit to proper value
                geomDataObject.GeometryEditor.SetLengthUnit(configLengthUnit,
                                                            configAngleUnit);
            }
        }

        /// <summary>
        /// When a system is fully created, picks an icon for each of this add-in's containers in it
        /// and, for a running editor, sets the system name. The icon depends on editor state and on
        /// the geometry file path.
        /// </summary>
        private void frameworkEvents_SystemFullyCreated(object sender, FrameworkEventArgs e)
        {
            // This is a direct cast, so event data under "System" that is not a DataReference
            // throws here.
            DataReference systemRef = (DataReference)e.EventInformation.GetData("System");
            IEnumerable<DataContainerReference> dataContainers = null;
            // A null result means the system lists no containers, and the handler then does
            // nothing.
            dataContainers = DataModelHelper.GetProperty<IEnumerable<DataContainerReference>>(e.Context, systemRef, DataModelStrings.ContainsContainers);
            if (dataContainers != null)
            {
                foreach (DataContainerReference containerRef in dataContainers)
                {
                    // Only containers of this add-in's component type are handled; other
                    // containers in the same system are left to their own owners.
                    if (e.Context.Project.GetContainerType(containerRef) == Addin.ComponentType)
                    {
                        // Determine which icon to use for this system.
                        DataReference geometryRef = Addin.GetDataReferenceFromContainer(e.Context, containerRef, DataModelObjectNames.Geometry);
                        string geometryFilePath = null;
                        geometryFilePath = DataModelHelper.GetProperty<string>(e.Context, geometryRef, DataModelStrings.GeometryFilePath);
                        string icoName = null;
                        bool isRunning = DataModelHelper.GetProperty<bool>(e.Context, geometryRef, DataModelStrings.IsRunning);
                        bool isSCDocument = DataModelHelper.GetProperty<bool>(e.Context, geometryRef, DataModelStrings.IsSpaceClaimGeometry);

                        // Icon choice in three cases. A running editor flagged as the other
                        // geometry type gets the "SpaceClaim" image, and any other running editor
                        // gets "DesignModeler". A stopped editor with a file path gets an icon
                        // from the file name. A stopped editor with an empty path leaves icoName
                        // null.
                        if (isRunning)
                        {
                            if (isSCDocument)
                            {
                                icoName = Addin.getImageName("SpaceClaim");
                            }
                            else
                            {
                                icoName = Addin.getImageName("DesignModeler");
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(geometryFilePath))
                            {
                                // Whether the path is special changes how GetIconFromFileName maps
                                // the file name to an icon.
                                bool isSpecialFile = Addin.IsFilePathSpecial(geometryFilePath);
                                icoName = Addin.GetIconFromFileName(geometryFilePath, isSpecialFile);
                            }
                        }

                        // If the path is empty or the file extension does not match a DSGeometry file, then no image is set and the project schematic tries to determine the image by itself.
                        if (icoName != null)
                        {
                            // Runs synchronously, so the icon is set before the next container is
                            // handled.
                            SetIconForContainerCommand.InvokeAndWait(e.Context, containerRef, icoName);
                        }

                        // The system name is only set when an editor is attached; stopped
                        // containers keep their current name.
                        if (isRunning)
                        {
                            Addin.SetSystemName(e.Context, containerRef);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Vetoes the deletion of a system while the geometry editor of any of its containers is
        /// busy.
        /// </summary>
        private void frameworkEvents_SystemAboutToDelete(object sender, FrameworkEventArgs e)
        {
            // With no context there is no project to ask for container types, so the deletion goes
            // ahead unchecked.
            if (e.Context == null) {
                return;
            }

            // A safe cast: if the data is missing or of another collection type, dataContainers is
            // null and nothing is checked.
            ReadOnlyCollection<DataContainerReference> dataContainers = e.EventInformation.GetData("DataContainers") as ReadOnlyCollection<DataContainerReference>;
            if (dataContainers != null)
            {
                foreach (DataContainerReference containerRef in dataContainers)
                {
                    if (e.Context.Project.GetContainerType(containerRef) == Addin.ComponentType)
                    {
                        DataReference geometryDataReference = Addin.GetDataReferenceFromContainer(e.Context, containerRef, DataModelObjectNames.Geometry);
                        // The exception passes out of this handler to the code that raised the
                        // event, which stops the deletion before it happens. Containers after a
                        // busy one are not checked.
                        Addin.throwExceptionIfGeometryAppBusy(e.Context, geometryDataReference);
                    }
                }
            }
        }

        /// <summary>
        /// Handles property changes on data in this add-in's containers. A writable parameter
        /// change marks the geometry out of date. A change to an import option signals an updated
        /// geometry. A display-text change on a system refreshes the system name.
        /// </summary>
        private void frameworkEvents_EntityModified(object sender, FrameworkEventArgs e)
        {
            StandardDataEvent standardDataEvent = e.EventInformation as StandardDataEvent;
            if (standardDataEvent != null)
            {
                DataReference dataReference = standardDataEvent.GetData("Entity") as DataReference;
                if (dataReference != null)
                {
                    // A direct cast that lets null through; a missing usage map only matters in
                    // the parameter branch, which checks it for null.
                    Melmedex.Utilities.Collections.ReadOnlyDictionary<string, SpecUsage> specDictionary = (Melmedex.Utilities.Collections.ReadOnlyDictionary<string, SpecUsage>)standardDataEvent.GetData("PropertyChangeUsages");
                    DataContainerReference containerReference = dataReference.Container;
                    string componentType = e.Context.Project.GetContainerType(containerReference);
                    if (componentType == Addin.ComponentType)
                    {
                        // A prefix match, so every data type whose name starts with the
                        // ParameterAdapter string takes this branch.
                        if (dataReference.Type.StartsWith(DataModelStrings.ParameterAdapter))
                        {
                            if (specDictionary != null)
                            {
                                if (specDictionary.ContainsKey(DataModelStrings.Value))
                                {
                                    // Only a change to a parameter Value whose usage is not
                                    // ReadOnly counts. For example, a map of Value to ReadOnly
                                    // leaves the geometry state untouched.
                                    if (specDictionary[DataModelStrings.Value] != SpecUsage.ReadOnly)
                                    {
                                        DataReference geometryRef;
                                        geometryRef = Addin.GetDataReferenceFromContainer(e.Context, containerReference, DataModelObjectNames.Geometry);
                                        // While the model is being generated, parameter value
                                        // changes neither move the state nor set
                                        // AreParametersOutOfDate.
                                        bool generatingProduct = DataModelHelper.GetProperty<bool>(e.Context, geometryRef, DataModelStrings.IsGeneratingModel);
                                        if (!generatingProduct)
                                        {
                                            // The state goes to NeedsUpgrade and the out-of-date
                                            // flag is set together. Both writes go to the Geometry
                                            // object, not to the parameter that changed.
                                            Addin.SetState(e.Context, geometryRef, Melmedex.ProjectSchematic.State.NeedsUpgrade, DataModelStrings.ObjectState);
                                            DataModelHelper.SetProperty<bool>(e.Context, geometryRef, DataModelStrings.AreParametersOutOfDate, true);
                                        }
                                    }
                                }
                            }
                        }
                        else if (dataReference.Type == DataModelObjectNames.Geometry)
                        {
                            // Import option changes only matter for a container holding
                            // significant data whose geometry state is Updated; in any other state
                            // the change is ignored here.
                            if (e.Context.Project.ContainsSignificantData(dataReference.Container))
                            {
                                if (Addin.ConvertIntObjectState2EnumState(DataModelHelper.GetProperty<int>(e.Context, dataReference, DataModelStrings.ObjectState)) == Melmedex.ProjectSchematic.State.Updated)
                                {
                                    // Missing or wrongly typed property lists end the whole
                                    // handler, since nothing else is left to do for this event.
                                    ReadOnlyCollection<string> properties = standardDataEvent.GetData("Properties") as ReadOnlyCollection<string>;
                                    if (properties == null) {
                                        return;
                                    }

                                    bool changed = false;
                                    // Stops at the first import option found, so
                                    // GeometryEditorSignalUpdated runs at most once per event. For
                                    // example, properties [DisplayText, GeometryImportSolidBodies,
                                    // GeometryImportLineBodies] give one call, made at the second
                                    // entry.
                                    foreach (string modifiedProperty in properties)
                                    {
                                        switch (modifiedProperty)
                                        {
                                            case "GeometryImportSolidBodies":
                                            case "GeometryImportSurfaceBodies":
                                            case "GeometryImportLineBodies":
                                            case "GeometryImportParameters":
                                            case "GeometryImportParametersFilter":
                                            case "GeometryImportCadAttributes":
                                            case "GeometryImportCadAttributesFilter":
                                            case "GeometryImportNamedSelections":
                                            case "GeometryImportNamedSelectionsFilter":
                                            case "GeometryImportDPUpdateOptimizeToggle":
                                            case "GeometryImportMaterialProperties":
                                            case "GeometryImportAnalysisType":
                                            case "GeometryImportCadAssociativity":
                                            case "GeometryImportCoordinateSystems":
                                            case "GeometryImportCoordinateSystemsFilter":
                                            case "GeometryImportWorkPoints":
                                            case "GeometryImportSavePartFile":
                                            case "GeometryImportImportUsingInstances":
                                            case "GeometryImportSmartUpdate":
                                            case "GeometryImportComparePartsOnUpdate":
                                            case "GeometryImportComparePartsTolerance":
                                            case "GeometryImportProcessEnclosures":
                                            case "GeometryImportMixedResolutionOption":
                                            case "GeometryImportWeightclass":
                                            case "GeometryImportFlattenAssembly":
                                            case "GeometryImportDecomposeDisjointFaces":
                                            case "GeometryImportSpaceClaimExplodeUnsharedComponents":
                                                {
                                                    Addin.GeometryEditorSignalUpdated(e.Context, dataReference.Container, true);
                                                    changed = true;
                                                    // This break only leaves the switch; the changed
                                                    // flag checked right after is what ends the foreach.
                                                    break;
                                                }
                                        }
                                        if (changed == true) {
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                        else if (dataReference.Type == DataModelObjectNames.System)
                        {
                            // if display text is changed then filter it.
                            ReadOnlyCollection<string> properties = standardDataEvent.GetData("Properties") as ReadOnlyCollection<string>;
                            // A null list ends the handler, just as in the geometry branch.
                            if (properties == null) {
                                return;
                            }

                            foreach (string modifiedProperty in properties)
                            {
                                // UpdateSystemName gets the whole event information, not the
                                // single property name; it is called once for each DisplayText
                                // entry in the list.
                                if (modifiedProperty == DataModelObjectNames.DisplayText)
                                {
                                    Addin.UpdateSystemName(e.Context, e.EventInformation);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Before the project is replaced, each geometry container is checked for a busy editor,
        /// and then its editor is closed if open.
        /// </summary>
        private void frameworkEvents_ProjectAboutToReplace(object sender, FrameworkEventArgs e)
        {
            // Check and close happen container by container, so if a later container throws as
            // busy, the editors of earlier containers are already closed.
            foreach (DataContainerReference geometrycontainerRef in e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                DataReference geometryDataReference = Addin.GetDataReferenceFromContainer(e.Context, 
                                                                                          geometrycontainerRef, 
                                                                                          DataModelObjectNames.Geometry);
                // Throwing here stops the replacement and leaves this container's editor open.
                Addin.throwExceptionIfGeometryAppBusy(e.Context, geometryDataReference);

                Addin.CloseGeometryEditorIfOpen(e.Context, geometryDataReference, false);
            }
        }

        /// <summary>
        /// Same check-then-close pass as the replace handler, done before a revert, with a guard
        /// for a missing context.
        /// </summary>
        private void frameworkEvents_ProjectAboutToRevert(object sender, FrameworkEventArgs e)
        {
            if (e.Context == null) {
                return;
            }

            // As in the replace handler, editors handled before a busy container stay closed when
            // the exception stops the revert.
            foreach (DataContainerReference geometrycontainerRef in e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                DataReference geometryDataReference = Addin.GetDataReferenceFromContainer(e.Context, 
                                                                                          geometrycontainerRef, 
                                                                                          DataModelObjectNames.Geometry);
                Addin.throwExceptionIfGeometryAppBusy(e.Context, geometryDataReference);

                Addin.CloseGeometryEditorIfOpen(e.Context, geometryDataReference, false);
            }
        }

        /// <summary>
        /// Before saving, only checks that no geometry editor is busy; running editors stay open
        /// through the save.
        /// </summary>
        private void frameworkEvents_ProjectAboutToSave(object sender, FrameworkEventArgs e)
        {
            if (e.Context == null) {
                return;
            }

            foreach (DataContainerReference geometrycontainerRef in e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                DataReference geometryDataReference = Addin.GetDataReferenceFromContainer(e.Context, 
                                                                                          geometrycontainerRef, 
                                                                                          DataModelObjectNames.Geometry);
                // A busy editor throws, and the exception leaves this handler and stops the save.
                Addin.throwExceptionIfGeometryAppBusy(e.Context, geometryDataReference);
            }
        }

        /// <summary>
        /// After a project replacement, refreshes the cached design-point and project-files
        /// locations, then brings each geometry's stored file path and icon in line with its file
        /// reference.
        /// </summary>
        private void frameworkEvents_ProjectReplaced(object sender, FrameworkEventArgs e)
        {
            // The cached directory values are refreshed first, which keeps the path read from the
            // file reference below in step with the new project.
            Addin.UpdateCachedDesignPointDirectoryName(e.Context);
            Addin.UpdateCachedProjectFilesDirectoryPath(e.Context);

            IEnumerable<DataContainerReference> geometryContainers = e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry);
            foreach (DataContainerReference geometryContainerRef in geometryContainers)
            {
                DataReference geometryRef = Addin.GetDataReferenceFromContainer(e.Context, geometryContainerRef, DataModelObjectNames.Geometry);

                // A null reference means the geometry has no attached file; its path is left
                // alone, but its icon is still refreshed.
                DataReference geometryFileRef = DataModelHelper.GetProperty<DataReference>(e.Context, geometryRef, "GeomFileReference");
                if (geometryFileRef != null)
                {
                    // Update geometry file path, to be consistant with the reference itself

                    string storedPath = DataModelHelper.GetProperty<string>(e.Context, geometryRef, DataModelStrings.GeometryFilePath);
                    string referencePath = Addin.GetFilePathFromDataReference(e.Context, geometryFileRef);

                    // Only writes when the stored path differs from the reference's path, so an
                    // unchanged geometry gets no property write.
                    if (referencePath != storedPath)
                    {
                        DataModelHelper.SetProperty<string>(e.Context, geometryRef, DataModelStrings.GeometryFilePath, referencePath);
                    }
                }

                // Passing null as the file lets the icon helper decide from the container's
                // current data.
                Addin.UpdateGeometryDataObjectIcon(e.Context, geometryContainerRef, null);
            }
        }

        /// <summary>
        /// An unarchived project only needs the project-files path refreshed; the design-point
        /// directory name cache is not touched.
        /// </summary>
        private void frameworkEvents_ProjectUnarchived(object sender, FrameworkEventArgs e)
        {
            Addin.UpdateCachedProjectFilesDirectoryPath(e.Context);
        }

        /// <summary>
        /// After a save, renames each geometry's autosave files from names keyed by the process id
        /// to names keyed by the project file name. They then stay with the saved project instead
        /// of this session.
        /// </summary>
        private void frameworkEvents_ProjectSaved(object sender, FrameworkEventArgs e)
        {
            // baseName drops folder and extension; a project file named Beam with any extension
            // gives "Beam".
            string baseName = Path.GetFileNameWithoutExtension(e.Context.Project.FileManager.GetProjectFilePath());
            int pid = System.Diagnostics.Process.GetCurrentProcess().Id;
            string version = ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString;
            // The temporary folder comes from the ProjectTemporaryFilesFolder preference and is
            // used as given; a null value yields paths that start at the separator.
            string tempFolder = GetPreferenceValueQuery.InvokeAndWait(e.Context, "ProjectTemporaryFilesFolder") as string;

            foreach (DataContainerReference geomContainer in e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                // Each container has its own try, so any exception, such as a failed Move, skips
                // the rest of that container's files and moves on to the next container.
                try
                {
                    DataReference geometryDataReference = Addin.GetDataReferenceFromContainer(e.Context, geomContainer, DataModelObjectNames.Geometry);
                    string systemDirectory = Addin.GetUniqueSystemDirectoryForContainer(e.Context, geomContainer);

                    // With temp folder T, version V, process id 4120 and system directory SYS, the
                    // prefix is T, "agptmpV", "AutoSave" and "4120-SYS", joined by the directory
                    // separator.
                    string tmpFilePrefix = tempFolder + Path.DirectorySeparatorChar +
                        "agptmp" + version + Path.DirectorySeparatorChar +
                        "AutoSave" + Path.DirectorySeparatorChar +
                        pid + "-" + systemDirectory;
                    // Same folder as the temp prefix, with the process id swapped for the project
                    // base name. In the example above it ends in "Beam-SYS".
                    string newSaveFilePrefix = tempFolder + Path.DirectorySeparatorChar +
                        "agptmp" + version + Path.DirectorySeparatorChar +
                        "AutoSave" + Path.DirectorySeparatorChar +
                        baseName + "-" + systemDirectory;

                    // Slots 00 to 19 are each checked on their own, so gaps are fine. If only
                    // slots 00 and 05 exist, exactly two files are moved.
                    for (int i = 0; i < 20; ++i)
                    {
                        // The "00" format pads to two digits, so i = 3 gives the suffix
                        // ".agdb-03".
                        string tmpFileName = tmpFilePrefix + ".agdb-" + i.ToString("00");
                        string newFileName = newSaveFilePrefix + ".agdb-" + i.ToString("00");
                        if (System.IO.File.Exists(tmpFileName))
                        {
                            // Delete does not throw when the target is absent, and clearing it
                            // first is needed because Move fails if the destination already
                            // exists.
                            System.IO.File.Delete(newFileName);
                            System.IO.File.Move(tmpFileName, newFileName);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Starts an update-all batch on the update manager in the "Before" phase of either an
        /// update of all design points or a project update via RSM. Other update kinds and phases
        /// are ignored.
        /// </summary>
        private void frameworkEvents_AboutToUpdateDPs(object sender, UpdateEventArgs e)
        {
            if (UpdateEventHelper.IsUpdateAllDesignPointsUpdate(e) || UpdateEventHelper.IsProjectUpdateViaRsm(e)) 
            {
                if (e.ActionState == ActionState.Before)
                {
                    // If there is no command context, this event can be skipped,
                    // nothing works with it further on
                    if (e.Context == null)
                    {
                        // Returning here leaves IsDPUpdateAll false, so the matching completion
                        // event will not call handleDPCompletion either.
                        return;                    
                    }
                    //=> 'update all' - skip all unprocessed events from the event queue
                    _dpUpdateMgr.IsDPUpdateAll = true;
                    // The flag is set before beginUpdate, so it is already true while beginUpdate
                    // runs.
                    _dpUpdateMgr.beginUpdate(e.Context);
                }
            }
        }
        /// <summary>
        /// Finishes an update-all batch only if frameworkEvents_AboutToUpdateDPs started one; other
        /// completions pass through untouched.
        /// </summary>
        private void frameworkEvents_CompletedDPs(object sender, AllUpdatesCompletedEventArgs e)
        {
            if (_dpUpdateMgr.IsDPUpdateAll)
            {
                // The flag is cleared before handleDPCompletion runs, so a second completion event
                // for the same batch does nothing.
                _dpUpdateMgr.IsDPUpdateAll = false;
                // The context comes from Addin.GetCommandContext rather than from the completion
                // arguments.
                _dpUpdateMgr.handleDPCompletion(Addin.GetCommandContext(), true);
            }
        }

        private void frameworkEvents_DesignPointAboutToChange(object sender, FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// When the current design point changes, notifies the update manager, refreshes cached
        /// directories, then swaps each geometry file and its transfer files to the copies for the
        /// new design point. A running editor reopens the new file.
        /// </summary>
        private void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs e)
        {
            // The manager is told first; its IsOptimized value is read below to decide whether the
            // geometry file is swapped.
            _dpUpdateMgr.handleDPChange(e.Context);
            Addin.UpdateCachedDesignPointDirectoryName(e.Context);
            Addin.UpdateCachedProjectFilesDirectoryPath(e.Context);

            foreach (DataContainerReference geometryContainer in e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                DataReference geometryRef = Addin.GetDataReferenceFromContainer(e.Context, geometryContainer, DataModelObjectNames.Geometry);

                DataReference geometryFileRef = DataModelHelper.GetProperty<DataReference>(e.Context, geometryRef, "GeomFileReference");
                // Both the file swap and the transfer-file update below run only for geometry that
                // has a file reference.
                if (geometryFileRef != null)
                {
                    string filePath = DataModelHelper.GetProperty<string>(e.Context, geometryRef, DataModelStrings.GeometryFilePath);
                    bool isRunning = DataModelHelper.GetProperty<bool>(e.Context, geometryRef, DataModelStrings.IsRunning);

                    // The geometry file is swapped only when its path is a design-point file and
                    // the update manager is not in optimized mode; transfer files are updated
                    // either way.
                    if (Addin.IsDesignPointFile(e.Context, filePath) && !_dpUpdateMgr.IsOptimized)
                    {
                        DataReference toDataRef = null;
						// A null directory argument, unlike the base design-point directory passed
						// by the partial-update handler, lets the query pick the design-point file
						// itself.
						toDataRef = GetDesignPointFileQuery.InvokeAndWait(e.Context,geometryFileRef,null);
                        if (toDataRef != null)
                        {
                            Addin.UpdateGeometryDataObjectProperties(e.Context, geometryContainer, toDataRef);
                            // The path is read again after the properties update, so the editor
                            // below opens the new file and not the one read before.
                            filePath = DataModelHelper.GetProperty<string>(e.Context, geometryRef, DataModelStrings.GeometryFilePath);
                        }

                        // A running editor reopens the current file path, and then registers its
                        // files again.
                        if (isRunning)
                        {
                            GeometryDataObject geometryDataObject =
                                e.Context.Project.Bind<GeometryDataObject>(geometryRef);

                            geometryDataObject.GeometryEditor.Open(filePath);
                            // Files are registered again after Open, since the editor's open file
                            // has just changed.
                            geometryDataObject.GeometryEditor.RegisterFiles();
                        }
                    }

                    // Update bound TransferData file to point at self-contained geometry for this dp.
                    IEnumerable<DataReference> transferDataRefs =
                        ProjectSchematicHelper.GetDataReferencesByType(e.Context, geometryContainer,
                                                                       "TransferData");
                    foreach (DataReference transferData in transferDataRefs)
                    {
                        // Only transfer data with one of these four names is redirected; all other
                        // transfer data keeps its file.
                        if (transferData.Name == "ANFGeometry" ||
                            transferData.Name == "STEPGeometry" ||
                            transferData.Name == "IceModelGeometry" ||
                            transferData.Name == "Modeler")
                        {
                            DataReference oldTransferFile = null;
                            DataReference transferDataRef = DataModelHelper.GetProperty<DataReference>(e.Context, transferData,
                                                                                                       "Data");
                            if (transferDataRef != null) {
                                // A transfer data without a "Data" reference leaves
                                // oldTransferFile null and is skipped.
                                oldTransferFile = DataModelHelper.GetProperty<DataReference>(e.Context, transferDataRef,
                                                                                             DataModelStrings.TransferFile);
                            }

                            if (oldTransferFile != null) {
                                DataReference newTransferFile =
                                    GetDesignPointFileQuery.InvokeAndWait(e.Context, oldTransferFile, null);
                                // Whatever the query returns, including null, is written as the
                                // new TransferFile.
                                DataModelHelper.SetProperty(e.Context, transferDataRef, DataModelStrings.TransferFile,
                                                            newTransferFile);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Before files from a partial design-point update are deleted, points any geometry file or
        /// transfer file in the deletion set at its copy in the base design-point directory.
        /// </summary>
        private void frameworkEvents_AboutToDeleteDesignPointFilesFromPartialUpdate(object sender, FrameworkEventArgs e)
        {
            // The affected files are read once and used for membership tests in both loops below.
            ReadOnlyCollection<DataReference> filesToDelete = e.EventInformation.GetData(EventArgumentIds.AffectedFiles) as ReadOnlyCollection<DataReference>;
            foreach (DataContainerReference geometryContainer in e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                DataReference geometryRef = Addin.GetDataReferenceFromContainer(e.Context, geometryContainer, DataModelObjectNames.Geometry);
                DataReference geometryFileRef = null;
                geometryFileRef = DataModelHelper.GetProperty<DataReference>(e.Context, geometryRef, "GeomFileReference");
                // Only geometry whose file reference is among the files to delete is redirected;
                // others keep their file.
                if ((geometryFileRef != null) && (filesToDelete.Contains(geometryFileRef)))
                {
                    DataReference toDataRef = null;
					// Unlike the design-point change handler, the base design-point directory is
					// passed, so the replacement is taken from there.
					toDataRef = GetDesignPointFileQuery.InvokeAndWait(e.Context,geometryFileRef,e.Context.Project.FileManager.BaseDesignPointDirectoryName);
                    if (toDataRef != null)
                    {
                        Addin.UpdateGeometryDataObjectProperties(e.Context, geometryContainer, toDataRef);
                    }
                }

                // This transfer loop runs for every geometry container, including ones with no
                // geometry file reference.
                IEnumerable<DataReference> transferDataRefs =
                    ProjectSchematicHelper.GetDataReferencesByType(e.Context, geometryContainer,
                                                                   "TransferData");
                foreach (DataReference transferData in transferDataRefs)
                {
                    if (transferData.Name == "ANFGeometry" ||
                        transferData.Name == "STEPGeometry" ||
                        transferData.Name == "IceModelGeometry" ||
                        transferData.Name == "Modeler")
                    {
                        DataReference oldTransferFile = null;
                        DataReference transferDataRef = DataModelHelper.GetProperty<DataReference>(e.Context, transferData,
                                                                                                   "Data");
                        if (transferDataRef != null) {
                            oldTransferFile = DataModelHelper.GetProperty<DataReference>(e.Context, transferDataRef,
                                                                                         DataModelStrings.TransferFile);
                        }

                        // Only a transfer file that is about to be deleted is redirected; other
                        // transfer files are left alone.
                        if (oldTransferFile != null && filesToDelete.Contains(oldTransferFile))
                        {
                            DataReference newTransferFile =
                                GetDesignPointFileQuery.InvokeAndWait(e.Context, oldTransferFile,
                                                                      e.Context.Project.FileManager.
                                                                          BaseDesignPointDirectoryName);
                            DataModelHelper.SetProperty(e.Context, transferDataRef, DataModelStrings.TransferFile,
                                                        newTransferFile);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// After files are relinked, updates the properties and icon of every geometry whose file
        /// reference is among the relinked files.
        /// </summary>
        private void frameworkEvents_FilesRelinked(object sender, FrameworkEventArgs e)
        {
            foreach (DataContainerReference geometryContainer in e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                DataReference geometryRef = Addin.GetDataReferenceFromContainer(e.Context, geometryContainer, DataModelObjectNames.Geometry);
                DataReference geometryFileRef = DataModelHelper.GetProperty<DataReference>(e.Context, geometryRef, "GeomFileReference");
                // Read inside the container loop, so the event data is fetched again for each
                // geometry container.
                DataReference[] files = e.EventInformation.GetData(EventArgumentIds.AffectedFiles) as DataReference[];
                foreach (DataReference file in files)
                {
                    // A match on the reference compared with ==, so only the geometry whose file
                    // reference is this exact file is updated.
                    if (file == geometryFileRef)
                    {
                        Addin.UpdateGeometryDataObjectProperties(e.Context, geometryContainer, file);
                        Addin.UpdateGeometryDataObjectIcon(e.Context, geometryContainer, file);
                    }
                }
            }
        }

        /// <summary>
        /// Handles repaired files. It accepts a repair for each geometry that registered the file
        /// when the CAD source type still matches. Otherwise it puts back the old location and
        /// posts an information message. A repair no geometry accepts is recorded as unclaimed if
        /// it is a geometry file.
        /// </summary>
        private void frameworkEvents_FilesRepaired(object sender, FrameworkEventArgs e)
        {
            // The repaired references and old paths form parallel arrays: entry i of oldFilePaths
            // is the path entry i had before the repair.
            DataReference[] repairedDataRefs = 
                e.EventInformation.GetData(EventArgumentIds.AffectedFiles) as DataReference[];
            string[] oldFilePaths = 
                e.EventInformation.GetData(EventArgumentIds.OldFilePaths) as string[];

            for (int i = 0; i < repairedDataRefs.Length; ++i) 
            {
                DataReference repairedDataRef = 
                    repairedDataRefs.GetValue(i) as DataReference;
                string oldFilePath = 
                    oldFilePaths.GetValue(i) as string;

                // The repair has already written the new location, so Location here gives the path
                // after the repair.
                string newFilePath = 
                    DataModelHelper.GetProperty<string>(e.Context, repairedDataRef,
                                                        DataModelStrings.Location);

                // Set once any geometry accepts this file. A geometry that rejects it by source
                // type leaves it false, so a rejected file can still be recorded as unclaimed
                // below.
                bool claimed = false;

                // First, try to repair standard CAD files
                foreach (DataContainerReference geometryContainer in 
                         e.Context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
                {
                    DataReference geometryRef = 
                        Addin.GetDataReferenceFromContainer(e.Context, geometryContainer, DataModelObjectNames.Geometry);
                    Dictionary<DataReference, RegisteredFileInfo> registeredFiles = 
                        DataModelHelper.GetProperty<Dictionary<DataReference, RegisteredFileInfo>>(e.Context, 
                                                                                                   geometryRef,
                                                                                                   DataModelStrings.RegisteredExternalFilesInfo);
                    RegisteredFileInfo registeredFileInfo;
                    // Only geometries that registered this reference, and whose last recorded path
                    // differs from the new one, take part. Repeating a repair to the same path
                    // changes nothing.
                    if (registeredFiles.TryGetValue(repairedDataRef, out registeredFileInfo) &&
                        !FileSystem.ArePathsEqual(newFilePath, registeredFileInfo.FilePathAfterRepair))
                    {
                        string newCadSourceType = 
                            CadUtilities.GetCADSourceType(newFilePath);

                        string oldCadSourceType = registeredFileInfo.CadSourceType;
                        // An empty recorded type falls back to the type taken from the last
                        // recorded path.
                        if (oldCadSourceType == null || oldCadSourceType == "") 
                        {
                            // UPF files from other versions do not have CAD source information.
                            // In this case, check the old file path to see what CAD source type it was.
                            oldCadSourceType = CadUtilities.GetCADSourceType(registeredFileInfo.FilePathAfterRepair);
                        }
                        //hack for upf
                        //upf cad source type is "ProEngineer" only in memory , the oldCadSourceType is coming from old file paths
                        //which is "unigraphics", fortunately both of them use the same type of icon, so the cad source type should be overwritten
                        bool specialHackForUPF = (newCadSourceType == "ProEngineer") && (oldCadSourceType == "Unigraphics");

                        // Accepted when no old type can be found, when the types match, or for the
                        // UPF pair handled above. For example, old "Unigraphics" and new
                        // "ProEngineer" are accepted, while old "Unigraphics" and new "Parasolid"
                        // are rejected.
                        if (string.IsNullOrEmpty(oldCadSourceType) || newCadSourceType == oldCadSourceType || 
                            specialHackForUPF)
                        {
                            registeredFileInfo.FilePathAfterRepair = newFilePath;
                            registeredFileInfo.CadSourceType = newCadSourceType;
                            // The changed entry is written back through SetProperty, which stores
                            // it on the geometry.
                            DataModelHelper.SetProperty<Dictionary<DataReference, RegisteredFileInfo>>(e.Context,
                                                                                                       geometryRef,
                                                                                                       DataModelStrings.RegisteredExternalFilesInfo,
                                                                                                       registeredFiles);

                            DataReference geomFileRef = DataModelHelper.GetProperty<DataReference> (e.Context, 
                                                                                                    geometryRef, 
                                                                                                    "GeomFileReference");
                            Addin.UpdateGeometryDataObjectIcon(e.Context, geometryContainer, geomFileRef);
                            // Icon refresh and import source repair both run after the registered
                            // info is stored, so they work from the new path.
                            Addin.RepairAttachImportFileSource(e.Context, geometryContainer);
                            claimed = true;
                        }
                        else
                        {
                            // If CAD source type fixing fails because we can't read the file, simply fix the path
                            // with a message that the CAD source can't be fixed because file could not be read.
                            DataModelHelper.SetProperty<string>(e.Context, repairedDataRef,
                                                                DataModelStrings.Location, registeredFileInfo.FilePathAfterRepair);

                            // On rejection the repaired reference's Location is set back to the
                            // last recorded path, so the file is effectively not repaired for this
                            // geometry.
                            DataReference geomFileRef = DataModelHelper.GetProperty<DataReference> (e.Context, 
                                                                                                    geometryRef, 
                                                                                                    "GeomFileReference");
                            // Properties and icon are refreshed only when the rejected file is
                            // this geometry's main file; other registered files just keep the
                            // restored location.
                            if (repairedDataRef == geomFileRef)
                            {
                                Addin.UpdateGeometryDataObjectProperties(e.Context, geometryContainer, geomFileRef);
                                Addin.UpdateGeometryDataObjectIcon(e.Context, geometryContainer, geomFileRef);
                            }

                            string message = Message.Format("CadSourceMismatchForFileRepair");
                            StandardMessageEvent eventObject = new StandardMessageEvent(MessageType.Information, "CADSourceMismatchForFileRepair",
                                                                                        "DMAddin", Message.Format("CAD source type mismatch for file repair"),
                                                                                        null, message, null);
                            // Publishes synchronously, so the information message is posted before
                            // the next geometry container is checked.
                            EventManager.FrameworkInstance.PublishAndWait(eventObject);

                        }
                    }
                }

                // If we couldn't claim the file (i.e. no geom registered the file, then this is a repaired Transfer File)
                // Then we cannot fix the CadSourceType because the user never repaired the geom file in the first place.
                // So assume that the Transfer File was brought in with the repaired CadSourceType, and release the file
                // (to preserve opaque pass-through for CAD External Data).
                // However, still check to make sure that the repaired file is actually a CAD geometry to reduce the risk that
                // we refer to the new geometry file incorrectly.

                if (!claimed && 
                    GetFileTypeQuery.InvokeAndWait(e.Context, "GeometryFileType") ==
                    GetFileTypeOfFileQuery.InvokeAndWait(e.Context, newFilePath)) 
                {
                    // Keyed by the path before repair, paired with the reference and its new path,
                    // and only when the new file's type equals the geometry file type.
                    Addin.StaticHelper.unclaimedRepairedFiles.Add(oldFilePath, 
                                                          Pair.Make<DataReference, string>(repairedDataRef, newFilePath));
                }
            }
        }

        /// <summary>
        /// On session exit, closes every running geometry editor. For editors of the non-SpaceClaim
        /// kind, it waits until their client process has ended.
        /// </summary>
        private void frameworkEvents_SessionExiting(object sender, FrameworkEventArgs e)
        {
            // The context is taken from the event data under CommandContext, not from e.Context.
            IProtectedContext context = e.EventInformation.GetData(EventArgumentIds.CommandContext) as IProtectedContext;

            foreach (DataContainerReference geometryContainer in context.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
            {
                DataReference geometryRef = Addin.GetDataReferenceFromContainer(context, geometryContainer, DataModelObjectNames.Geometry);
                GeometryDataObject geometryDataObject = context.Project.TryBind<GeometryDataObject>(geometryRef);
                if (geometryDataObject.IsRunning) {
                    if (geometryDataObject.IsSpaceClaimGeometry) {
                        Addin.CloseGeometryEditorIfOpen(context, geometryRef, false);
                    } else {
                        // The client process id is taken before the close call, and
                        // SleepTillProcessIsDead then waits on that id.
                        int pid = geometryDataObject.ServerToClientConnection.ClientProcess.Id;
                        Addin.CloseGeometryEditorIfOpen(context, geometryRef, false);
                        Addin.SleepTillProcessIsDead(pid);
                    }
                }
            }
        }

        /// <summary>
        /// When the schematic's cell coordinates change, sends each running, interactive, idle
        /// editor the alphabetic label of its container's cell. It only sends when that label
        /// differs from the one last sent.
        /// </summary>
        private void UIEvents_ViewCoordinateMapChanged(object sender, FrameworkEventArgs e)
        {
            ViewCoordinateMapChangedEvent viewEvent = e.EventInformation as ViewCoordinateMapChangedEvent;
            if (viewEvent != null)
            {
                // The context comes from CurrentContext and not from the event.
                foreach (DataContainerReference geometryContainer in CurrentContext.AsQueryContext.Project.GetContainersByType(Addin.AddIn_ID + ":" + DataModelObjectNames.Geometry))
                {
                    DataReference geometryRef = 
                        Addin.GetDataReferenceFromContainer(CurrentContext.AsQueryContext, 
                                                            geometryContainer, DataModelObjectNames.Geometry);
                    GeometryDataObject geometryDataObject = 
                        CurrentContext.AsQueryContext.Project.Bind<GeometryDataObject>(geometryRef);

                    bool isBusy = Addin.IsDMBusy(CurrentContext.AsCommandContext, geometryRef);

                    // Editors that are stopped, running in batch mode or busy get no update and
                    // keep their cached cell id.
                    if (geometryDataObject.IsRunning && !geometryDataObject.IsDMRunningInBatchMode && !isBusy) 
                    {
                    
                        List<Coordinate> cellID;
                    
                        // A container missing from the map leaves cellID null, and that container
                        // is skipped.
                        viewEvent.View.CoordinateMap.TryGetValue(geometryContainer, out cellID);

                        if (cellID != null)
                        {
                            // Only the first coordinate of the container is used, turned into a
                            // letter label and passed through StripNumber.
                            string cellName = Addin.StripNumber(IDManager.GetAlphabeticLabelFromCoordinate(cellID[0]));
                            // The cache avoids repeat calls: several map changes that leave the
                            // container at the same label lead to only one SetSystemId.
                            if (geometryDataObject.CachedCellID != cellName) {
                                geometryDataObject.GeometryEditor.SetSystemId(cellName);
                                geometryDataObject.CachedCellID = cellName;
                            }
                        }
                    }
                }
            }
        }
    }
}
