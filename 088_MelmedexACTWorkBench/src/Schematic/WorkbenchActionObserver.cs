/*
 * Turns workbench activity notifications into ordered calls to the workflow callbacks that scripts
 * register for schematic task events. The activity service calls the two observer hooks around
 * each activity; a hook looks the activity name up in the manager's method-to-action map and
 * passes a callback kind plus a before/after flag to the dispatcher. The dispatcher turns the
 * activity's argument dictionary into a task, templates or current values, collects the matching
 * valid callback from every registered workflow, sorts them, and calls each in turn.
 * After-callbacks can push results back through the Output objects in the arguments. The UI-thread
 * flag is switched off during dispatch and put back afterwards.
 */
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.WorkBench.Automation.Workflows;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.ACT.WorkBench.Schematic.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// Plugs into the activity pipeline as an IActivityObserver, so it sees both the start and the
    /// end of every activity but only acts on names present in the manager's map.
    /// </summary>
    public class WorkbenchActionObserver : IActivityObserver
    {
        /// <summary>
        /// Used only for its activity-name-to-callback map; the list of workflows whose callbacks
        /// run is read from Addin.SchematicManager instead.
        /// </summary>
        private SchematicManager _manager;

        /// <summary>
        /// The manager must already hold its populated _schematicMethodToActionMap, because both
        /// hooks read it on every activity and keep no copy of their own.
        /// </summary>
        public WorkbenchActionObserver(SchematicManager manager)
        {
            this._manager = manager;
        }

        /// <summary>
        /// Runs before the activity does its work, so callbacks reached from here see the project
        /// in its prior state and cannot read results; the context argument is not used.
        /// </summary>
        public void ActivityAboutToExecute(IFullContext context, string activityName, IDictionary<string, object> arguments)
        {
            SchematicCallbackName name;

            // Activity names missing from the map are ignored, so most activities pass through
            // this observer with no effect.
            if (this._manager._schematicMethodToActionMap.TryGetValue(activityName, out name))
            {
                this.InvokeSchematicCallback(true, name, arguments);
            }
        }

        /// <summary>
        /// Runs after the activity has finished, when the Output objects in arguments may hold
        /// values such as a created container or a computed status.
        /// </summary>
        public void ActivityExecuted(IFullContext context, string activityName, IDictionary<string, object> arguments)
        {
            SchematicCallbackName name;

            // Uses the same map as the pre-activity hook, so a mapped activity always triggers
            // both its before and its after callbacks.
            if (this._manager._schematicMethodToActionMap.TryGetValue(activityName, out name))
            {
                this.InvokeSchematicCallback(false, name, arguments);
            }
        }

        /// <summary>
        /// Every case follows the same steps: read inputs from arguments, resolve them to wrapper
        /// objects, build records for each workflow whose before or after callback is non-null and
        /// valid, sort them, then call each one. Argument keys are read with the indexer, so a
        /// mapped activity missing a required key such as "Container" throws before any callback
        /// runs. preAction picks which of a workflow's two callbacks is used and which delegate
        /// shape it is cast to.
        /// </summary>
        private void InvokeSchematicCallback(bool preAction, SchematicCallbackName action, IDictionary<string, object> arguments)
        {
            ITask task;
            DataContainerReference con;
            List<SchematicCallbackRecord> sortedList;
            // The caller's UI-thread setting is kept here so it can be put back after dispatch,
            // whichever case ran.
            bool useUI = ProjectApplicationAPI.UseUIThread;

            // Project API calls made by the callbacks, and by the task lookups, then run without
            // being marshalled to the UI thread during dispatch.
            ProjectApplicationAPI.UseUIThread = false;
            switch (action)
            {
                // Reset, Refresh, Update, SourcesChanged and Delete share one pattern: the
                // container in "Container" is resolved to its task, and every callback gets that
                // same task as its only argument, in both phases.
                case SchematicCallbackName.Reset:
                    con = (DataContainerReference)arguments["Container"];
                    // Resolves the container to its task wrapper by blocking until the query
                    // completes, so every callback receives the task object rather than the raw
                    // container reference.
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    // A workflow adds at most one record per dispatch; workflows without a valid
                    // callback for this event and phase are skipped, and when none qualify the
                    // loop below does nothing.
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskReset != null && workflow.OnBeforeTaskReset.IsValid : workflow.OnAfterTaskReset != null && workflow.OnAfterTaskReset.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskReset, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskReset, workflow));
                    // SchematicCallbackRecordSorter decides the call order across workflows, so
                    // when several workflows hook the same event, that comparer alone controls
                    // which one runs first.
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        // Each callback runs in its own try block, so one that throws is reported
                        // and the rest still run in order.
                        try
                        {
                            // The callback is expected to take exactly one ITask; a callback of a
                            // different shape fails this cast, and that failure is caught and
                            // reported like any other error from the callback.
                            OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                            callback.Invoke(task);
                        }
                        catch (Exception ex)
                        {
                            // Errors go to standard error with only the message text; the
                            // exception is not rethrown, so the activity itself carries on.
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Same steps as Reset, but with each workflow's refresh callbacks.
                case SchematicCallbackName.Refresh:
                    con = (DataContainerReference)arguments["Container"];
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskRefresh != null && workflow.OnBeforeTaskRefresh.IsValid : workflow.OnAfterTaskRefresh != null && workflow.OnAfterTaskRefresh.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskRefresh, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskRefresh, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                            callback.Invoke(task);
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Same steps as Reset, but with each workflow's update callbacks.
                case SchematicCallbackName.Update:
                    con = (DataContainerReference)arguments["Container"];
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskUpdate != null && workflow.OnBeforeTaskUpdate.IsValid : workflow.OnAfterTaskUpdate != null && workflow.OnAfterTaskUpdate.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskUpdate, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskUpdate, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                            callback.Invoke(task);
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Before duplication, callbacks get the task of the source container.
                case SchematicCallbackName.Duplicate:
                    con = (DataContainerReference)arguments["Container"];
                    // After duplication, con is replaced by the container held in the
                    // "CreatedContainer" output, so after-callbacks see the new copy instead of
                    // the original.
                    if (!preAction)
                    {
                        object possibleOutput = arguments["CreatedContainer"];
                        if ((possibleOutput != null) && (possibleOutput is Output<DataContainerReference>))
                        {
                            ((Output<DataContainerReference>)possibleOutput).TryGetNoWait(out con);
                        }
                    }
                    // Runs after the swap above, so in the after phase the task comes from
                    // whatever the output's TryGetNoWait wrote into con.
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskDuplicate != null && workflow.OnBeforeTaskDuplicate.IsValid : workflow.OnAfterTaskDuplicate != null && workflow.OnAfterTaskDuplicate.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskDuplicate, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskDuplicate, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                            callback.Invoke(task);
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Same steps as Reset, but with each workflow's sources-changed callbacks.
                case SchematicCallbackName.SourcesChanged:
                    con = (DataContainerReference)arguments["Container"];
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskSourcesChanged != null && workflow.OnBeforeTaskSourcesChanged.IsValid : workflow.OnAfterTaskSourcesChanged != null && workflow.OnAfterTaskSourcesChanged.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskSourcesChanged, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskSourcesChanged, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                            callback.Invoke(task);
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // No "Container" key is read here, because before creation there is no container
                // to resolve.
                case SchematicCallbackName.Create:
                    DataContainerReference createdContainer = null;
                    // Only the after phase reads "CreatedContainer"; if that value is missing or
                    // of another type, createdContainer stays null.
                    if (!preAction)
                    {
                        object possibleOutput = arguments["CreatedContainer"];
                        if ((possibleOutput != null) && (possibleOutput is Output<DataContainerReference>))
                        {
                            ((Output<DataContainerReference>)possibleOutput).TryGetNoWait(out createdContainer);
                        }
                    }
                    // Before creation the callbacks receive a null task; after creation they
                    // receive the task for the new container.
                    task = preAction ? null : (ITask)GetTaskForContainerQuery.InvokeAndWait(createdContainer);
                    // The before or after choice is made inside the record constructor call here,
                    // but the records match the ones the other cases build.
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskCreation != null && workflow.OnBeforeTaskCreation.IsValid : workflow.OnAfterTaskCreation != null && workflow.OnAfterTaskCreation.IsValid
                                                                   select new SchematicCallbackRecord(preAction ? workflow.OnBeforeTaskCreation : workflow.OnAfterTaskCreation, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                            callback.Invoke(task ?? null);
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Same steps as Reset, but with each workflow's deletion callbacks;
                // before-callbacks run while the task still exists.
                case SchematicCallbackName.Delete:
                    con = (DataContainerReference)arguments["Container"];
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskDeletion != null && workflow.OnBeforeTaskDeletion.IsValid : workflow.OnAfterTaskDeletion != null && workflow.OnAfterTaskDeletion.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskDeletion, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskDeletion, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                            callback.Invoke(task);
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Works on component templates, not tasks: callbacks are given the source and
                // target templates of a proposed transfer, and after-callbacks may replace the
                // list of usable data types.
                case SchematicCallbackName.CanUseTransfer:
                    List<string> canUseDataTypes = null;
                    Output<List<string>> canUseDataTypesOutput = null;
                    // Only the after phase reads the current list from the "CanUseDataTypes"
                    // output; in the before phase the list stays null and the output stays unset.
                    if (!preAction)
                    {
                        object possibleOutput = arguments["CanUseDataTypes"];
                        if ((possibleOutput != null) && (possibleOutput is Output<List<string>>))
                        {
                            canUseDataTypesOutput = (Output<List<string>>)possibleOutput;
                            canUseDataTypesOutput.TryGetNoWait(out canUseDataTypes);
                        }
                    }
                    // Both template keys are read in both phases, so a mapped transfer activity
                    // without them throws here.
                    DataReference sourceTemplate = (DataReference)arguments["SourceComponentTemplate"];
                    DataReference targetTemplate = (DataReference)arguments["TargetComponentTemplate"];
                    // A null template reference gives a null TaskTemplate instead of a lookup;
                    // otherwise the wrapper is fetched from the manager's wrapper cache with the
                    // DataIdentifier passed as both arguments.
                    TaskTemplate source = (sourceTemplate != null) ? Addin.SchematicManager._wrappers.GetWrapper<TaskTemplate>(sourceTemplate.DataIdentifier, sourceTemplate.DataIdentifier) : null;
                    TaskTemplate target = (targetTemplate != null) ? Addin.SchematicManager._wrappers.GetWrapper<TaskTemplate>(targetTemplate.DataIdentifier, targetTemplate.DataIdentifier) : null;
                    // Built as a query first and copied into a list so it can be sorted in place.
                    var track = from workflow in Addin.SchematicManager.Workflows
                                where preAction ? workflow.OnBeforeTaskCanUseTransfer != null && workflow.OnBeforeTaskCanUseTransfer.IsValid : workflow.OnAfterTaskCanUseTransfer != null && workflow.OnAfterTaskCanUseTransfer.IsValid
                                select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskCanUseTransfer, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskCanUseTransfer, workflow);
                    sortedList = new List<SchematicCallbackRecord>(track);
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    ProjectApplicationAPI.UseUIThread = false;
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            // Before-callbacks only observe the two templates; their return shape
                            // is an action, so they cannot change the result.
                            if (preAction)
                            {
                                OrderableActionCallback<TaskTemplate, TaskTemplate> callback = (OrderableActionCallback<TaskTemplate, TaskTemplate>)record.Callback;
                                callback.Invoke(source, target);
                            }
                            else
                            {
                                // After-callbacks take the source, the target and the current
                                // list, and return an object that is used only if it is a string
                                // sequence.
                                OrderableFuncCallback<TaskTemplate, TaskTemplate, object, object> callback = (OrderableFuncCallback<TaskTemplate, TaskTemplate, object, object>)record.Callback;
                                // Every after-callback gets the list read before the loop, not a
                                // value set by an earlier callback in this loop.
                                object result = callback.Invoke(source, target, canUseDataTypes);
                                // A null result or one of another type leaves the output as it
                                // was; for example, returning a two-item string array stores a new
                                // two-item list through Set.
                                if ((result != null) && (result is IEnumerable<string>) && (canUseDataTypesOutput != null))
                                {
                                    canUseDataTypesOutput.Set(new List<string>((IEnumerable<string>)result));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    // The UI-thread flag is also restored here, before the shared restore after
                    // the switch.
                    ProjectApplicationAPI.UseUIThread = useUI;
                    break;
                // Needs neither container nor task: before-callbacks take no arguments, and
                // after-callbacks get the current yes/no answer and may replace it.
                case SchematicCallbackName.CanDuplicate:
                    // Stays false when the "CanDuplicate" output is missing, null or of another
                    // type, so after-callbacks then see false.
                    bool canDuplicate = false;
                    Output<bool> canDuplicateOutput = null;
                    con = null;
                    if (!preAction)
                    {
                        object possibleOutput = arguments["CanDuplicate"];
                        if ((possibleOutput != null) && (possibleOutput is Output<bool>))
                        {
                            canDuplicateOutput = (Output<bool>)possibleOutput;
                            // Reads the value already placed in the output without waiting for it
                            // to be filled.
                            canDuplicateOutput.TryGetNoWait(out canDuplicate);
                        }
                    }
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskCanDuplicate != null && workflow.OnBeforeTaskCanDuplicate.IsValid : workflow.OnAfterTaskCanDuplicate != null && workflow.OnAfterTaskCanDuplicate.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskCanDuplicate, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskCanDuplicate, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            if (preAction)
                            {
                                OrderableActionCallback callback = (OrderableActionCallback)record.Callback;
                                callback.Invoke();
                            }
                            else
                            {
                                OrderableFuncCallback<object, object> callback = (OrderableFuncCallback<object, object>)record.Callback;
                                // Every after-callback gets the same value read before the loop,
                                // not one set by an earlier callback.
                                object result = callback.Invoke(canDuplicate);
                                // Only a boxed bool is written back; for example, if the output
                                // holds true and a callback returns false, Set(false) is called,
                                // while a null or non-bool result leaves it unchanged.
                                if ((result != null) && (result is bool) && (canDuplicateOutput != null))
                                {
                                    canDuplicateOutput.Set((bool)result);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Lets workflows read, and in the after phase replace, the status reported for a
                // task.
                case SchematicCallbackName.GetStatus:
                    ComponentState currentState = null;
                    Output<ComponentState> stateOutput = null;
                    // In the after phase the status already computed for the task is taken from
                    // the "State" output; it stays null if that output is absent or of another
                    // type.
                    if (!preAction)
                    {
                        object possibleOutput = arguments["State"];
                        if ((possibleOutput != null) && (possibleOutput is Output<ComponentState>))
                        {
                            stateOutput = (Output<ComponentState>)possibleOutput;
                            stateOutput.TryGetNoWait(out currentState);
                        }
                    }
                    // The container is read after the output so both phases resolve the task the
                    // same way.
                    con = (DataContainerReference)arguments["Container"];
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskStatus != null && workflow.OnBeforeTaskStatus.IsValid : workflow.OnAfterTaskStatus != null && workflow.OnAfterTaskStatus.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskStatus, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskStatus, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    ProjectApplicationAPI.UseUIThread = false;
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            if (preAction)
                            {
                                OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                                callback.Invoke(task);
                            }
                            else
                            {
                                // After-callbacks get the task and the current status; only a
                                // returned ComponentState replaces the value in the output,
                                // anything else is ignored.
                                OrderableFuncCallback<ITask, object, object> callback = (OrderableFuncCallback<ITask, object, object>)record.Callback;
                                object result = callback.Invoke(task, currentState);
                                if ((result != null) && (result is ComponentState) && (stateOutput != null))
                                {
                                    stateOutput.Set((ComponentState)result);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    // The UI-thread flag is also restored here, before the shared restore after
                    // the switch.
                    ProjectApplicationAPI.UseUIThread = useUI;
                    break;
                // Lets workflows change which property entities are shown for a task; the activity
                // may supply a single-entity output, a set output, or both.
                case SchematicCallbackName.GetProperties:
                    Output<DataReference> outputRef = null;
                    Output<DataReferenceSet> outputRefs = null;
                    DataReference propRef = null;
                    DataReferenceSet propRefs = null;
                    // Both property keys are optional and checked with ContainsKey, unlike
                    // "Container" below, which must be present.
                    if (!preAction)
                    {
                        List<object> possibleOutputs = new List<object>();
                        if (arguments.ContainsKey("PropertiesEntity"))
                        {
                            possibleOutputs.Add(arguments["PropertiesEntity"]);
                        }
                        if (arguments.ContainsKey("PropertiesEntities"))
                        {
                            possibleOutputs.Add(arguments["PropertiesEntities"]);
                        }

                        foreach (object possibleOutput in possibleOutputs)
                        {
                            if (possibleOutput != null)
                            {
                                // Each output is classified by its runtime type, not by which key
                                // it came from, so an Output<DataReferenceSet> under
                                // "PropertiesEntity" is still handled as the set output.
                                if (possibleOutput is Output<DataReference>)
                                {
                                    outputRef = (Output<DataReference>)possibleOutput;
                                    outputRef.TryGetNoWait(out propRef);
                                }
                                else if (possibleOutput is Output<DataReferenceSet>)
                                {
                                    outputRefs = (Output<DataReferenceSet>)possibleOutput;
                                    outputRefs.TryGetNoWait(out propRefs);
                                }
                            }
                        }
                    }
                    // Read after the property outputs and required in both phases.
                    con = (DataContainerReference)arguments["Container"];
                    task = (ITask)GetTaskForContainerQuery.InvokeAndWait(con);
                    sortedList = new List<SchematicCallbackRecord>(from workflow in Addin.SchematicManager.Workflows
                                                                   where preAction ? workflow.OnBeforeTaskPropertyRetrieval != null && workflow.OnBeforeTaskPropertyRetrieval.IsValid : workflow.OnAfterTaskPropertyRetrieval != null && workflow.OnAfterTaskPropertyRetrieval.IsValid
                                                                   select preAction ? new SchematicCallbackRecord(workflow.OnBeforeTaskPropertyRetrieval, workflow) : new SchematicCallbackRecord(workflow.OnAfterTaskPropertyRetrieval, workflow));
                    sortedList.Sort(new SchematicCallbackRecordSorter());
                    foreach (SchematicCallbackRecord record in sortedList)
                    {
                        try
                        {
                            if (preAction)
                            {
                                OrderableActionCallback<ITask> callback = (OrderableActionCallback<ITask>)record.Callback;
                                callback.Invoke(task);
                            }
                            else
                            {
                                OrderableFuncCallback<ITask, object, object> callback = (OrderableFuncCallback<ITask, object, object>)record.Callback;
                                // A single entity is wrapped in a one-element set so every
                                // after-callback gets a set; when there is no single entity,
                                // propRefs is passed, which may be null.
                                object result = callback.Invoke(task, (propRef == null) ? propRefs : new DataReferenceSet(new DataReference[] { propRef }));
                                if (result != null)
                                {
                                    // A sequence result goes to the set output if there is one;
                                    // only when there is no set output is it reduced to one entity
                                    // for the single output.
                                    if (result is IEnumerable<DataReference>)
                                    {
                                        if (outputRefs == null)
                                        {
                                            if (outputRef != null)
                                            {
                                                List<DataReference> returnedProps = new List<DataReference>((IEnumerable<DataReference>)result);

                                                // An empty sequence clears the single output; for
                                                // example, a result of three references stores only
                                                // the first, and a result of zero stores null.
                                                if (returnedProps.Count == 0)
                                                {
                                                    outputRef.Set(null);
                                                }
                                                else
                                                {
                                                    outputRef.Set(returnedProps[0]);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            outputRefs.Set(new DataReferenceSet((IEnumerable<DataReference>)result));
                                        }
                                    }
                                    else if ((result is DataReference) && (outputRef != null))
                                    {
                                        // A single DataReference result only reaches the single
                                        // output; if only a set output exists, the result is
                                        // dropped.
                                        outputRef.Set((DataReference)result);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.Error.WriteLine(String.Format("Error invoking callback:  {0}", ex.Message));
                        }
                    }
                    break;
                // Unmapped or unknown actions do nothing but still reach the restore below.
                case SchematicCallbackName.Unknown:
                default:
                    break;
            }
            // Puts back the UI-thread setting read on entry, so after dispatch the caller sees the
            // same setting as before.
            ProjectApplicationAPI.UseUIThread = useUI;
        }
    }
}
