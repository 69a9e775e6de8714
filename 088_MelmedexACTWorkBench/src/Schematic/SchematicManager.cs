/*
 * Registers workflow task and task-group templates with the project schematic's template
 * repository, as component and system templates, and keeps the in-memory task data model in step
 * with schematic containers and systems. RegisterWorkflow adds component templates for tasks
 * before system templates for groups, so each group can name its task templates, then refreshes
 * the schematic. For workflows with schematic callbacks, it counts subscriptions per callback kind
 * and maps template command and query names to those kinds. UnregisterExtension reverses this. The
 * event handlers and SyncTaskDataModel build TaskGroup and Task instances for systems and
 * containers and push schematic property values into them.
 */
namespace Melmedex.ACT.WorkBench.Schematic
{
    using Melmedex.ACT.Core;
    using Melmedex.ACT.Core.Callbacks;
    using Melmedex.ACT.Core.Messages;
    using Melmedex.ACT.Core.SimData;
    using Melmedex.ACT.Core.Utilities;
    using Melmedex.ACT.Core.Workflow;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.WorkBench.Interfaces;
    using Melmedex.ACT.WorkBench.Project;
    using Melmedex.ACT.WorkBench.Schematic.Commands;
    using Melmedex.ACT.WorkBench.Schematic.Queries;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.Events;
    using Melmedex.ProjectSchematic.Queries;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Holds all registration state in instance fields. The event handlers, the callback counters
    /// and the template map are shared by every workflow registered through this instance.
    /// </summary>
    public class SchematicManager : IWorkflowManager
    {
        // Collection of loaded workflows that have registered with the schematic
        internal List<Workflow> Workflows;
        /// <summary>
        /// Subset of Workflows whose CheckForSchematicCallbacks returned true at registration. When
        /// its count moves from zero to one, _observer is attached; when it drops back to zero,
        /// _observer is detached.
        /// </summary>
        internal List<Workflow> WorkflowsWithSchematicCallbacks;
        /// <summary>
        /// Built with a reference back to this manager. It sits on the root command context's
        /// activity observers only while WorkflowsWithSchematicCallbacks is non-empty.
        /// </summary>
        private WorkbenchActionObserver _observer;
        internal static string ACTToolBoxGroupName = "ACT Workflows";
        /// <summary>
        /// Appended to a task group's Name to form its system template name, and to a non-external
        /// task's Name when listing a group's component template names. UnregisterExtension
        /// rebuilds the same Name+suffix string to find the records it deletes.
        /// </summary>
        internal static string TemplateSuffix = "Template";

        private readonly List<string> _folders = new List<string>();
        /// <summary>
        /// Taken from Addin._context at construction and replaced in Initialize. Every repository
        /// read and write in this class goes through it, so templates land in whichever load
        /// context was current at the last Initialize.
        /// </summary>
        private AddinLoadContext _context = Addin._context;
        /// <summary>
        /// Maps a command or query name taken from a component template to the callback kind it
        /// serves. CacheTemplateMethods fills it, and UnregisterExtension removes a kind's names
        /// once that kind's count in _callbackTracker reaches zero. The ContainsKey checks keep the
        /// first kind stored for a name.
        /// </summary>
        internal Dictionary<string, SchematicCallbackName> _schematicMethodToActionMap = new Dictionary<string, SchematicCallbackName>();
        /// <summary>
        /// Counts how many registered callback workflows subscribe to each kind. A count above zero
        /// means names for that kind are already cached, so newly added templates must be cached
        /// for it too. Every kind starts at 0, so indexer reads and increments always find a key.
        /// Example: two workflows subscribing to Update give 2; unregistering one leaves 1 and
        /// keeps the entries; unregistering the second gives 0 and drops them.
        /// </summary>
        internal Dictionary<SchematicCallbackName, int> _callbackTracker = new Dictionary<SchematicCallbackName, int>()
        {
            {SchematicCallbackName.CanDuplicate, 0},
            {SchematicCallbackName.CanUseTransfer, 0},
            {SchematicCallbackName.Create, 0},
            {SchematicCallbackName.Delete , 0},
            {SchematicCallbackName.Duplicate, 0},
            {SchematicCallbackName.GetProperties, 0},
            {SchematicCallbackName.GetStatus, 0},
            {SchematicCallbackName.Refresh, 0},
            {SchematicCallbackName.Reset, 0},
            {SchematicCallbackName.SourcesChanged, 0},
            {SchematicCallbackName.Update, 0},
        };
        internal IWrapperDatabase _wrappers = WrapperHelpers.GetOrCreateWrapperDatabase<object>("WorkBench");

        /// <summary>
        /// Subscribes this instance to the process-wide design-point and schematic event sources.
        /// The handlers then iterate over whatever workflows are registered at the moment an event
        /// fires.
        /// </summary>
        public SchematicManager()
        {
            Workflows = new List<Workflow>();
            WorkflowsWithSchematicCallbacks = new List<Workflow>();
            _observer = new WorkbenchActionObserver(this);
            DesignPointEventSource.GetEventSource().DesignPointChanged += SchematicManager_DesignPointChanged;
            SchematicEventSource.GetEventSource().SystemFullyCreated += SchematicManager_SystemFullyCreated;
        }

        /// <summary>
        /// Only refreshes _context. Templates registered before this call stay in the repository of
        /// the earlier context.
        /// </summary>
        internal void Initialize(ApplicationContext applicationContext)
        {
            // The project loaded is the add-in's latest load: its templates go to that load's repository.
            _context = Addin._context;
        }

        /// <summary>
        /// For each registered workflow, the handler picks the before or after callback from
        /// ActionState. Cancel and failed states pick none, so nothing runs for them. One
        /// workflow's exception is printed to standard error and does not stop the callbacks of the
        /// remaining workflows.
        /// </summary>
        private void SchematicManager_DesignPointChanged(object sender, DesignPointChangedEventArgs e)
        {
            foreach (Workflow workflow in Workflows)
            {
                ActionCallback method = null;
                switch (e.ActionState)
                {
                    case ActionState.BeforeAction:
                        method = workflow.OnBeforeDesignPointChanged;
                        break;
                    case ActionState.AfterAction:
                        method = workflow.OnAfterDesignPointChanged;
                        break;
                    case ActionState.CancelAction:
                        break;
                    case ActionState.FailedAction:
                        break;
                }

                // A workflow without a callback for this phase yields null or an invalid callback,
                // and it is skipped.
                if (method != null && method.IsValid)
                {
                    // UseUIThread is forced off while the callback runs. The finally block
                    // restores the saved value even when the callback throws, so the global flag
                    // does not stay changed.
                    bool useUIThread = ProjectApplicationAPI.UseUIThread;
                    ProjectApplicationAPI.UseUIThread = false;
                    try
                    {
                        method.Invoke();
                    }
                    catch (Exception ex)
                    {
                        System.Console.Error.WriteLine(string.Format("Error invoking callback:  {0}", ex.Message));
                    }
                    finally
                    {
                        ProjectApplicationAPI.UseUIThread = useUIThread;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once a new system exists on the schematic, so the matching ACT task group instance
        /// can be built from it.
        /// </summary>
        private void SchematicManager_SystemFullyCreated(object sender, SystemFullyCreatedEventArgs e)
        {
            DataReference system = e.System;
            Melmedex.Core.Commands.IFullContext context = e.Context;

            UpdateTaskDataModelForSystem(context, system);
        }

        /// <summary>
        /// Builds the TaskGroup for one system. It reads the system's CreatedFromTemplate, finds
        /// the system template record with the same name, and finds the TaskGroupTemplate whose
        /// InternalObject is that record, as set by RegisterCustomTaskGroupTemplate. It then
        /// instantiates that template and attaches the tasks of the system's components. A system
        /// not created from an ACT group template leaves taskGroup null, and the method does
        /// nothing.
        /// </summary>
        private void UpdateTaskDataModelForSystem(Melmedex.Core.Commands.IQueryContext context, DataReference system)
        {
            TaskGroup taskGroup = null;
            // check to see if the system is a SystemTemplateRecord
            DataReference systemTemplate = null;
            SystemTemplateRecord systemRecord = null;
            // Each project property read takes a container read lock and releases it straight
            // away, before any further query runs.
            using (context.ContainerReadLock(system.Container))
            {
                systemTemplate = (DataReference)context.Project.GetProperty(system, "CreatedFromTemplate");
            }

            if (systemTemplate != null)
            {
                // Matches by name only. When several records share the name, the first one
                // enumerated wins.
                var potentialSystemRecords = from template in context.Session.TemplateRepository.SystemTemplates.Values
                                             where template.Name == systemTemplate.Name
                                             select template;

                if (potentialSystemRecords != null && potentialSystemRecords.Count() > 0)
                {
                    systemRecord = potentialSystemRecords.First();
                }

                TaskGroupTemplate taskGroupTemplate = null;

                if (systemRecord != null)
                {
                    // get the corresponding ACTSystemTemplate
                    var potentialTaskGroups = from tGroup in GetACTTaskGroupTemplates()
                                              where tGroup.InternalObject as SystemTemplateRecord == systemRecord
                                              select tGroup;

                    if (potentialTaskGroups != null && potentialTaskGroups.Count() > 0)
                    {
                        taskGroupTemplate = potentialTaskGroups.First();
                    }

                    if (taskGroupTemplate != null)
                    {
                        // The new instance is tied to this system's DataReference.
                        // SyncTaskDataModel later matches groups to systems through this link.
                        taskGroup = taskGroupTemplate.CreateTaskGroupInstanceFromTemplate<TaskGroup>(system);
                    }
                }
            }

            if (taskGroup != null)
            {
                string header = null;
                // The schematic header of the system becomes the group's header. The value is null
                // when the property is not a string.
                using (context.ContainerReadLock(system.Container))
                {
                    header = context.Project.GetProperty(system, "HeaderText") as string;
                }

                taskGroup.HeaderText = header;

                List<UserTask> tasksForSystem = new List<UserTask>();

                IEnumerable<DataReference> components = null;
                using (context.ContainerReadLock(system.Container))
                {
                    components = (IEnumerable<DataReference>)context.Project.GetProperty(system, "Components");
                }

                // For each component, the component's container is fetched through a query, and
                // the ACT task whose InternalObject is that container is searched for among all
                // task instances.
                foreach (var component in components)
                {
                    DataReference componentTemplate = null;
                    DataContainerReference componentContainer = null;

                    using (context.ContainerReadLock(component.Container))
                    {
                        componentTemplate = (DataReference)context.Project.GetProperty(component, "Template");
                    }

                    componentContainer = GetContainerForComponentQuery.InvokeAndWait(component);

                    var potentialTask = new List<IUserObject>(from userTask in GetACTTasks()
                                           where (userTask as UserTask).InternalObject as DataContainerReference == componentContainer
                                           select userTask);

                    // A task is added only when exactly one task instance owns the container. Zero
                    // or several matches leave the component out of the group.
                    if (potentialTask.Count == 1 && taskGroup != null)
                    {
                        taskGroup.AddTask(((UserTask)potentialTask[0]).Entity);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens workflows, then task templates, then their ChildTasks, and keeps only UserTask
        /// instances. It returns a new list on each call, and the list is empty when nothing is
        /// registered.
        /// </summary>
        internal IEnumerable<IUserObject> GetACTTasks()
        {
            List<IUserObject> userTasks = new List<IUserObject>();

            UserTask userTask;
            foreach (var workflow in Workflows)
            {
                foreach (var taskTemplate in workflow.Tasks)
                {
                    foreach (var taskInstance in taskTemplate.ChildTasks)
                    {
                        userTask = taskInstance as UserTask;
                        if (userTask != null)
                        {
                            userTasks.Add(userTask);
                        }
                    }
                }
            }

            return userTasks;
        }

        /// <summary>
        /// Collects the UserEntity of every child group of every group template across all
        /// workflows. The foreach casts each child to SimEntity.
        /// </summary>
        internal IEnumerable<IUserObject> GetACTTaskGroups()
        {
            List<IUserObject> userTasks = new List<IUserObject>();

            foreach (var workflow in Workflows)
            {
                foreach (var taskGroupTemplate in workflow.TaskGroups)
                {
                    foreach (SimEntity taskGroupInstance in taskGroupTemplate.ChildTaskGroups)
                    {
                        userTasks.Add(taskGroupInstance.UserEntity);
                    }
                }
            }

            return userTasks;
        }

        /// <summary>
        /// Returns the task templates, not their instances, of all workflows in registration order.
        /// </summary>
        internal IEnumerable<TaskTemplate> GetACTTaskTemplates()
        {
            List<TaskTemplate> userTasks = new List<TaskTemplate>();

            foreach (var workflow in Workflows)
            {
                userTasks.AddRange(workflow.Tasks);
            }

            return userTasks;
        }

        /// <summary>
        /// Returns the group templates of all workflows in registration order.
        /// UpdateTaskDataModelForSystem searches this list by InternalObject.
        /// </summary>
        internal IEnumerable<TaskGroupTemplate> GetACTTaskGroupTemplates()
        {
            List<TaskGroupTemplate> userTasks = new List<TaskGroupTemplate>();

            foreach (var workflow in Workflows)
            {
                userTasks.AddRange(workflow.TaskGroups);
            }

            return userTasks;
        }

        /// <summary>
        /// Forces a re-scan of the given templates for every kind whose count is above zero.
        /// RegisterCustomTaskTemplate calls it so a template added after a kind was subscribed
        /// still gets its names mapped.
        /// </summary>
        private void CacheTemplateMethods(IEnumerable<ComponentTemplateRecord> componentTemplates)
        {
            foreach(var action in _callbackTracker.Where(callbackKVP => callbackKVP.Value > 0).Select(callbackKVP => callbackKVP.Key))
            {
                CacheTemplateMethods(componentTemplates, action, true);
            }
        }

        /// <summary>
        /// The non-forced form scans only while no workflow has subscribed to the kind yet. Later
        /// subscribers rely on the names cached by the first subscriber and by the forced form.
        /// </summary>
        private void CacheTemplateMethods(IEnumerable<ComponentTemplateRecord> componentTemplates, SchematicCallbackName action)
        {
            CacheTemplateMethods(componentTemplates, action, false);
        }

        /// <summary>
        /// Records, for one callback kind, the matching command or query name of each template.
        /// Empty names are skipped. A name already in the map is left as is, so Add never meets a
        /// duplicate key, and templates sharing a name produce one entry.
        /// </summary>
        private void CacheTemplateMethods(IEnumerable<ComponentTemplateRecord> componentTemplates, SchematicCallbackName action, bool force)
        {
            if (_callbackTracker[action] > 0 && !force)
            {
                return;
            }

            // Null means the whole repository is scanned, read through the root command context's
            // session.
            if (componentTemplates == null)
            {
                componentTemplates = _context.CommandManager.RootContext.Session.TemplateRepository.ComponentTemplates;
            }

            foreach (ComponentTemplateRecord componentTemplate in componentTemplates)
            {
                switch (action)
                {
                    case SchematicCallbackName.Reset:
                        if (!string.IsNullOrEmpty(componentTemplate.ResetCommandName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.ResetCommandName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.ResetCommandName,
                                                            SchematicCallbackName.Reset);
                        }
                        break;
                    case SchematicCallbackName.Refresh:
                        if (!string.IsNullOrEmpty(componentTemplate.RefreshCommandName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.RefreshCommandName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.RefreshCommandName,
                                                            SchematicCallbackName.Refresh);
                        }
                        break;
                    case SchematicCallbackName.Update:
                        if (!string.IsNullOrEmpty(componentTemplate.UpdateCommandName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.UpdateCommandName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.UpdateCommandName,
                                                            SchematicCallbackName.Update);
                        }
                        break;
                    case SchematicCallbackName.Duplicate:
                        if (!string.IsNullOrEmpty(componentTemplate.DuplicateComponentCommandName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.DuplicateComponentCommandName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.DuplicateComponentCommandName,
                                                            SchematicCallbackName.Duplicate);
                        }
                        break;
                    case SchematicCallbackName.SourcesChanged:
                        if (!string.IsNullOrEmpty(componentTemplate.DataSourceListChangedCommandName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.DataSourceListChangedCommandName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.DataSourceListChangedCommandName,
                                                            SchematicCallbackName.SourcesChanged);
                        }
                        break;
                    case SchematicCallbackName.Create:
                        if (!string.IsNullOrEmpty(componentTemplate.CreatingCommandName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.CreatingCommandName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.CreatingCommandName,
                                                            SchematicCallbackName.Create);
                        }
                        break;
                    case SchematicCallbackName.Delete:
                        if (!string.IsNullOrEmpty(componentTemplate.DeletingCommandName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.DeletingCommandName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.DeletingCommandName,
                                                            SchematicCallbackName.Delete);
                        }
                        break;
                    case SchematicCallbackName.CanUseTransfer:
                        if (!string.IsNullOrEmpty(componentTemplate.CanUseTransferDataQueryName) &&
                            !_schematicMethodToActionMap.ContainsKey(
                                componentTemplate.CanUseTransferDataQueryName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.CanUseTransferDataQueryName,
                                                            SchematicCallbackName.CanUseTransfer);
                        }
                        break;
                    case SchematicCallbackName.CanDuplicate:
                        if (!string.IsNullOrEmpty(componentTemplate.CanDuplicateQueryName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.CanDuplicateQueryName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.CanDuplicateQueryName,
                                                            SchematicCallbackName.CanDuplicate);
                        }
                        break;
                    case SchematicCallbackName.GetStatus:
                        if (!string.IsNullOrEmpty(componentTemplate.ComponentStatusQueryName) &&
                            !_schematicMethodToActionMap.ContainsKey(componentTemplate.ComponentStatusQueryName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.ComponentStatusQueryName,
                                                            SchematicCallbackName.GetStatus);
                        }
                        break;
                    case SchematicCallbackName.GetProperties:
                        if (!string.IsNullOrEmpty(componentTemplate.ComponentPropertyDataQueryName) &&
                            !_schematicMethodToActionMap.ContainsKey(
                                componentTemplate.ComponentPropertyDataQueryName))
                        {
                            _schematicMethodToActionMap.Add(componentTemplate.ComponentPropertyDataQueryName,
                                                            SchematicCallbackName.GetProperties);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Wraps the definition in a Workflow and registers its task and group templates. When
        /// anything was added, it pushes the repository into the schematic, then records callback
        /// subscriptions. Tasks must be registered before groups, because group registration checks
        /// that each named component template exists.
        /// </summary>
        public void RegisterWorkflow(WorkflowExtensionDefinition workflowExtensionDefinition)
        {
            bool schematicChanged = false;
            Workflow workflow = new Workflow(workflowExtensionDefinition);
            foreach (TaskTemplate taskTemplate in workflow.Tasks)
            {
                RegisterCustomTaskTemplate(taskTemplate);
                schematicChanged = true;
            }

            foreach (TaskGroupTemplate taskGroupTemplate in workflow.TaskGroups)
            {
                RegisterCustomTaskGroupTemplate(taskGroupTemplate);
                schematicChanged = true;
            }

            // Added before callback handling, so the workflow is already visible to the event
            // handlers and GetACT* lookups.
            Workflows.Add(workflow);            
            if (schematicChanged)
            {
                // Refreshes the schematic's static container from the template repository, so new
                // templates show up in the schematic, using the current command context.
                UpdateTemplatesFromRepositoryCommand.InvokeAndWait((Melmedex.Core.Commands.CurrentContext.AsCommandContext), Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID));
            }

            if (workflow.CheckForSchematicCallbacks())
            {
                // The observer is added only for the first callback workflow, so it is not
                // registered twice.
                if (WorkflowsWithSchematicCallbacks.Count == 0)
                {
                    _context.CommandManager.RootContext.AddActivityObserver(_observer);
                }

                // Caching must come before the increment. With the count already above zero, the
                // non-forced CacheTemplateMethods returns early, and the map would stay empty for
                // a newly subscribed kind.
                foreach(var action in workflow.GetSubscribedSchematicCallbackActions())
                {
                    CacheTemplateMethods(null, action);
                    _callbackTracker[action] += 1;
                }

                WorkflowsWithSchematicCallbacks.Add(workflow);
            }
        }

        /// <summary>
        /// Adds one component template for a task, unless a component template with the same
        /// TemplateName already exists. In that case it logs a warning that names the task's Name,
        /// and returns.
        /// </summary>
        internal void RegisterCustomTaskTemplate(TaskTemplate taskTemplate)
        {
            string taskTemplateName = taskTemplate.TemplateName;

            List<string> taskTemplateNames = new List<string>();
            foreach (var existingTaskTemplateName in _context.TemplateRepository.ComponentTemplates)
            {
                taskTemplateNames.Add(existingTaskTemplateName.Name);
            }

            if (taskTemplateNames.Contains(taskTemplateName))
            {
                Log.WriteWarning(string.Format("Duplicate task name observed: {0}", taskTemplate.Name));
                return;
            }

            // Each inner list is one alternative set of required input types handed to the
            // template. `none` is the shared empty alternative.
            List<List<RequiredInput>> required = new List<List<RequiredInput>>();
            List<RequiredInput> none = new List<RequiredInput>();

            // need to set required input types
            bool hasNone = taskTemplate.Inputs.Count == 0;
            // A task with no inputs at all, or with any input that has no type, gets one empty
            // alternative. Each typed input becomes its own single-entry alternative carrying its
            // type and count.
            foreach (Input input in taskTemplate.Inputs)
            {
                List<RequiredInput> singleInputRequirement = new List<RequiredInput>();
                if (string.IsNullOrEmpty(input.Type))
                {
                    // add the element with no required types
                    hasNone = true;
                }
                else
                {
                    singleInputRequirement.Add(new RequiredInput(input.Type, input.Count));
                    required.Add(singleInputRequirement);
                }
            }

            if (hasNone)
            {
                // Added once, however many untyped inputs there are.
                required.Add(none);
            }

            // Process input groups
            foreach (List<Input> inputGroup in taskTemplate.InputGroups)
            {
                // Every input of a group goes into a single alternative, unlike loose inputs,
                // which each get their own.
                List<RequiredInput> groupInputs = new List<RequiredInput>();
                foreach (Input input in inputGroup)
                {
                    groupInputs.Add(new RequiredInput(input.Type, input.Count));
                }
                required.Add(groupInputs);
            }

            // Sorts by size, largest first. Example: inputs A and B, one untyped input, and group
            // {C, D} give [A], [B], [], [C, D], which sort to [C, D] first and [] last. List.Sort
            // is unstable, so the order of [A] and [B] is not fixed.
            required.Sort((listA, listB) => listA.Count.CompareTo(listB.Count) * -1);

            var list = new List<string>(from output in taskTemplate.Outputs select output.Type);
            // transfer data is a templated command and can be listed any number of times.

            if (!list.Contains("GeneralTransfer") && taskTemplate.EnableGenericTransfer)
            {
                // Appended only when generic transfer is enabled and no output already has that
                // type, so this step adds it at most once.
                list.Add("GeneralTransfer");
            }

            // Creates the repository record and wires every component command and query to this
            // assembly's types. The display name is the task's Caption, the abbreviation is its
            // Name, and the icon is its Icon. The template is not shareable.
            ComponentTemplateRecord customTaskTemplateRecord = _context.TemplateRepository.AddComponentTemplate(taskTemplateName).
                SetRequiredInputTypes(required).
                SetShowOptionToAlwaysBePartOfDpUpdate(true).
                SetCreatingCommand(typeof(CreateComponentCommand)).
                SetUpdateCommand(typeof(Melmedex.ACT.WorkBench.Schematic.Commands.UpdateComponentCommand)).
                SetComponentPropertyDataQuery(typeof(GetComponentPropertiesQuery)).
                SetComponentStatusQuery(typeof(GetComponentStatusQuery)).
                SetDataSourceListChangedCommand(typeof(DataSourcesChangedCommand)).
                SetCreateAllProvidesConnectionsToNewSystem(true).
                SetCanUseTransferDataQuery(typeof(CanTransferDataQuery)).
                SetRefreshCommand(typeof(Melmedex.ACT.WorkBench.Schematic.Commands.RefreshComponentCommand)).
                SetDuplicateContainerCommand(typeof(DuplicateComponentCommand)).
                SetResetCommand(typeof(Melmedex.ACT.WorkBench.Schematic.Commands.ResetComponentCommand)).
                SetDeletingCommand(typeof(DeleteComponentCommand)).
                SetReportContentCreationCommand(typeof(CreateComponentReportContentCommand)).
                SetDesignPointReportContentCreationCommand(typeof(CreateDesignPointComponentReportContentCommand)).
                SetOutputTypes(list).
                SetDisplayName(taskTemplate.Caption).
                SetIsShareable(false).
                SetComponentTypeAbbreviation(taskTemplate.Name).
                SetComponentImageName(taskTemplate.Icon);

            // Uses the forced overload, so kinds that already have subscribers also map the new
            // template's names.
            CacheTemplateMethods(new[] {customTaskTemplateRecord});

            // Links the task template to its record, so later code can go from template to
            // repository record.
            taskTemplate.InternalObject = customTaskTemplateRecord;
        }

        /// <summary>
        /// Adds a system template named Name+"Template" and returns quietly if it exists. Example:
        /// group "Flow" with tasks "Mesh" (external) and "Solve" yields system "FlowTemplate" with
        /// component templates "Mesh" and "SolveTemplate".
        /// </summary>
        internal void RegisterCustomTaskGroupTemplate(TaskGroupTemplate taskGroupTemplate)
        {
            string taskGroupTemplateName = taskGroupTemplate.Name + TemplateSuffix;
            List<String> taskGroupTemplateNames = new List<string>();
            foreach (var existingTaskGroupTemplateName in _context.TemplateRepository.SystemTemplates)
            {
                taskGroupTemplateNames.Add(existingTaskGroupTemplateName.Name);
            }

            if (taskGroupTemplateNames.Contains(taskGroupTemplateName))
            {   
                return;
            }
            // This is a deferred query. It is evaluated again for the check loop, for
            // SetComponentTemplateNames and for ToArray, each time reading the group's current
            // Tasks.
            var taskTemplateNames = from task in taskGroupTemplate.Tasks
                                    select String.Format("{0}", task.External ? task.Name : task.Name + TemplateSuffix);

            foreach (var taskName in taskTemplateNames)
            {
                // A missing component template is only logged, and the system template is still
                // created with that name in its list.
                if (_context.TemplateRepository.ComponentTemplates.Values.Where(componentTemplate => componentTemplate.Name.Equals(taskName)).Count() == 0)
                {
                    Log.WriteError(string.Format("Task {0} in task group {1} does not exist!", taskName, taskGroupTemplateName));
                }
            }

            // The toolbox text falls back to the group's Name when HeaderText is null or empty.
            // The default system name is the Caption.
            var systemTemplateRecord = _context.TemplateRepository.AddSystemTemplate(taskGroupTemplateName).
                    SetToolboxGroup(taskGroupTemplate.Category).
                    SetComponentTemplateNames(taskTemplateNames).
                    SetIsParametric(taskGroupTemplate.IsParametricGroup).
                    SetComponentNames(from component in taskGroupTemplate.Tasks select component.Caption).
                    SetRequiredComponentTemplateNames(taskTemplateNames.ToArray()).
                    SetSystemTypeAbbreviation(taskGroupTemplate.Abbreviation).
                    SetDefaultSystemName(taskGroupTemplate.Caption).
                    SetToolboxDisplayText(string.IsNullOrEmpty(taskGroupTemplate.HeaderText) ? taskGroupTemplate.Name : taskGroupTemplate.HeaderText).
                    SetImage(taskGroupTemplate.Icon);

            string schematicKey;
            // Copies each custom attribute onto the system template under the key returned by
            // GetSchematicKey. Only a key that maps to an empty string is skipped.
            foreach (var key in taskGroupTemplate.CustomAttributes.Keys)
            {
                schematicKey = GetSchematicKey(key);
                if (!string.IsNullOrEmpty(schematicKey))
                {
                    systemTemplateRecord = systemTemplateRecord.SetAttribute(schematicKey, taskGroupTemplate.CustomAttributes.GetStringValue(key));
                }                
            }

            // Links the group template to its record. UpdateTaskDataModelForSystem depends on this
            // link to find the group template from a system's template.
            taskGroupTemplate.InternalObject = systemTemplateRecord;
        }

        /// <summary>
        /// Converts a MechanicalACT property into a Schematic property.
        /// </summary>
        private string GetSchematicKey(string key)
        {
            string schematicKey = "";

            // Matches exact lower-case spellings only. "solvertype" becomes "SolverType", while
            // "SolverType" or "color" pass through unchanged.
            switch(key)
            {
                case "solvertype":
                    schematicKey = "SolverType";
                    break;
                case "systemname":
                    schematicKey = "SystemName";
                    break;
                default:
                    schematicKey = key;
                    break;
            }

            return schematicKey;
        }

        /// <summary>
        /// Does nothing while the add-in is unloading. Otherwise it collects the extension's
        /// workflows, task templates and their component records. It deletes group templates
        /// through DeleteTemplateCommand, then removes the records, callback bookkeeping and event
        /// handlers, and refreshes the schematic.
        /// </summary>
        internal void UnregisterExtension(Melmedex.ACT.Core.Extension extension)
        {
            if(Addin.AddinUnloading)
            {
                return;
            }

            List<TaskTemplate> taskTemplates = new List<TaskTemplate>();
            List<ComponentTemplateRecord> taskTemplateRecords = new List<ComponentTemplateRecord>();
            List<TaskGroupTemplate> taskGroupTemplates = new List<TaskGroupTemplate>();
            List<SystemTemplateRecord> taskGroupTemplateRecords = new List<SystemTemplateRecord>();
            List<Workflow> workflowsForExtension = new List<Workflow>();
            int curNumScriptMethods = WorkflowsWithSchematicCallbacks.Count;

            foreach (WorkflowExtensionDefinition workflow in extension.Workflows)
            {
                // Get corresponding workflow
                Workflow workflowDefEntry = Workflows.Where(
                        workflowDef => workflowDef.Name.Equals(workflow.DataModel.Name)).First();
                // Workflows are matched by name against the definition's DataModel name. First
                // throws InvalidOperationException when no registered workflow carries that name.
                workflowsForExtension.Add(workflowDefEntry);
                if (workflowDefEntry.Tasks != null)
                {
                    foreach (TaskTemplate taskTemplate in workflowDefEntry.Tasks)
                    {
                        taskTemplates.Add(taskTemplate);
                        var taskTemplateName = taskTemplate.TemplateName;
                        // Records are matched on TemplateName, the same key
                        // RegisterCustomTaskTemplate checked for duplicates.
                        taskTemplateRecords.AddRange(
                            _context.TemplateRepository.ComponentTemplates.Values.Where(
                                componentTemplateRecord =>
                                componentTemplateRecord.Name.Equals(taskTemplateName)));
                    }
                }

                if (workflowDefEntry.TaskGroups != null)
                {
                    foreach (TaskGroupTemplate taskGroupTemplate in workflowDefEntry.TaskGroups)
                    {
                        var taskTemplateName = taskGroupTemplate.Name + TemplateSuffix;
                        try
                        {
                            // A failed delete is logged. The finally block still queues the group
                            // and its records, so the repository removal below runs either way.
                            DeleteTemplateCommand.InvokeAndWait(taskTemplateName, null);
                        }
                        catch (Exception)
                        {
                            Log.WriteError(string.Format("Could not delete task group {0}.  Task group {0} does not exist.", taskTemplateName));
                        }
                        finally
                        {
                            taskGroupTemplates.Add(taskGroupTemplate);
                            taskGroupTemplateRecords.AddRange(
                            _context.TemplateRepository.SystemTemplates.Values.Where(
                                systemTemplateRecord =>
                                systemTemplateRecord.Name.Equals(taskTemplateName)));
                        }
                    }
                }
            }


            {
                var templatesRemovedFromRepository = new List<string>();
                // Records are removed by name from the repository dictionaries. A name that is no
                // longer present is simply not found.
                foreach (var taskTemplateItem in taskTemplateRecords)
                {
                    _context.TemplateRepository.ComponentTemplates.Remove(taskTemplateItem.Name);
                    templatesRemovedFromRepository.Add(taskTemplateItem.Name);
                }
                foreach (var taskGroupTemplateItem in taskGroupTemplateRecords)
                {
                    _context.TemplateRepository.SystemTemplates.Remove(taskGroupTemplateItem.Name);
                }

                // Taken before any workflow is removed. This lets the observer check below detect
                // a drop from some to zero.
                int originalNumScriptMethods = WorkflowsWithSchematicCallbacks.Count;

                List<string> methodsToRemove = new List<string>();
                foreach (var workflow in workflowsForExtension)
                {
                    Workflows.Remove(workflow);
                    if (WorkflowsWithSchematicCallbacks.Contains(workflow))
                    {
                        foreach (var methodName in workflow.GetSubscribedSchematicCallbackActions())
                        {
                            // When a kind's count reaches zero, every cached name for that kind is
                            // collected. The names are removed from the map after all workflows
                            // are processed.
                            _callbackTracker[methodName] -= 1;
                            if (_callbackTracker[methodName] == 0)
                            {
                                methodsToRemove.AddRange(
                                    from cachedMethod in _schematicMethodToActionMap where cachedMethod.Value == methodName select cachedMethod.Key);
                            }
                        }

                        WorkflowsWithSchematicCallbacks.Remove(workflow);
                    }
                }

                foreach (var methodName in methodsToRemove)
                {
                    _schematicMethodToActionMap.Remove(methodName);
                }

                // Detaches the observer only when callback workflows existed before and none
                // remain, matching the attach in RegisterWorkflow.
                if (originalNumScriptMethods > 0 && WorkflowsWithSchematicCallbacks.Count == 0)
                {
                    _context.CommandManager.RootContext.RemoveActivityObserver(_observer);
                }

                // Removes the PropertiesModified handlers that SyncTaskPropertyObject attached to
                // each ACTObject data object of each task instance. This happens only in an
                // available write context. Errors are logged rather than rethrown, so the
                // schematic refresh below still runs.
                try
                {
                    foreach (var taskTemplate in taskTemplates)
                    {
                        foreach (var taskInstance in taskTemplate.ChildTasks)
                        {
                            var userTask = taskInstance as UserTask;
                            if (userTask != null)
                            {
                                var task = (Task)userTask.Entity;
                                if (task != null)
                                {
                                    DataContainerReference containerRef = task.InternalObject as DataContainerReference;

                                    if (containerRef != null && CurrentContext.IsAvailable && CurrentContext.IsWriteContext)
                                    {
                                        Melmedex.Core.Commands.IFullContext context = CurrentContext.AsWriteContext;
                                        IDataContainer data = context.Project.GetContainerObject(containerRef, Utilities.ContainerKey);

                                        DataObjectContainer dataContainer = (DataObjectContainer)data;
                                        foreach (DataObject dataObject in dataContainer.GetDataObjectsByType("ACTObject"))
                                        {
                                            dataObject.PropertiesModified -= task.PropertiesModifiedFromSchematic;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteError(ex);
                }

                // Refreshes the schematic through the root command context, so removed templates
                // disappear from it.
                UpdateTemplatesFromRepositoryCommand.InvokeAndWait(_context.CommandManager.RootContext.Project.GetStaticContainer(CreateSchematicCommand.StaticID));
            }
        }

        /// <summary>
        /// Re-syncs every ACT custom component container in the project, but only inside a write
        /// context. Otherwise the method does nothing.
        /// </summary>
        internal void ResyncTasks()
        {
            if(CurrentContext.IsAvailable && CurrentContext.IsWriteContext)
            {
                Melmedex.Core.Commands.IFullContext context = CurrentContext.AsWriteContext;

                foreach(var taskRef in context.Project.GetContainersByType("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType"))
                {
                    var data = context.Project.GetContainerObject(taskRef, Utilities.ContainerKey);
                    SyncTaskDataModel(data, taskRef);
                }
            }
        }

        /// <summary>
        /// Rebuilds the Task for one container. It finds the container's task template, replaces
        /// any earlier Task registered under the container's name while keeping its attributes, and
        /// pushes the container's property values into the new task. It then places the task in its
        /// system's group and marks the extension as used by the container.
        /// </summary>
        internal void SyncTaskDataModel(IDataContainer taskContainer, DataContainerReference taskContainerReference)
        {
            UserTaskTemplate userTaskTemplate = GetACTTaskTemplateForContainerQuery.InvokeAndWait(taskContainerReference) as UserTaskTemplate;

            if(userTaskTemplate == null)
            {
                // Without a matching template, typically when the extension is not loaded, the
                // container is left untouched.
                Log.WriteError(string.Format("Unable to load data model for container {0}.  Please check that extensions are properly installed.", taskContainerReference.Name));
                return;
            }

            var template = userTaskTemplate.Entity;

            Task task = null;


            ProjectApplicationAPI applicationAPI = (ProjectApplicationAPI)ApplicationRepository.GetApplication("Project");

                string appID = taskContainerReference.Name;

            var objectManager = applicationAPI.ObjectManager as ProjectObjectManager;
                // -1 means no ACT object is registered for this application ID, so there is no
                // earlier task to carry over.
                int checkId = objectManager.GetActIDForAppID(appID);
                if (checkId != -1)
                {
                    task = (Task)template.Extension.SimulationDataManager.EntityById(checkId);
                }


            // Fetched after the old task has been read, so the old attributes can be copied onto
            // whatever this query returns.
            var newTask = (GetOrCreateACTTaskForContainerQuery.InvokeAndWait(taskContainerReference, template) as UserTask).Entity;

            if (task != null)
            {
                foreach (var attribute in task.Attributes)
                {
                    newTask.Attributes.SetValue(attribute.Key, attribute.Value);
                }

                // The old ID is unregistered and the old object removed only after its attributes
                // have been copied.
                objectManager.UnregisterId(task.Id);

                newTask.Extension.SimulationDataManager.RemoveObject(task);
            }

            DataObjectContainer dataContainer = (DataObjectContainer)taskContainer;
            foreach (DataObject dataObject in dataContainer.GetDataObjectsByType("ACTObject"))
            {
                // Passing true subscribes the task to later edits of each data object. Each such
                // call adds one more subscription, and UnregisterExtension removes one per data
                // object.
                SyncTaskPropertyObject(dataObject, newTask, true);
            }

            DataReference masterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(taskContainerReference);
            DataReference system = GetSystemForComponentQuery.InvokeAndWait(masterComponent);

            var taskGroups = GetInstantiatedTaskGroups();

            // Creation is attempted only when no group instance exists at all. When groups exist
            // for other systems only, none is created here and the task joins no group.
            if (taskGroups.Count() == 0)
            {
                // we need to create the group
                if (CurrentContext.IsAvailable)
                {
                    UpdateTaskDataModelForSystem(CurrentContext.AsQueryContext, system);
                }

                taskGroups = GetInstantiatedTaskGroups();
            }

            // Matches by reference on the system's DataReference, which
            // CreateTaskGroupInstanceFromTemplate stored.
            var potentialTaskGroups = new List<TaskGroup>(from taskGroup in taskGroups
                                             where taskGroup.InternalObject == system
                                             select taskGroup);

            if (potentialTaskGroups != null && potentialTaskGroups.Count() > 0)
            {
                var taskGroup = potentialTaskGroups.First();

                // The ContainsTask check keeps repeated syncs of the same container from adding
                // the task twice.
                if (!taskGroup.ContainsTask(newTask))
                {
                    taskGroup.AddTask(newTask);
                }
            }

            newTask.Extension.SetUsedFor(taskContainerReference.Name, true);
        }

        /// <summary>
        /// Returns the first group template across all workflows whose InternalObject is the given
        /// reference, or null when none matches.
        /// </summary>
        private TaskGroupTemplate GetTaskGroupTemplateForSystemTemplate(DataReference systemTemplate)
        {
            TaskGroupTemplate systemRecord = null;

            foreach (var workflow in Workflows)
            {
                foreach (var taskGroup in workflow.TaskGroups)
                {
                    if (taskGroup.InternalObject == systemTemplate)
                    {
                        return taskGroup;
                    }
                }
            }

            return systemRecord;
        }

        /// <summary>
        /// Collects the TaskGroup entity of each group instance. Children that are not
        /// UserTaskGroup, and those with a null Entity, are skipped.
        /// </summary>
        private IEnumerable<TaskGroup> GetInstantiatedTaskGroups()
        {
            List<TaskGroup> instantiatedTemplates = new List<TaskGroup>();

            foreach (var workflow in Workflows)
            {
                foreach (var taskGroupTemplate in workflow.TaskGroups)
                {
                    foreach (IUserObject taskGroup in taskGroupTemplate.ChildTaskGroups)
                    {
                        var taskGroupObj = taskGroup as UserTaskGroup;

                        if(taskGroupObj != null)
                        {
                            var taskGroupInstance = taskGroupObj.Entity;

                            if (taskGroupInstance != null)
                            {
                                instantiatedTemplates.Add(taskGroupInstance);
                            }
                        }
                    }
                }
            }

            return instantiatedTemplates;
        }

        internal void SyncTaskPropertyObject(DataObject dataObject, Task task, bool reconnectEvents)
        {
            // While the flag is true, the task can tell that property writes come from the
            // schematic rather than from a user edit. It is cleared right after the copy.
            task.SettingPropertyFromSchematic = true;
            UpdateProperties(dataObject, task.Properties);
            task.SettingPropertyFromSchematic = false;

            if (reconnectEvents)
            {
                dataObject.PropertiesModified += task.PropertiesModifiedFromSchematic;
            }
        }

        /// <summary>
        /// Walks the property tree recursively. Group properties are descended into, and leaf
        /// properties take the data object's value of the same name. Names the data object lacks
        /// are skipped.
        /// </summary>
        private void UpdateProperties(DataObject dataObject, IEnumerable<ISimProperty> properties)
        {
            foreach (var property in properties)
            {
                if (!property.IsGroup)
                {
                    if (dataObject.HasProperty(property.Name))
                    {
                        var value = dataObject.GetProperty(property.Name);

                        // The control name is compared case-insensitively. For a "select" control
                        // holding a collection, each element is assigned in turn, so the property
                        // keeps the last one, and an empty collection leaves it unchanged.
                        if (property.Control.ToLower().Equals("select"))
                        {
                            ICollection selectOptions = value as ICollection;

                            if (selectOptions != null)
                            {
                                foreach (object value2 in selectOptions)
                                {
                                    property.Value = value2;
                                }
                            }
                            else
                            {
                                property.Value = value;
                            }
                        }
                        else
                        {
                            property.Value = value;
                        }

                        // update default value if not set                         
                        if (property.DefaultValue == null && dataObject.TypeSpec.HasMember(property.Name))
                        {
                            // The default is copied from the data object's type spec member. The
                            // cast requires the property to be a SimProperty.
                            DataSpec member = dataObject.TypeSpec.GetMember(property.Name);
                            ((SimProperty)property).UpdateDefaultValue(member.Default);
                        }
                    }
                }
                else
                {
                    // Groups hold no value of their own, so only their nested properties are
                    // updated, using the same data object.
                    UpdateProperties(dataObject, ((ISimPropertyGroup)property).Properties);
                }
            }
        }   
    }
}
