using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.WorkBench.State;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.DataModel;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// Class containing information about a user task.
    /// </summary>
    [Published]
    public partial class UserTask: UserEntity, IWorkflowTask
    {
        /// <summary>
        /// Creates the user object for a task.
        /// </summary>
        /// <param name="entity">The wrapped task.</param>
        public UserTask(Task entity)
            : base(entity)
        {
        }

        /// <summary>
        /// Every accessor below dereferences this without a null check, so wrapping anything other
        /// than a Task makes them throw NullReferenceException.
        /// </summary>
        internal Task Entity
        {
            get
            {
                return base.Entity as Task;
            }
        }

        /// <summary>
        /// Get the task properties.
        /// </summary>
        [Published]
        public IPropertyCollection Properties
        {
            get
            {
                return Entity.Properties;
            }
        }

        /// <summary>
        /// Get the tasks which must run before this one.
        /// </summary>
        [Published]
        public IEnumerable<object> SourceTasks
        {
            get
            {
                return Entity.SourceTasks;
            }
        }

        /// <summary>
        /// Get the tasks which must run after this one.
        /// </summary>
        [Published]
        public IEnumerable<ITask> TargetTasks
        {
            get
            {
                return Entity.TargetTasks;
            }
        }

        /// <summary>
        /// Gets the native object associated with the parameter.
        /// </summary>
        [Published]
        public object InternalObject
        {
            get
            {
                return Entity.InternalObject;
            }
        }

        /// <summary>
        /// Gets information about what transience data is needed for this task.
        /// </summary>
        [Published]
        public IDictionary<string, object> TransferData
        {
            get
            {
                return Entity.TransferData;
            }
        }

        [Published]
        IEnumerable<ITask> IWorkflowTask.SourceTasks
        {
            // Explicit interface form lets the public SourceTasks property expose
            // IEnumerable<object> while IWorkflowTask still gets IEnumerable<ITask> from the same
            // entity list.
            get { return Entity.SourceTasks; }
        }

        /// <summary>
        /// Gets the active directory for the task. This is the directory a component should use for its processing.
        /// </summary>
        [Published]
        public string ActiveDirectory
        {
            get
            {
                // Stays empty when the task has no container reference, so callers receive an
                // empty string rather than null.
                string retVal = "";

                if (InternalObject is DataContainerReference)
                {
                    // The directory is resolved under the add-in folder name constant, so changing
                    // AddinDirName moves where every task does its processing.
                    retVal = Queries.GetActiveTaskDirectoryQuery.InvokeAndWait(InternalObject as DataContainerReference, Utilities.AddinDirName);
                }


                return (retVal);
            }

        }

        /// <summary>
        /// Register a file with the system as being associated with the task. Note that this leave the local file system untouched.
        /// </summary>
        /// <param name="filePath">Path to the file, can be in any directory.</param>
        /// <returns>A data reference for the registered file.</returns>
        [Published]
        public object RegisterFile(string filePath)
        {


            DataReference newRef = null;

            // Registration comes first because the association below needs the resulting
            // reference; the local file itself is left untouched.
            newRef = RegisterFileCommand.InvokeAndWait(filePath, null, null);

            // If the task has no container reference this passes null to the association command.
            AssociateFileWithContainerCommand.InvokeAndWait(newRef, InternalObject as DataContainerReference);



            return (newRef);

        }

        /// <summary>
        /// Unregister a file with the system as being associated with the task.
        /// </summary>
        /// <param name="filePath">Path to the file, can be in any directory.</param>
        [Published]
        public void UnregisterFile(string filePath)
        {
            UnregisterFile(filePath, true);
        }


        /// <summary>
        /// Unregister a file with the system as being associated with the task.
        /// </summary>
        /// <param name="filePath">Path to the file, can be in any directory.</param>
        [Published]
        public void UnregisterFile(string filePath, bool delete)
        {
            // Checked first because the registered-file lookup below only makes sense for a path
            // the system already knows.
            if (Melmedex.Core.FileManagement.Queries.IsFileRegisteredQuery.InvokeAndWait(null, filePath))
            {
                //Is the file registered with this task?
                DataReference file = Melmedex.Core.FileManagement.Queries.GetRegisteredFileQuery.InvokeAndWait(filePath);
                // Files registered to other tasks are ignored, so this never unregisters a file
                // this task does not own.
                if (this.RegisteredFiles.Contains(file))
                {
                    // Disassociation happens before unregistering so the container never points at
                    // a reference that no longer exists.
                    DisassociateFileWithContainerCommand.InvokeAndWait(file, InternalObject as DataContainerReference);

                    // The delete flag decides whether the file is also removed from disk; the
                    // one-argument overload passes true.
                    UnregisterFileCommand.InvokeAndWait(file, delete, true);
                }
            }
        }

        /// <summary>
        /// Unregister a file with the system as being associated with the task.
        /// </summary>
        /// <param name="file">Reference to the file.</param>
        [Published]
        public void UnregisterFile(DataReference file)
        {
            UnregisterFile(file, true);
        }

        /// <summary>
        /// Unregister a file with the system as being associated with the task.
        /// </summary>
        /// <param name="file">Reference to the file.</param>
        [Published]
        public void UnregisterFile(DataReference file, bool delete)
        {
            //Is the file registered with this task?
            if (this.RegisteredFiles.Contains(file))
            {
                // Same order as the path-based overload: detach from the container, then
                // unregister.
                DisassociateFileWithContainerCommand.InvokeAndWait(file, InternalObject as DataContainerReference);

                UnregisterFileCommand.InvokeAndWait(file, delete, true);
            }
        }

        /// <summary>
        /// Gets information about what files are registered with the task.
        /// </summary>
        [Published]
        public DataReferenceSet RegisteredFiles
        {
            get
            {
                // Without a container reference the task has no files, and an empty set is
                // returned instead of null so Contains checks stay valid.
                if (InternalObject is DataContainerReference)
                {
                    return (Melmedex.Core.FileManagement.Queries.GetFilesForContainerQuery.InvokeAndWait(InternalObject as DataContainerReference));

                }

                return (new DataReferenceSet(new DataReference[0]));

            }
        }

        /// <summary>
        /// Gets Output data Settings to the task want a input file.
        /// </summary>
        [Published]
        public Dictionary<string, List<System.Object>> OutputData
        {
            get
            {
                // A shallow copy: adding or removing keys does not touch the task, but the lists
                // inside are shared with it.
                return new Dictionary<string, List<object>>(Entity.OutputData);
            }
        }

        /// <summary>
        /// Gets Data Settings provided to the task. The actual data is usually collected from upstream tasks.
        /// </summary>
        [Published]
        public Dictionary<string, List<System.Object>> InputData
        {
            get
            {
                // Shallow copy as with OutputData; the value lists are the task's own.
                return new Dictionary<string, List<object>>(Entity.InputData);
            }
        }

        /// <summary>
        /// Execute a command on the task.
        /// </summary>
        /// <param name="commandName">Command to execute.</param>
        /// <param name="arguments">Arguments for the command.</param>
        [Published]
        public void ExecuteCommand(string commandName, IDictionary<string, object> arguments)
        {
            if (InternalObject is DataContainerReference)
            {
                DataContainerReference dataContainer = InternalObject as DataContainerReference;
                // The type check above already guarantees a non-null reference, so this test
                // always passes.
                if (dataContainer != null)
                {
                    // Without a command context the command is silently skipped and no error
                    // reaches the caller.
                    IProtectedContext context = CurrentContext.AsCommandContext;
                    if (context != null)
                    {
                        ((IQueryContext)context).InvokeMethodWithValidArgsAndWait(dataContainer, commandName, new ArgumentDictionary(arguments));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the parameters associated with the task.
        /// </summary>
        [Published]
        public List<DataReference> Parameters
        {
            get
            {
                // Always returns a new list, empty when the task has no container, so callers may
                // modify it freely.
                List<DataReference> retVal = new List<DataReference>();
                if (InternalObject is DataContainerReference)
                {

                    retVal.AddRange(Melmedex.ParameterManager.Queries.GetAllParametersForContainerQuery.InvokeAndWait(InternalObject as DataContainerReference));
                }
                return retVal;
            }
        }

        /// <summary>
        /// Gets the master component attached to the task.
        /// </summary>
        [Published]
        public DataReference Component
        {
            get
            {
                // Stays null when the task has no container reference.
                DataReference retVal = null;

                if (InternalObject is DataContainerReference)
                {
                    retVal = Melmedex.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(InternalObject as DataContainerReference);
                }

                return retVal;
            }
        }

        /// <summary>
        /// Gets the component type
        /// </summary>
        [Published]
        public string Type
        {
            get
            {
                if (InternalObject is DataContainerReference)
                {
                    return ((DataContainerReference)InternalObject).Type;
                }
                // Null rather than an empty string signals a task without a container reference.
                return null;
            }
        }

        /// <summary>
        /// Gets the task group that contains the task.
        /// </summary>
        [Published]
        public IWorkflowTaskGroup TaskGroup
        {
            get
            {
                // Null when the group's user entity is not an IWorkflowTaskGroup; throws if the
                // task has no group.
                return Entity.TaskGroup.UserEntity as IWorkflowTaskGroup;
            }
        }

        /// <summary>
        /// Gets the template that was used to instantiate the task.
        /// </summary>
        [Published]
        public UserTaskTemplate Template
        {
            get
            {
                return Entity.Template.UserEntity as UserTaskTemplate;
            }
        }

        /// <summary>
        /// Gets the task's current state.
        /// </summary>
        [Published]
        public Melmedex.ACT.Interfaces.Common.State TaskState
        {
            get
            {
                // The null test is redundant with the type test but harmless; tasks without a
                // container report Unknown.
                if (InternalObject != null && InternalObject is DataContainerReference)
                {
                    return Melmedex.ACT.WorkBench.State.ProjectStateHelper.GetACTStateForSchematicState(Entity.GetState(((DataContainerReference)InternalObject)));
                }
                else
                {
                    return Melmedex.ACT.Interfaces.Common.State.Unknown;
                }
            }
        }

        /// <summary>
        /// Gets the unique ID of the representative schematic cell.
        /// </summary>
        public string CellId
        {
            get
            {
                // Relies on Component, so a task without a container passes null here.
                return Melmedex.UI.UIUtilities.GetSourceCoordinate(this.Component);
            }
        }

        /// <summary>
        /// Signal that the task output data has been generated.
        /// </summary>
        [Published]
        public void SignalOutputsGenerated()
        {
            // Without a container reference the signal is dropped silently.
            if (InternalObject != null && InternalObject is DataContainerReference)
            {
                DataContainerReference command = (DataContainerReference)InternalObject;
                Schematic.Commands.SignalTaskOutputsGeneratedCommand.InvokeAndWait(command);
            }
        }

        /// <summary>
        /// Signal that the associated object has modified data and will need to undergo an update on solve.
        /// </summary>
        [Published]
        public void SignalModified()
        {
            // Marks the task as needing an update on the next solve; dropped silently without a
            // container reference.
            if (InternalObject != null && InternalObject is DataContainerReference)
            {
                DataContainerReference command = (DataContainerReference)InternalObject;
                Schematic.Commands.SignalTaskModifiedCommand.InvokeAndWait(command);
            }
        }

        /// <summary>
        /// Execute the task's edit method.
        /// </summary>
        /// <param name="args">Arguments (none)</param>
        [Published]
        public void Edit(params object[] args)
        {
            if (InternalObject != null && InternalObject is DataContainerReference)
            {
                DataContainerReference command = (DataContainerReference)InternalObject;
                // The method name string must match a method exposed by the container; arguments
                // are passed through unchecked.
                Schematic.Commands.InvokeContainerMethodCommand.InvokeAndWait(command, "Edit", args);
            }
        }

        /// <summary>
        /// Execute the task's send method.
        /// </summary>
        /// <param name="args">Arguments (filePath)</param>
        [Published]
        public void Send(params object[] args)
        {
            if (InternalObject != null && InternalObject is DataContainerReference)
            {
                DataContainerReference command = (DataContainerReference)InternalObject;
                // Arguments are forwarded as given; the summary says a file path is expected.
                Schematic.Commands.InvokeContainerMethodCommand.InvokeAndWait(command, "Send", args);
            }
        }

        /// <summary>
        /// Execute the task's Exit method.
        /// </summary>
        /// <param name="args">Arguments (none)</param>
        [Published]
        public void Exit(params object[] args)
        {
            if (InternalObject != null && InternalObject is DataContainerReference)
            {
                DataContainerReference command = (DataContainerReference)InternalObject;
                // Forwarded by name like Edit and Send.
                Schematic.Commands.InvokeContainerMethodCommand.InvokeAndWait(command, "Exit", args);
            }
        }
    }
}
