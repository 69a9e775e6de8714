/*
 * Registers the "Forte" component and system templates, and keeps files, properties and the remote
 * sessions linked to systems whose name or UserId contains "ICE" in step with project events. Load
 * wires handlers for project replace, persistence, workspace and design-point events.
 * OnContainerLoad re-keys each loaded container with the shared static key, so later
 * GetContainerObject calls with that key can reach it, and for ICE systems it copies the report
 * script and hooks entity events. Static helpers find the Forte setup container from the current
 * selection, build solver file paths and talk to running sessions through RemoteConnection on a
 * numeric port. Save and exit commands are sent to each session whose setup data has
 * IsSavedProject set.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.ForteAddin.Commands;
using Melmedex.ForteAddin.Queries;
using Melmedex.ICEngine.Commands;
using Melmedex.ICEngine.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Events;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.ForteAddin;


/// <summary>
/// Add-in entry point: a persistable add-in that also defines GUI resources and receives workspace
/// events through Receive.
/// </summary>
[Melmedex.Utilities.Sdk.Published]
public class Addin : PersistableAddinBase, IDefineGui, IEventObserver
{

    /// <summary>
    /// Kept so Unload can unsubscribe the same observer instance that Load subscribed.
    /// </summary>
    private ProjectReplaceEventObserver _projectReplaceHandler;

    /// <summary>
    /// Shared key passed to ReKeyContainer on load and to GetContainerObject in the handlers and
    /// GetMyObject; a container not re-keyed with it cannot be read back as a DataObjectContainer.
    /// </summary>
    internal static object key = new object();

    /// <summary>
    /// When set and still alive, GetSetupDataRefAndDataContainerRef uses this container instead of
    /// the schematic selection.
    /// </summary>
    internal static DataContainerReference _selectedContainer = null;

    public override void Load(AddinLoadContext context)
    {
        // Registers this assembly's commands and then adds the templates that name those command
        // types.
        context.CommandManager.RegisterAllFromExecutingAssembly();
        CreateTemplates(context);
        _projectReplaceHandler = new ProjectReplaceEventObserver();
        // The same object is passed as both observer arguments.
        EventManager.FrameworkInstance.Subscribe(_projectReplaceHandler, _projectReplaceHandler);
        context.CommandManager.RootContext.Project.EventSource.PersistenceStateChanged += EventSource_PersistenceStateChanged;
        // Workspace events, including "WorkspaceAboutToClose" handled in Receive, are only
        // subscribed when a UI is running.
        if (UIManager.IsRunningInteractively)
        {
            EventManager eventManager = UIManager.Instance.EventManager;
            eventManager.Subscribe(this);
        }

        // Lets a framework update via RSM shut down running sessions first; see
        // HandleDesignPointsAboutToUpdate.
        DesignPointEventSource.GetEventSource().Update += HandleDesignPointsAboutToUpdate;


    }

    public override void Unload(AddinUnloadContext context)
    {
        // Exceptions are written to the console and not rethrown, so a failed unsubscribe or
        // unregister does not abort unload.
        try
        {
            // Unload from IEventObservers
            EventManager.FrameworkInstance.Unsubscribe(_projectReplaceHandler);
            context.CommandManager.UnregisterAllFromExecutingAssembly();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.ToString());
        }
    }

    public void Receive(IEvent eventInformation)
    {
        // Before the workspace closes, every running session of an ICE system is told to save and
        // exit.
        if (eventInformation.Name == "WorkspaceAboutToClose")
        {
            exitForte(CurrentContext.AsCommandContext);
        }
    }

    public void Load(GuiDefineContext context)
    {
        context.RegisterAllFromExecutingAssembly();

        // Takes the assembly path up three directory levels and appends "Images": for A/B/C/x.dll
        // this gives A/Images.
        string lImageDir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location))), "Images");
        // Fallback one level higher: with A/Images missing, GetDirectoryName twice gives the
        // parent of A, so P/Images is used if it exists.
        if (!Directory.Exists(lImageDir) && Directory.Exists(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(lImageDir)), "Images")))
        {
            lImageDir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(lImageDir)), "Images");
        }
        context.RegisterImageDirectory(lImageDir);
    }

    internal void CreateTemplates(AddinLoadContext context)
    {
        // Lists of required inputs; each RequiredInput pairs a data type name with a count (20 for
        // SimulationGeneratedMesh, 1 for the rest).
        List<RequiredInput> requiredTypes = new List<RequiredInput>();
        List<RequiredInput> geometryType = new List<RequiredInput>(new[] { new RequiredInput("Geometry", 1) });
        List<RequiredInput> smg = new List<RequiredInput>(new[] { new RequiredInput("SimulationGeneralMesh", 1) });
        List<RequiredInput> tmg = new List<RequiredInput>(new[] { new RequiredInput("FluentTGridMesh", 1) });
        List<RequiredInput> mesh = new List<RequiredInput>(new[] { new RequiredInput("SimulationGeneratedMesh", 20) });
        List<RequiredInput> ForteSetupData = new List<RequiredInput>(new[] { new RequiredInput("ForteSetupData", 1) });
        List<RequiredInput> ICESetupData = new List<RequiredInput>(new[] { new RequiredInput("ICESetupData", 1) });

        // The setup template gets two input-type lists: one holding ICESetupData and one empty
        // list. It outputs ForteSolution and adds a mesh transfer component that carries
        // SimulationGeneratedMesh.
        context.TemplateRepository.AddComponentTemplate("ForteSetupTemplate")
            .SetRequiredInputTypes(new[] { ICESetupData, requiredTypes })
            .SetCreatingCommand(typeof(CreateForteSetupComponentCommand))
            .SetUpdateCommand(typeof(UpdateForteSetupComponentCommand))
            .SetDuplicateContainerCommand(typeof(DuplicateForteSetupComponentCommand))
            .SetComponentPropertyDataQuery(typeof(GetForteSetupComponentPropertiesQuery))
            .SetResetCommand(typeof(ResetForteSetupComponentCommand))
            .SetComponentStatusQuery(typeof(GetForteSetupComponentStatusQuery))
            .SetOutputTypes(new[] { "ForteSolution" })
            .SetComponentImageName("Forte")
            .AddTransferComponent("SolutionMeshTransferCell", Message.Format("Mesh Data"), new[] { "SimulationGeneratedMesh" })
            .SetIsShareable(false)
            .SetSolver("FLUENT")
            .SetDisplayName("");




        // The solution template needs ForteSetupData and outputs ForteSolutionData; unlike the
        // setup and SMG templates, it sets no reset command.
        context.TemplateRepository.AddComponentTemplate("ForteSolutionTemplate")
            .SetRequiredInputTypes(new[] { ForteSetupData })
            .SetCreatingCommand(typeof(CreateForteSolutionComponentCommand))
            .SetUpdateCommand(typeof(UpdateForteSolutuonComponentCommand))
            .SetDuplicateContainerCommand(typeof(DuplicateForteSolutionComponentCommand))
            .SetComponentPropertyDataQuery(typeof(GetForteSolutionComponentPropertiesQuery))
            .SetComponentStatusQuery(typeof(GetForteSolutionComponentStatusQuery))
            .SetOutputTypes(new[] { "ForteSolutionData" })
            .SetComponentImageName("Forte")
            .SetIsShareable(false)
            .SetDisplayName("");

        // The SMG template needs Geometry and outputs ForteSMGData.
        context.TemplateRepository.AddComponentTemplate("ForteSMGTemplate")
           .SetRequiredInputTypes(new[] { geometryType })
           .SetCreatingCommand(typeof(CreateForteSMGComponentCommand))
           .SetUpdateCommand(typeof(UpdateForteSMGComponentCommand))
           .SetDuplicateContainerCommand(typeof(DuplicateForteSMGComponentCommand))
           .SetComponentPropertyDataQuery(typeof(GetForteSMGComponentPropertiesQuery))
           .SetComponentStatusQuery(typeof(GetForteSMGComponentStatusQuery))
           .SetResetCommand(typeof(ResetForteSMGComponentCommand))
           .SetOutputTypes(new[] { "ForteSMGData" })
           .SetComponentImageName("SMG")
           .SetIsShareable(false)
           .SetDisplayName("");


        // The toolbox system chains existing templates in this order, with ForteSetupTemplate
        // placed between the ICE solver setup and the results component.
        context.TemplateRepository.AddSystemTemplate("ICEComponentSystemTemplateForte")
            .SetToolboxGroup("Analysis Systems")
            .AddComponent(Message.Format("ICE"), "ICEComponentTemplate")
            .AddComponent(Message.Format("Geometry"), "GeometryCellTemplate")
            .AddComponent(Message.Format("Mesh"), "SimulationMeshingModelCellTemplate")
            .AddComponent(Message.Format("ICE Solver Setup"), "ICESetupComponentTemplate")
            .AddComponent(Message.Format("Forte"), "ForteSetupTemplate")
            .AddComponent(Message.Format("Results"), "CFDPostTemplate")
            .SetSystemTypeAbbreviation("ICE")
            .SetDefaultSystemName("ICE")
            .SetToolboxDisplayText("IC Engine (Forte)")
            .SetImage("ice")
            .SetSystemHelpId("wb2sb_icengineAN");
    }

    public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
    {
        // Adds no state of its own beyond what the base class writes.
        base.Save(storage, context, scope);
    }

    public override PersistenceScope GetContainerPersistenceScope(string containerType)
    {
        // Every container type owned by this add-in is saved together with its dependent project
        // files.
        return PersistenceScope.IncludingDependentProjectFiles;
    }

    public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
    {


        // Must run first: the handlers and helpers later fetch container objects with this same
        // key.
        context.ReKeyContainer(reference, key);
        DataReference lSystemRef = GetSystemReferenceFromContainerReference(context.CommandContext, reference);
        // Only systems whose name contains "ICE" get the report script and the event hooks; a
        // container with no master component gives a null system and is skipped.
        if (lSystemRef != null && lSystemRef.Name.Contains("ICE"))
        {
            List<DataReference> lComponents;
            using (context.CommandContext.ContainerReadLock(lSystemRef.Container))
            {
                // The component list is read under a read lock on the system's container and used
                // after the lock is released.
                lComponents = (List<DataReference>)context.Project.GetProperty(lSystemRef, "Components");
            }
            foreach (DataReference lComponentRef in lComponents)
            {
                // Name matching uses Contains, so any component whose name holds "Results" gets
                // the report script copied again on each load.
                if (lComponentRef.Name.Contains("Results"))
                {
                    DataContainerReference lResultsCont = GetContainerForComponentQuery.InvokeAndWait(context.CommandContext, lComponentRef);
                    DataReference lResultsRef;
                    using (context.CommandContext.ContainerReadLock(lResultsCont))
                    {
                        // Expects at least one CFDResults entity in the results container; with
                        // none, indexing [0] throws.
                        lResultsRef = context.Project.GetDataReferencesByType(lResultsCont, "CFDResults")[0];
                    }
                    CopyICEngineResultsScript(lResultsRef, context.CommandContext);
                }
            }
            // Hooks are attached on every container load, so each load of an ICE system adds
            // handlers again.
            RegisterICEngineSystemCallbacks(lComponents, context.CommandContext);
        }
    }

    /// <summary>
    /// Wires change handlers for an ICE system's components: the component named exactly "ICE", any
    /// whose name contains "Geometry", and any containing "Results". One component can match more
    /// than one test.
    /// </summary>
    internal void RegisterICEngineSystemCallbacks(List<DataReference> components, IFullContext context)
    {
        foreach (DataReference comp in components)
        {
            if (comp.Name.Equals("ICE"))
            {
                DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(context, comp);
                DataReference lICERef;
                using (context.ContainerReadLock(cont))
                {
                    lICERef = context.Project.GetDataReferencesByType(cont, "ICEData")[0];
                }
                // Changes to ICEData go to iceRef_EntityModified, which may re-signal outputs.
                lICERef.EntityModified += new EventHandler<EntityModifiedEventArgs>(iceRef_EntityModified);
            }
            if (comp.Name.Contains("Geometry"))
            {
                DataContainerReference lGeomCont = GetContainerForComponentQuery.InvokeAndWait(context, comp);
                DataReference lGeomRef;
                using (context.ContainerReadLock(lGeomCont))
                {
                    lGeomRef = context.Project.GetDataReferencesByType(lGeomCont, "Geometry")[0];
                }
                // Geometry changes go to geomRef_EntityModified, which forces the import settings
                // the ICE workflow needs.
                lGeomRef.EntityModified += new EventHandler<EntityModifiedEventArgs>(geomRef_EntityModified);
            }

            if (comp.Name.Contains("Results"))
            {
                DataContainerReference lResultsCont = GetContainerForComponentQuery.InvokeAndWait(context, comp);

                DataReference lResultsRef;

                using (context.ContainerReadLock(lResultsCont))
                {
                    // The CFDResults reference is looked up here, but the hook goes on the
                    // container so that newly created CFDResults entities are caught.
                    lResultsRef = context.Project.GetDataReferencesByType(lResultsCont, "CFDResults")[0];
                }
                lResultsCont.EntitiesCreated += new EventHandler<EntitiesCreatedEventArgs>(resultcont_EntityCreated);
            }
        }
    }

    /// <summary>
    /// Forces three geometry import settings back whenever one of them changes: CAD attributes on,
    /// an attribute filter containing "ICEngine", and coordinate systems on. The checks mean a
    /// write happens only when the value differs.
    /// </summary>
    private void geomRef_EntityModified(Object sender, EntityModifiedEventArgs e)
    {
        IFullContext context = e.Context;
        DataReference geomRef = (DataReference)sender;
        var modifiedProperties = e.Properties;
        var propertyChangeUsages = e.PropertyChangeUsages;
        var memberPaths = e.MemberPaths;
        var memberChangeUsages = e.MemberPathChangeUsages;
        foreach (var propChg in modifiedProperties)
        {
            // A write lock is taken per changed property name, including names that match none of
            // the three settings.
            using (context.ContainerWriteLock(geomRef.Container))
            {
                if (propChg == "GeometryImportCadAttributes")
                {

                    if (!(Boolean)context.Project.GetProperty(geomRef, "GeometryImportCadAttributes"))
                    {
                        context.Project.SetProperty(geomRef, "GeometryImportCadAttributes", true);
                    }
                }
                if (propChg == "GeometryImportCadAttributesFilter")
                {
                    string lFilterString = (String)context.Project.GetProperty(geomRef, "GeometryImportCadAttributesFilter");
                    // Appends the token instead of replacing the filter: "NS" becomes
                    // "NS;ICEngine", while a filter that already contains "ICEngine" is left as it
                    // is.
                    if (!(lFilterString.Contains("ICEngine")))
                    {
                        lFilterString += ";ICEngine";
                        context.Project.SetProperty(geomRef, "GeometryImportCadAttributesFilter", lFilterString);
                    }
                }
                if (propChg == "GeometryImportCoordinateSystems")
                {
                    if (!(Boolean)context.Project.GetProperty(geomRef, "GeometryImportCoordinateSystems"))
                    {
                        context.Project.SetProperty(geomRef, "GeometryImportCoordinateSystems", true);
                    }
                }
            }
        }

    }

    /// <summary>
    /// When a CFDResults entity is created in a results container, copies the report script into
    /// the project's user files and points the results at it. The first CFDResults entity among the
    /// created ones is used; if there is none, nothing happens.
    /// </summary>
    private void resultcont_EntityCreated(Object sender, EntitiesCreatedEventArgs e)
    {
        IFullContext context = e.Context;
        DataContainerReference lResultsCont = (DataContainerReference)sender;
        var sendre = e.Entities;
        DataReference lResultsRef = null;
        foreach (var elem in sendre)
        {
            if (elem.Type.Equals("CFDResults"))
            {
                lResultsRef = elem;
                break;
            }
        }
        {
            {
                if (lResultsRef != null)
                {
                    {
                        string lsrcFile = "WbIceReport.cse";
                        // Source is under the install root:
                        // Addins/ICEngine/CustomizationFiles/WbIceReport.cse.
                        string lsrcPath = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath +
                            Path.DirectorySeparatorChar + "Addins" + Path.DirectorySeparatorChar + "ICEngine" + Path.DirectorySeparatorChar + "CustomizationFiles" + Path.DirectorySeparatorChar + lsrcFile;
                        string ldstPath = "";
                        ldstPath = context.Project.FileManager.GetUserFilesDirectoryPath();
                        // The destination is the user files directory plus the file name; an empty
                        // directory path skips the copy.
                        if (ldstPath != "")
                            ldstPath = Path.Combine(ldstPath, lsrcFile);
                        if (ldstPath != "")
                        {
                            try
                            {
                                // Any existing copy is deleted first, so the installed script
                                // replaces it.
                                if (System.IO.File.Exists(ldstPath))
                                    System.IO.File.Delete(ldstPath);
                                Melmedex.Utilities.FileSystem.CopyFile(lsrcPath, ldstPath);
                            }
                            catch
                            {
                            }
                        }
                        // The properties are set even when the copy failed, because copy errors
                        // are swallowed above. The initialization file is given as the bare file
                        // name, not a path.
                        using (context.ContainerWriteLock(lResultsCont))
                        {
                            context.Project.SetProperty(lResultsRef, "StateInitializationFile", lsrcFile);
                            context.Project.SetProperty(lResultsRef, "GenerateReport", true);
                        }
                    }
                }



            }
        }
    }

    /// <summary>
    /// When LiftCurvePath or ICSimulationType changes on ICEData and the ICE component is already
    /// Solved, signals its outputs as generated again. If the container object cannot be fetched
    /// with the shared key, the handler returns without acting.
    /// </summary>
    private void iceRef_EntityModified(Object sender, EntityModifiedEventArgs e)
    {
        IFullContext context = e.Context;
        DataReference iceRef = (DataReference)sender;
        var modifiedProperties = e.Properties;
        var propertyChangeUsages = e.PropertyChangeUsages;
        var memberPaths = e.MemberPaths;
        var memberChangeUsages = e.MemberPathChangeUsages;
        DataObjectContainer lICEObj;
        try
        {
            lICEObj = (DataObjectContainer)context.Project.GetContainerObject(iceRef.Container, key);
        }
        catch
        {
            return;
        }
        foreach (var propChg in modifiedProperties)
        {
            // If both properties change in one event, the status check and signal run once for
            // each.
            if (propChg == "LiftCurvePath" || propChg == "ICSimulationType")
            {
                var lState = GetICEComponentStatusQuery.InvokeAndWait(context, lICEObj.ContainerReference, null);
                if (lState.State == State.Solved)
                {
                    using (context.ContainerWriteLock(iceRef.Container))
                    {
                        // Called under a write lock on the ICE container.
                        lICEObj.SignalOutputsGenerated();

                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies the report script into the user files directory, replacing any existing copy. Unlike
    /// resultcont_EntityCreated, it sets no results properties; the results container stays
    /// write-locked during the copy, and file errors are ignored.
    /// </summary>
    internal void CopyICEngineResultsScript(DataReference resultsRef, IFullContext context)
    {
        using (context.ContainerWriteLock(resultsRef.Container))
        {


            {
                string lsrcFile = "WbIceReport.cse";
                string lsrcPath = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath +
                    Path.DirectorySeparatorChar + "Addins" + Path.DirectorySeparatorChar + "ICEngine" + Path.DirectorySeparatorChar + "CustomizationFiles" + Path.DirectorySeparatorChar + lsrcFile;
                string ldstPath = "";
                ldstPath = context.Project.FileManager.GetUserFilesDirectoryPath();
                if (ldstPath != "")
                    ldstPath = Path.Combine(ldstPath, lsrcFile);
                try
                {
                    if (System.IO.File.Exists(ldstPath))
                        System.IO.File.Delete(ldstPath);
                    if (ldstPath != "")
                        Melmedex.Utilities.FileSystem.CopyFile(lsrcPath, ldstPath);
                }
                catch
                {
                }



            }
        }

    }

    public override IDataContainer CreateContainer(string containerType)
    {
        // Every container type this add-in creates is a plain DataObjectContainer; the type string
        // alone tells them apart.
        return new DataObjectContainer(containerType);
    }

    public override void Migrate(PersistenceContext context, PersistenceScope scope)
    {
        // Adds no migration steps beyond the base class.
        base.Migrate(context, scope);
    }

    /// <summary>
    /// True only when the selection is not empty and every selected container is a
    /// ForteSetupContainer. An empty selection, any other type or any exception gives false.
    /// </summary>
    internal static bool IsSetupContainerSelected(View view, IReadDataModel project)
    {
        bool lIsValidSelection = false;
        foreach (DataContainerReference selCont in view.GetSelection<DataContainerReference>().Items)
        {
            try
            {
                if (project.GetContainerType(selCont) == "Melmedex.ForteAddin.Addin:ForteSetupContainer")
                {
                    lIsValidSelection = true;
                }
                else
                {
                    lIsValidSelection = false;
                    break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                lIsValidSelection = false;
                break;
            }
        }
        return lIsValidSelection;

    }

    /// <summary>
    /// Like IsSetupContainerSelected, but also accepts ForteSMGContainer and reports the kind
    /// through Component: 1 for setup, 2 for SMG. With several selected, the last one decides
    /// Component.
    /// </summary>
    internal static bool IsForteSetupContainerSelected(View view, IReadDataModel project, ref int Component)
    {
        bool lIsValidSelection = false;
        foreach (DataContainerReference selCont in view.GetSelection<DataContainerReference>().Items)
        {
            try
            {
                if (project.GetContainerType(selCont) == "Melmedex.ForteAddin.Addin:ForteSetupContainer")
                {
                    lIsValidSelection = true;
                    Component = 1;
                }
                else if (project.GetContainerType(selCont) == "Melmedex.ForteAddin.Addin:ForteSMGContainer")
                {
                    lIsValidSelection = true;
                    Component = 2;
                }
                else
                {
                    // On a non-matching container the loop stops and returns false, but Component
                    // keeps any value set by an earlier matching container.
                    lIsValidSelection = false;
                    break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                lIsValidSelection = false;
                break;
            }
        }
        return lIsValidSelection;
    }
    /// <summary>
    /// Maps a component state to the quick-help text. UpdateRequired and Attention share one
    /// message; any state not listed gives "indeterminate.".
    /// </summary>
    public static string GetQuickHelpText(Melmedex.ProjectSchematic.Queries.ComponentState state)
    {
        string lMessage = "";
        switch (state.State)
        {
            case Melmedex.ProjectSchematic.State.Solved:
                // Only the Solved text is HTML; the other states return plain text.
                lMessage = "<p>All output data has been generated.</p>" +
                        "<p><a href=\"wb2_help\">MELMEDEX Workbench</a></p>"
                        ;
                break;
            case Melmedex.ProjectSchematic.State.RefreshRequired:
                lMessage = "Input data is missing.";
                break;
            case Melmedex.ProjectSchematic.State.UpdateRequired:
                lMessage = "Input data has been modified.";
                break;
            case Melmedex.ProjectSchematic.State.Attention:
                lMessage = "Input data has been modified.";
                break;
            case Melmedex.ProjectSchematic.State.Interrupted:
                lMessage = "Processing has been interrupted.";
                break;
            case Melmedex.ProjectSchematic.State.Error:
                lMessage = "Error.";
                break;
            case Melmedex.ProjectSchematic.State.Warning:
                lMessage = "Input changes are pending.";
                break;
            case Melmedex.ProjectSchematic.State.ExpandedInput:
                lMessage = "Exposed output data has not been fully generated.";
                break;
            case Melmedex.ProjectSchematic.State.DirectAttention:
                lMessage = "Edit required.";
                break;
            case Melmedex.ProjectSchematic.State.Disabled:
                lMessage = "Disabled.";
                break;
            default:
                lMessage = "indeterminate.";
                break;
        }
        return lMessage;
    }
    /// <summary>
    /// Resolves a container to its owning system through the container's master component; returns
    /// null when there is no master component.
    /// </summary>
    internal static DataReference GetSystemReferenceFromContainerReference(IQueryContext context, DataContainerReference cont)
    {
        DataReference lSystem = null;
        DataReference lref = GetMasterComponentForContainerQuery.InvokeAndWait(context, cont);
        if (lref != null)
        {
            lSystem = GetSystemForComponentQuery.InvokeAndWait(context, lref);
        }
        return lSystem;
    }
    /// <summary>
    /// On project save, sends a save command to each running session attached to the "Mesh"
    /// (ForteSMGData) and "Forte" (ForteSetupData) components of every system whose UserId contains
    /// "ICE".
    /// </summary>
    private void EventSource_PersistenceStateChanged(object sender, PersistenceActionsEventArgs e)
    {
        if (e.Action == PersistenceActions.Save)
        {
            IFullContext context = e.Context;
            DataReferenceSet allSystems = GetAllSystemsQuery.InvokeAndWait();
            List<DataReference> lSystems = new List<DataReference>();
            string lUserId = "";
            foreach (var sys in allSystems)
            {

                lUserId = "";
                using (context.ContainerReadLock(sys.Container))
                {
                    lUserId = (string)context.Project.GetProperty(sys, "UserId");

                }
                // Matching on UserId with Contains, so any system whose UserId holds "ICE" is
                // included.
                if (lUserId.Contains("ICE"))
                {
                    lSystems.Add(sys);
                }
            }
            foreach (var sys in lSystems)
            {

                // Two passes per system: j = 0 handles Mesh/ForteSMGData, and j = 1 handles
                // Forte/ForteSetupData.
                for (int j = 0; j < 2; j++)
                {
                    string lCompName = "";
                    string lDataCompType = "";

                    if (j == 0)
                    {
                        lCompName = "Mesh";
                        lDataCompType = "ForteSMGData";

                    }
                    else
                    {
                        lCompName = "Forte";
                        lDataCompType = "ForteSetupData";

                    }
                    try
                    {
                        DataReference lUpdateComp = GetComponentQuery.InvokeAndWait(sys, lCompName);
                        DataContainerReference lComponentCont = GetContainerForComponentQuery.InvokeAndWait(context, lUpdateComp);
                        DataReference lSolveCmp;
                        using (context.ContainerReadLock(lComponentCont))
                        {
                            lSolveCmp = context.Project.GetDataReferencesByType(lComponentCont, lDataCompType)[0];
                        }
                        bool ActivePort = (bool)GetEntityPropertyQuery.InvokeAndWait(context, lSolveCmp, "IsSavedProject");
                        // IsSavedProject false means no session is linked to this data, so no
                        // command is sent.
                        if (!ActivePort)
                        {
                            continue;
                        }

                        int portID = (int)GetEntityPropertyQuery.InvokeAndWait(context, lSolveCmp, "Portid");
                        Melmedex.ForteAddin.RPC.RemoteConnection lConnection = new Melmedex.ForteAddin.RPC.RemoteConnection();
                        lConnection._portid = portID;
                        lConnection.invokeMethod("save path=\"/project\"");
                    }
                    catch (Exception)
                    {
                    }
                }
            }

        }
    }
    /// <summary>
    /// Sends save and then exit to each linked session of the ICE systems. It walks the same
    /// components as the save handler, but skips a component whose container is not the expected
    /// ForteSMGContainer or ForteSetupContainer type.
    /// </summary>
    public static void exitForte(IProtectedContext context)
    {
        DataReferenceSet allSystems = GetAllSystemsQuery.InvokeAndWait();
        List<DataReference> lSystems = new List<DataReference>();
        string lUserId = "";
        foreach (var sys in allSystems)
        {

            lUserId = "";
            using (context.ContainerReadLock(sys.Container))
            {
                lUserId = (string)context.Project.GetProperty(sys, "UserId");

            }
            if (lUserId.Contains("ICE"))
            {
                lSystems.Add(sys);
            }
        }
        foreach (var sys in lSystems)
        {

            for (int j = 0; j < 2; j++)
            {
                string lCompName = "";
                string lDataCompType = "";
                string lcontType = "";
                if (j == 0)
                {
                    lCompName = "Mesh";
                    lDataCompType = "ForteSMGData";
                    lcontType = "Melmedex.ForteAddin.Addin:ForteSMGContainer";
                }
                else
                {
                    lCompName = "Forte";
                    lDataCompType = "ForteSetupData";
                    lcontType = "Melmedex.ForteAddin.Addin:ForteSetupContainer";
                }
                try
                {
                    DataReference lUpdateComp = GetComponentQuery.InvokeAndWait(sys, lCompName);
                    DataContainerReference lComponentCont = GetContainerForComponentQuery.InvokeAndWait(context, lUpdateComp);
                    // Guards against a "Mesh" or "Forte" component that belongs to another
                    // add-in's container type.
                    if (lComponentCont.Type != lcontType)
                        continue;
                    DataReference lSolveCmp;
                    using (context.ContainerReadLock(lComponentCont))
                    {
                        lSolveCmp = context.Project.GetDataReferencesByType(lComponentCont, lDataCompType)[0];
                    }
                    bool ActivePort = (bool)GetEntityPropertyQuery.InvokeAndWait(context, lSolveCmp, "IsSavedProject");
                    if (!ActivePort)
                    {
                        continue;
                    }
                    int portID = (int)GetEntityPropertyQuery.InvokeAndWait(context, lSolveCmp, "Portid");
                    Melmedex.ForteAddin.RPC.RemoteConnection lConnection = new Melmedex.ForteAddin.RPC.RemoteConnection();
                    lConnection._portid = portID;
                    // Save is sent before exit so the session writes its project before it closes.
                    lConnection.invokeMethod("save path=\"/project\"");
                    lConnection.invokeMethod("exit path=\"/project\"");
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }
    }
    /// <summary>
    /// Finds the Forte setup container and its first ForteSetupData entity for the system that owns
    /// the selected container. Both out values stay null when nothing is selected.
    /// </summary>
    internal static void GetSetupDataRefAndDataContainerRef(
        out DataContainerReference FortSetupDataContainerRef,
        out DataReference FortSetupDataRef, IProtectedContext context = null)
    {
        FortSetupDataContainerRef = null;
        FortSetupDataRef = null;
        DataContainerReference lSelCont = null;
        if (context == null)
        {
            context = CurrentContext.AsCommandContext;
        }
        // The cached _selectedContainer wins while it is alive; otherwise the single selection in
        // the active ProjectSchematic view is used.
        if (_selectedContainer != null && _selectedContainer.IsAlive)
            lSelCont = _selectedContainer;
        else
        {
            try
            {
                var wsView = (ProjectSchematicView)UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                lSelCont = wsView.Workspace.GetView("ProjectSchematic").GetSingleUISelection<DataContainerReference>();
            }
            catch { }
            if (lSelCont == null)
                return;
        }
        DataReference lssys = GetSystemReferenceFromContainerReference(context, lSelCont);
        // The setup container is the system's component named "Forte", whichever of its components
        // was selected.
        FortSetupDataContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(context, lssys, "Forte");
        using (context.ContainerReadLock(FortSetupDataContainerRef))
        {
            FortSetupDataRef = context.Project.GetDataReferencesByType(FortSetupDataContainerRef, "ForteSetupData")[0];
        }
    }

    /// <summary>
    /// Finds the ICE setup container for the current Forte setup: first the container feeding its
    /// ICESetupData input, then, failing that, the system's "ICE Solver Setup" component.
    /// </summary>
    internal static void GetICESetupContainerRef(out DataContainerReference ICEStupContainer, IProtectedContext context = null)
    {
        if (context == null)
        {
            context = CurrentContext.AsCommandContext;
        }
        DataContainerReference FortSetupDataContainerRef = null;
        DataReference FortSetupDataRef = null;
        GetSetupDataRefAndDataContainerRef(out FortSetupDataContainerRef,
        out FortSetupDataRef, context);
        var sources = GetSourcesForContainerQuery.InvokeAndWait(context, FortSetupDataContainerRef);
        ICEStupContainer = null;
        if (sources.ContainsKey("ICESetupData"))
        {
            // Takes the first source when several are connected.
            ICEStupContainer = sources["ICESetupData"][0];
        }
        if (ICEStupContainer == null)
        {
            DataReference lssys = GetSystemReferenceFromContainerReference(context, FortSetupDataContainerRef);
            ICEStupContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context, lssys, "ICE Solver Setup");
        }
    }

    /// <summary>
    /// Builds the mesh file path in the Forte folder of the system's design-point work directory.
    /// The name is ForteMesh.msh, or ForteMesh.fmsh when XMLFunction._forteMeshOption is 2. The
    /// result is returned through the ref argument, which stays unchanged if no context is
    /// available.
    /// </summary>
    internal static void GetForteMeshFilePath(ref string lDistinationFilePath, IProtectedContext context = null)
    {
        if (context == null)
        {
            context = CurrentContext.AsCommandContext;
        }
        if (context == null)
        {
            return;
        }
        DataContainerReference FortSetupDataContainerRef = null;
        DataReference FortSetupDataRef = null;
        // The setup container is located with the current command context, not with the context
        // argument.
        GetSetupDataRefAndDataContainerRef(out FortSetupDataContainerRef,
        out FortSetupDataRef);
        string lUniqueSystemDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, FortSetupDataContainerRef);
        string lDesignPointDirectoryName = context.Project.FileManager.DesignPointWorkDirectoryName;
        string lSolverFoldetPath = context.Project.FileManager.GetAddinDirectoryPath(lDesignPointDirectoryName, lUniqueSystemDirName, "Forte", false);
        string lFileName = "ForteMesh.msh";

        if (XMLFunction._forteMeshOption == 2)
        {
            lFileName = "ForteMesh.fmsh";
        }


        lDistinationFilePath = Path.Combine(lSolverFoldetPath, lFileName);

    }

    /// <summary>
    /// Returns lFileName joined to the Forte folder under the design point work directory and the
    /// system's unique directory. lForteSetup, if given, replaces the lookup from the selection; an
    /// empty string is returned when no context is available.
    /// </summary>
    internal static string GetForteSetupDirPath(string lFileName, IProtectedContext context = null, DataContainerReference lForteSetup = null)
    {
        string lFilePath = "";
        if (context == null)
        {
            context = CurrentContext.AsCommandContext;
        }
        if (context == null)
        {
            return lFilePath;
        }
        DataContainerReference FortSetupDataContainerRef;
        DataReference FortSetupDataRef;
        if (lForteSetup == null)
        {
            GetSetupDataRefAndDataContainerRef(out FortSetupDataContainerRef,
            out FortSetupDataRef);
        }
        else
            FortSetupDataContainerRef = lForteSetup;
        string lUniqueSystemDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, FortSetupDataContainerRef);
        string lDesignPointDirectoryName = context.Project.FileManager.DesignPointWorkDirectoryName;
        string lSolverFoldetPath = context.Project.FileManager.GetAddinDirectoryPath(lDesignPointDirectoryName, lUniqueSystemDirName, "Forte", false);
        lFilePath = Path.Combine(lSolverFoldetPath, lFileName);
        return lFilePath;
    }
    /// <summary>
    /// Probes a session by sending an "about" command to the port. Returns false if the call
    /// throws, and also if projectPath is given and the reported project path differs. A reply
    /// without a path counts as active.
    /// </summary>
    internal static bool IsPortActive(int portid, string projectPath = "")
    {
        Melmedex.ForteAddin.RPC.RemoteConnection lConnection = new Melmedex.ForteAddin.RPC.RemoteConnection();
        lConnection._portid = portid;

        string lPath = "";
        try
        {
            Melmedex.ForteAddin.RPC.Response lOutput = lConnection.invokeMethod("about path=\"/project\"");
            if (projectPath != "")
            {
                var lTree = lOutput.Output.Nodes;
                // Scans from index 1 for a node named "name" whose first attribute is "project";
                // the path is the first attribute of the first child of the node right after it.
                // For example, if node 3 matches and node 4's first child holds "/p", lPath
                // becomes "/p".
                for (int i = 1; i < lTree.Count; ++i)
                {
                    if (lTree[i].Name == "name" && i + 1 < lTree.Count)
                    {
                        var lAttChilds = lTree[i].Attributes;
                        if (lAttChilds.Count > 0 && lAttChilds[0].Value == "project")
                        {
                            var lChildNodes = lTree[i + 1].ChildrenIds;
                            if (lChildNodes.Count > 0)
                            {
                                lAttChilds = lTree[lChildNodes[0]].Attributes;
                                if (lAttChilds.Count > 0)
                                {
                                    lPath = (string)lAttChilds[0].Value;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (lPath != "" && lPath != projectPath)
                {
                    return false;
                }
            }
        }
        catch { return false; }
        return true;
    }

    /// <summary>
    /// Sends a raw command to the session on the port and returns the response's string form;
    /// connection errors are not caught here.
    /// </summary>
    internal static string invokeForteCommand(int portid, string command)
    {
        Melmedex.ForteAddin.RPC.RemoteConnection lConnection = new Melmedex.ForteAddin.RPC.RemoteConnection();
        lConnection._portid = portid;
        Melmedex.ForteAddin.RPC.Response lOutput = lConnection.invokeMethod(command);
        return lOutput.ToString();
    }

    /// <summary>
    /// Reads the ICForteSimulation integer from the ICEData of the system that owns the ICE setup
    /// container; returns 0 when no ICE setup container is found.
    /// </summary>
    internal static int GetForteMeshType(IProtectedContext context = null)
    {
        if (context == null)
        {
            context = CurrentContext.AsCommandContext;
        }

        DataContainerReference FortSetupDataContainerRef;
        DataReference FortSetupDataRef;
        GetSetupDataRefAndDataContainerRef(out FortSetupDataContainerRef,
        out FortSetupDataRef);


        DataContainerReference lICEContRef = null;
        GetICESetupContainerRef(out lICEContRef);
        if (lICEContRef == null)
        {
            return 0;
        }
        DataReference lssys = GetSystemReferenceFromContainerReference(context, lICEContRef);
        DataContainerReference comp = GetContainerForSystemComponentQuery.InvokeAndWait(context, lssys, "ICE");
        DataReference lICERef;
        using (context.ContainerReadLock(comp))
        {
            lICERef = context.Project.GetDataReferencesByType(comp, "ICEData")[0];
        }

        int lForteMeshType = (int)GetEntityPropertyQuery.InvokeAndWait(lICERef, "ICForteSimulation");
        return lForteMeshType;
    }
    /// <summary>
    /// Scans upward from 28900 for the first port with no "forte-portid-&lt;port&gt;" marker file
    /// in the temp directory and no answering session. For example, if 28900 has a marker file and
    /// 28901 has neither, the result is 28901.
    /// </summary>
    internal static int GetValidPort()
    {
        int lPortNumber = 28900;
        string lFilePath = GetTemporaryPath("");
        // There is no upper bound: the scan ends only when a port passes both checks.
        while (true)
        {
            if (!System.IO.File.Exists(lFilePath + "forte-portid-" + lPortNumber.ToString()) && !IsPortActive(lPortNumber))
            {
                break;
            }
            lPortNumber++;
        }
        return lPortNumber;
    }



    /// <summary>
    /// Appends a directory separator and fileName to the system temp path; with "" it gives the
    /// temp directory plus a trailing separator, used as a prefix by GetValidPort.
    /// </summary>
    internal static string GetTemporaryPath(string fileName)
    {
        string lPath = Path.GetTempPath();

        lPath = lPath + Path.DirectorySeparatorChar + fileName;
        return lPath;
    }


    /// <summary>
    /// Returns the first data object of the given type in the container, read under a read lock
    /// with the shared key. Returns null for a null container, a container type that does not match
    /// containerType (null accepts any type), a failed lookup, or no object of that type.
    /// </summary>
    public static DataObject GetMyObject(DataContainerReference containerRef, string type, IQueryContext context, string containerType)
    {

        DataObjectContainer lContainer = null;
        if (containerRef == null)
        {
            return null;
        }
        using (context.ContainerReadLock(containerRef))
        {
            try
            {
                if (containerType == null || containerType == context.Project.GetContainerType(containerRef))
                {
                    lContainer = context.Project.GetContainerObject(containerRef, key) as DataObjectContainer;
                }
            }
            catch (Exception)
            {
                return null;
            }

            if (lContainer == null)
            {
                return null;
            }
            foreach (DataObject obj in lContainer.GetDataObjectsByType(type))
            {
                return obj;
            }
        }
        return null;

    }

    /// <summary>
    /// True only when the selection is not empty and every selected container is an ICEContainer;
    /// any other type or any exception gives false.
    /// </summary>
    internal static bool IsICEContainerSelected(View view, IReadDataModel project)
    {
        bool lIsValidSelection = false;
        foreach (DataContainerReference selCont in view.GetSelection<DataContainerReference>().Items)
        {
            try
            {
                if (project.GetContainerType(selCont) == "Melmedex.ICEngine.Addin:ICEContainer")
                {
                    lIsValidSelection = true;
                }
                else
                {
                    lIsValidSelection = false;
                    break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                lIsValidSelection = false;
                break;
            }
        }
        return lIsValidSelection;

    }
    /// <summary>
    /// Before an RSM-driven framework update starts, running sessions are saved and exited so the
    /// update does not run beside them.
    /// </summary>
    private void HandleDesignPointsAboutToUpdate(object sender, UpdateEventArgs e)
    {
        var context = e.Context;
        if (UpdateEventHelper.IsFrameworkUpdateViaRsmStarting(e))
        {
            exitForte(context);
        }
    }



}
