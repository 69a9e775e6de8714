/*
 * Finds the tasks that feed a given task. It takes the task's internal container, asks for that
 * container's sources grouped by key, flattens them into one list without repeats, and maps each
 * source container back to its task. A null or non-Task argument, or a task whose internal object
 * is null, yields an empty list.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Collections;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[Query("GetSourceTasks", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	public partial class GetSourceTasksQuery : IQuery
	{
		[Parameter]
		public Object Task;

		[Parameter(IsReturnValue = true)]
		public Output<List<object>> Sources;

		public void Execute(IQueryContext context)
		{
			var list = new List<Object>();
			if (Task != null && Task is Task)
			{
				Task task = (Task)Task;
				DataContainerReference reference = (DataContainerReference)task.InternalObject;
				if (reference != null)
				{
					// The same source container can appear under several keys, so tempList removes
					// repeats before any task lookup and keeps first-seen order.
					var tempList = new List<DataContainerReference>();
					SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(reference);
					foreach (KeyValuePair<string, List<DataContainerReference>> kvp in sources)
					{
						foreach (DataContainerReference source in kvp.Value)
						{
							if (!tempList.Contains(source))
								tempList.Add(source);
						}
					}

					foreach (DataContainerReference source in tempList)
					{
						// Each distinct source container adds one entry, in the order of tempList.
						list.Add(GetTaskForContainerQuery.InvokeAndWait(source));
					}
				}
			}
			// Sources is set even when the list is empty.
			Sources.Set(list);
		}
	}
}
