/*
 * Wraps one project-schematic system that is known only by a stored DataIdentifier, and exposes
 * its properties, tasks and operations. Every member looks up the live system again through
 * TryGetSystem, so the wrapper keeps working after the system is deleted: getters then return
 * empty strings, empty lists or null, and setters and operations do nothing. Property reads go
 * through GetEntityPropertyQuery and writes go through SetEntityPropertyCommand. Operations are
 * routed by name through InvokeSystemtMethod to a matching schematic command. Related wrappers for
 * tasks, templates and copies come from Addin.SchematicManager._wrappers, keyed by data
 * identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands.Standard;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.WorkBench.Automation.Workflows
{
    [Published]
	public class TaskGroup : ACTMarshalByRefObject, ITaskGroup
	{
        /// <summary>
        /// Stores the managed identifier for the _System_.
        /// </summary>
        private DataIdentifier _id;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskGroup"/> class.
        /// </summary>
        /// <param name="identifier">The unique identification for the _System_.</param>
        public TaskGroup(object identifier)
		{
            // The `as` cast leaves _id null when the identifier is not a DataIdentifier, and from
            // then on every member behaves as if the system does not exist.
            _id = identifier as DataIdentifier;
		}

        [Published]
        public string Caption
        {
            get 
            {
                DataReference system;
                // Caption is backed by the entity's "DisplayText" property; if that property is
                // not a string, the `as` cast returns null rather than string.Empty.
                if (TryGetSystem(out system))
                {
                    return (GetEntityPropertyQuery.InvokeAndWait(system, "DisplayText") as string);
                }
                return string.Empty;
            }
            set 
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    // When the system cannot be resolved, the assignment is dropped silently and
                    // no error is raised.
                    SetEntityPropertyCommand.InvokeAndWait(system, "DisplayText", value);
                }
            
            }
        }

        [Published]
        public string TaskGroupId
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    // The id comes from the DataReference's own Name, not from a queried entity
                    // property.
                    return system.Name;
                }
                return string.Empty;
            }
        }

        [Published]
        public string Name
        {
            get
            {
                // Name is only an alias for TaskGroupId, so both always return the same value.
                return TaskGroupId;
            }
        }

        [Published]
        public string Abbreviation
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(system, "SystemTypeAbbreviation") as string;
                }
                return string.Empty;
            }
        }

        [Published]
        public string AnalysisType
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(system, "AnalysisType") as string;
                }
                return string.Empty;
            }
        }

        [Published]
        public string DirectoryName
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(system, "UniqueSystemDirectoryName") as string;
                }
                return string.Empty;
            }
        }

        [Published]
        public IEnumerable<string> Physics
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    // The `as List<string>` cast yields null if the property comes back as any
                    // other collection type; an empty list is returned only when the system is
                    // missing.
                    return GetEntityPropertyQuery.InvokeAndWait(system, "Physics") as List<string>;
                }
                return new List<string>();
            }
        }

        [Published]
        public IEnumerable<string> Solver
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    // Same pattern as Physics: null when "Solver" is not a List<string>, and an
                    // empty list only when the system cannot be found.
                    return GetEntityPropertyQuery.InvokeAndWait(system, "Solver") as List<string>;
                }
                return new List<string>();
            }
        }

        [Published]
        public string Notes
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(system, "Notes") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    // Writes to a missing system are ignored, the same as the Caption setter.
                    SetEntityPropertyCommand.InvokeAndWait(system, "Notes", value);
                }

            }
        }

        [Published]
        public string HeaderText
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    return GetEntityPropertyQuery.InvokeAndWait(system, "HeaderText") as string;
                }
                return string.Empty;
            }
            set
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    // The HeaderText setter writes only when TryGetSystem succeeds; otherwise
                    // nothing happens.
                    SetEntityPropertyCommand.InvokeAndWait(system, "HeaderText", value);
                }
            }
        }

        [Published]
        public TaskGroupTemplate Template
        {
            get 
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    DataReference template = GetEntityPropertyQuery.InvokeAndWait(system, "CreatedFromTemplate") as DataReference;
                    // If CreatedFromTemplate does not come back as a DataReference, template is
                    // null here and no template wrapper is returned.
                    if (template == null)
                    {
                        return null;
                    }
                    // The template's DataIdentifier is passed as both arguments, the same way
                    // tasks and copies are wrapped in this class.
                    return Addin.SchematicManager._wrappers.GetWrapper<TaskGroupTemplate>(template.DataIdentifier, template.DataIdentifier);
                }
                return null;
            }
        }

        [Published]
        public bool IsParametric
        {
            get
            {
                DataReference system;
                // Short-circuiting skips the query when the system is missing; the (bool) cast
                // throws if the property comes back null or non-boolean.
                return TryGetSystem(out system) &&
                    (bool)GetEntityPropertyQuery.InvokeAndWait(system, "IsParametric");
            }
        }

        [Published]
        public IList<ITask> Tasks
        {
            get
            {
                List<ITask> tasks = new List<ITask>();
                DataReference system;
                if (TryGetSystem(out system))
                {
                    // Without an available query context the result is empty even when the system
                    // exists, so callers cannot tell "no tasks" from "no context".
                    if (CurrentContext.IsAvailable)
                    {
                        IQueryContext query = CurrentContext.AsQueryContext;
                        IList<DataReference> _allComponentsRefResult;
                        // "Components" is read directly from the project under a container read
                        // lock; the lock is released before any wrappers are created.
                        using (query.ContainerReadLock(system.Container))
                        {
                            //Get Reference entities directly
                            _allComponentsRefResult = query.Project.GetProperty(system, "Components") as List<DataReference>;
                        }
                        // If "Components" is not a List<DataReference>, the `as` cast gives null
                        // and the task list stays empty.
                        if (_allComponentsRefResult != null)
                        {
                            foreach (DataReference reference in _allComponentsRefResult)
                            {
                                tasks.Add(Addin.SchematicManager._wrappers.GetWrapper<Task>(reference.DataIdentifier, reference.DataIdentifier));
                            }
                        }
                    }
                }

                // Each access rebuilds the list from the project and returns a read-only view, so
                // later schematic changes show up only on the next read.
                return tasks.AsReadOnly();
            }
        }

        [Published]
        public object InternalObject
        {
            get
            {
                DataReference system;
                if (TryGetSystem(out system))
                {
                    return system;
                }
                return null;
            }
        }

        [Published]
        public ITask GetTaskById(string taskID)
        {
            // The whole Tasks list is rebuilt on each call, and the first task whose TaskId
            // matches exactly is returned.
            ITask[] tasks = Tasks.Where(task => task.TaskId == taskID).ToArray();
            if (tasks.Length > 0)
            {
                return tasks[0];
            }
            // This is also thrown when the system no longer exists, because Tasks is then empty;
            // in that case TaskGroupId in the message is empty too.
            throw new ArgumentException(string.Format("No task exists in system {0} with the name \"{1}\"", TaskGroupId, taskID));
        }

        public ITask GetTaskByName(string taskName)
        {
            // The name is compared against TaskId, so this method behaves exactly like
            // GetTaskById.
            return GetTaskById(taskName);
        }

        [Published]
        public void Clean()
        {
            InvokeSystemtMethod("Clean", null);
        }

        [Published]
        public ITaskGroup Copy()
        {
            ITaskGroup taskGroup = null;
            // Copy is the only operation that produces a result; it is null when the system is
            // missing or the command result is not a DataReference.
            DataReference systemReference = InvokeSystemtMethod("Copy", null) as DataReference;
            if (systemReference != null)
            {
                // The wrapper for the new system is looked up by the copy's own identifier, so it
                // refers to the copy and not to this system.
                taskGroup = Addin.SchematicManager._wrappers.GetWrapper<TaskGroup>(systemReference.DataIdentifier, systemReference.DataIdentifier);
            }
            return taskGroup;
        }

        [Published]
        public void Delete()
        {
            InvokeSystemtMethod("Delete", null);
        }

        [Published]
        public void Refresh()
        {
            InvokeSystemtMethod("Refresh", null);
        }

        [Published]
        public void Update()
        {
            InvokeSystemtMethod("Update", null);
        }

        [Published]
        public void RecreateDeletedTasks()
        {
            InvokeSystemtMethod("RecreateDeletedTasks", null);
        }

        /// <summary>
        /// Routes an operation name to its schematic command when the system resolves. A name with
        /// no matching case does nothing and returns null.
        /// </summary>
        private object InvokeSystemtMethod(string name, Dictionary<string, object> arguments)
        {
            object result = null;

            DataReference system;
            if (TryGetSystem(out system))
            {
                switch (name)
                {
                    case "Clean":
                        // The clean command takes a list of systems, so this single system is
                        // passed as a one-element list.
                        CleanSystemCommand.InvokeAndWait(new List<DataReference>(new DataReference[] { system }));
                        break;
                    case "Copy":
                        // The copy is placed at PositionType.End, and null is passed for the other
                        // optional arguments.
                        result = CopySystemCommand.InvokeAndWait(system, null, PositionType.End, null, null);
                        break;
                    case "Delete":
                        DeleteSystemCommand.InvokeAndWait(system);
                        break;
                    case "Refresh":
                        RefreshSystemCommand.InvokeAndWait(system);
                        break;
                    case "Update":
                        UpdateSystemCommand.InvokeAndWait(system, false);
                        break;
                    case "RecreateDeletedTasks":
                        RecreateDeletedComponentsCommand.InvokeAndWait(system);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Try to find the _System_ for our _id/> that is contained with current active _Project_.
        /// </summary>
        /// <param name="system">The resulting _System_.</param>
        /// <returns>
        ///     <c>true</c> if we had an _id /> we can use to find the related _System_, and the 
        ///     has not been deleted; <c>false</c> otherwise.
        /// </returns>
        private bool TryGetSystem(out DataReference system)
        {
            if (_id != null)
            {
                try
                {
                    // The entity is looked up by the string form of the stored identifier.
                    object queryResult = GetDataEntityQuery.InvokeAndWait(_id.ToString());
                    DataReference bridge = queryResult as DataReference;
                    // IsAlive rejects references whose entity has been removed, so a deleted
                    // system counts as not found even when the lookup succeeds.
                    if (bridge != null && bridge.IsAlive)
                    {
                        system = bridge;
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // A failing lookup is logged at debug visibility and treated as "not found",
                    // so callers of this wrapper never see the exception.
                    Melmedex.ACT.Core.Messages.Log.WriteError("Task Group no longer exists!", ex, LogMessageVisibility.Debug);
                }
            }
            // The out parameter has to be assigned on every path; callers only check the boolean
            // and ignore the null.
            system = null;
            return false;
        }
    }
}
