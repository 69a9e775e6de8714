using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.WorkBench.Automation.Workflows;
using Melmedex.ACT.WorkBench.Queries;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.WorkBench.Project
{
	/// <summary>
	/// This class provides methods and properties for data available to the project level.
	/// </summary>
	///
	public class ProjectDataModel : Melmedex.ACT.Core.Utilities.ACTMarshalByRefObject, Melmedex.ACT.Interfaces.Project.IProjectDataModel, Melmedex.ACT.Interfaces.Workflow.IWorkflowDataModel
	{
		private ProjectApplicationAPI _applicationApi;

		#region Constructors and Destructors

		/// <summary>
		/// Build the Data Model with the wrapped Project object.
		/// </summary>
		/// <param name="api">The project application API.</param>
		internal ProjectDataModel(ProjectApplicationAPI api)
		{
			_applicationApi = api;
		}

		#endregion Constructors and Destructors

		#region Properties

		/// <summary>
		/// The project data model, or null when no context is available.
		/// </summary>
		[Published]
		public IReadDataModel Project
		{
			get
			{
				if (CurrentContext.IsAvailable)
				{
					return ((IExecutionContext)CurrentContext.AsQueryContext).Project;
				}
				return null;
			}
		}

		/// <summary>
		/// Property Context.
		/// </summary>
		/// <value>Gets a value indicating the Context.</value>
		[Published]
		public object Context
		{
			get
			{
				object context = null;

				// Order matters: a write context is preferred over a command context, and that
				// over a query context. If none applies, the add-in context is used.
				if (CurrentContext.IsAvailable)
				{
					if (CurrentContext.IsWriteContext)
					{
						context = CurrentContext.AsWriteContext;
					}
					else if (CurrentContext.IsCommandContext)
					{
						context = CurrentContext.AsCommandContext;
					}
					else if (CurrentContext.IsQueryContext)
					{
						context = CurrentContext.AsQueryContext;
					}
					else
					{
						context = Addin.Context;
					}
				}
				else
				{
					context = Addin.Context;
				}

				return context;
			}
		}

		/// <summary>
		/// Collection of tasks in the project.
		/// </summary>
		/// <seealso cref="GetTaskById"/>
		/// <seealso cref="GetTaskByCoordinate"/>
		[Published]
		public IList<ITask> Tasks
		{
			get
			{
				var tasks = new List<ITask>();
				// Each read runs a fresh query and builds new wrappers, so callers that loop over
				// the list should read it once and keep it.
				var components = GetAllComponetsQuery.InvokeAndWait();
				foreach (var component in components)
				{
					// The component's data identifier is passed as both wrapper arguments, so the
					// same component always maps to the same wrapper key.
					tasks.Add((ITask)Addin.SchematicManager._wrappers.GetWrapper<Task>(component.DataIdentifier, component.DataIdentifier));
				}
				// A read-only view is returned, so adding or removing items here never changes the
				// project.
				return tasks.AsReadOnly();
			}
		}

		/// <summary>
		/// Collection of task groups in the project.
		/// </summary>
		/// <seealso cref="GetTaskGroupById"/>
		/// <seealso cref="GetTaskGroupByName"/>
		[Published]
		public System.Collections.Generic.IList<ITaskGroup> TaskGroups
		{
			get
			{
				List<ITaskGroup> taskgroups = new List<ITaskGroup>();
				// As with Tasks, every read re-queries the project's systems and wraps each one.
				var systems = GetAllSystemsQuery.InvokeAndWait();
				foreach (var system in systems)
				{
					taskgroups.Add((ITaskGroup)Addin.SchematicManager._wrappers.GetWrapper<TaskGroup>(system.DataIdentifier, system.DataIdentifier));
				}

				return taskgroups.AsReadOnly();
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Get a task with a specific ID.
		/// </summary>
		/// <param name="taskId">Task ID to find.</param>
		/// <returns>ITask.</returns>
		[Published]
		public ITask GetTaskById(string taskId)
		{
			// The full task list is rebuilt on every lookup; when ids repeat, the first match in
			// query order wins.
			var components = Tasks.Where(task => task.TaskId == taskId).ToArray();

			if (components.Length > 0)
				return components[0];
			// A missing id throws rather than returning null, so callers need to catch
			// ArgumentException.
			throw new ArgumentException(String.Format("No task exists with the ID \"{0}\"", taskId));
		}

		/// <summary>
		/// Get a task with a specific name.
		/// </summary>
		/// <param name="taskName">Task name to find..</param>
		/// <returns>ITask.</returns>
		public ITask GetTaskByName(string taskName)
		{
			// Matches on task id, not display name, so a name only works where it equals the id.
			return GetTaskById(taskName);
		}

		/// <summary>
		/// Get a task with a specific Coordinate.
		/// </summary>
		/// <param name="coordinate">Task coordinate to find.</param>
		/// <returns>ITask.</returns>
		[Published]
		public ITask GetTaskByCoordinate(string coordinate)
		{
			// Tasks that are not the concrete Task type have no coordinate and are skipped.
			var components = Tasks.Where(task =>
				task is Task &&
				(task as Task).CoordinateId == coordinate).ToArray();
			if (components.Length > 0)
				return components[0];
			throw new ArgumentException(String.Format("No task exists with the coordinate \"{0}\"", coordinate));
		}

		/// <summary>
		/// Get a task group with a specific ID.
		/// </summary>
		/// <param name="taskGroupId">Task group ID.</param>
		/// <returns>ITaskGroup.</returns>
		[Published]
		public ITaskGroup GetTaskGroupById(string taskGroupId)
		{
			var systems = TaskGroups.Where(taskGroup => taskGroup.TaskGroupId == taskGroupId).ToArray();

			if (systems.Length > 0)
				return systems[0];
			throw new ArgumentException(String.Format("No task group exists with the ID \"{0}\"", taskGroupId));
		}

		/// <summary>
		/// Get a task group with a specific directory name.
		/// </summary>
		/// <param name="directoryName">Name of the directory to find system.</param>
		/// <returns>ITaskGroup.</returns>
		[Published]
		public ITaskGroup GetTaskGroupByDirectoryName(string directoryName)
		{
			// Only concrete TaskGroup instances carry a directory name; other groups never match.
			var sources = TaskGroups.Where(taskGroup =>
				taskGroup is TaskGroup &&
				(taskGroup as TaskGroup).DirectoryName == directoryName).ToArray();
			if (sources.Length > 0)
				return sources[0];
			throw new ArgumentException(String.Format("No task group exists with the directory name \"{0}\"", directoryName));
		}

		/// <summary>
		/// Get a task group with a specific name.
		/// </summary>
		/// <param name="taskGroupName">Task group name.</param>
		/// <returns>ITaskGroup.</returns>
		public ITaskGroup GetTaskGroupByName(string taskGroupName)
		{
			// Matches on task group id, so the name must equal the id.
			return GetTaskGroupById(taskGroupName);
		}

		public string CurrentUnitFromQuantityName(string quantityName)
		{
			return UnitsManager.GetUserUnitForQuantity(quantityName);
		}
		#endregion Methods
	}
}
