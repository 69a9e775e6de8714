/*
 * Groups the output data references of the given container's task by each reference's Type string,
 * returning a dictionary from type to the references of that type. A reference repeated in the
 * query result is kept once in its type's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Collections;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[Query("GetOutputData", Namespace = "ACT")]
	[DataContainerMethodForJournaling("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType", "GetOutputData")]
	public partial class GetOutputDataQuery : IQuery
	{
		[Parameter]
		public DataContainerReference Container;

		[Parameter(IsReturnValue = true)]
		public Output<Dictionary<string, List<Object>>> Data;

		public void Execute(IQueryContext context)
		{
			var references = GetTaskOutputObjectsQuery.InvokeAndWait(Container);
			var dict = new Dictionary<string, List<Object>>();
			foreach (DataReference reference in references)
			{
				string type = reference.Type;
				if (dict.ContainsKey(type))
				{
					// Skips a reference that is already in this type's list, so repeats from the
					// query result are not added twice.
					if (!dict[type].Contains(reference))
						dict[type].Add(reference);
				}
				else
				{
					// The first reference of a type creates that type's list.
					dict[type] = new List<object>(new DataReference[] { reference });			
				}
			}
			Melmedex.Core.Commands.Output.SetIfNotNull(Data, dict);
		}
	}
}
