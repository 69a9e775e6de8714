using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	/// <summary>
	/// This query determines if your component can consume data
	/// from the supplied source (upstream) cell template.
	/// </summary>
	[Query("CanTransferDataQuery", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.User)]
	public class CanTransferDataQuery : IQuery
	{
		/// <summary>The upstream source component template.</summary>
		[Parameter(IsOptional = true)]
		public Melmedex.Core.DataModel.DataReference SourceComponentTemplate;
		/// <summary>The target (downstream) component template (our component template).</summary>
		[Parameter(IsOptional = true)]
		public Melmedex.Core.DataModel.DataReference TargetComponentTemplate;
		/// <summary>The transfer name.</summary>
		[Parameter(IsOptional = true)]
		public string TransferName;
		/// <summary>The upstream source system properties.</summary>
		[Parameter]
		public SystemPropertyDictionary SourceSystemProperties;
		/// <summary>The downstream target system properties.</summary>
		[Parameter]
		public SystemPropertyDictionary TargetSystemProperties;
		/// <summary>The types that the downstream target component can consume
		/// from the upstream source component.</summary>
		[Parameter(IsReturnValue = true)]
		public Output<List<string>> CanUseDataTypes;


		#region Query Execution

		public void Execute(IQueryContext context)
		{
            // The cast assumes the target's task template is a UserTaskTemplate; any other result
            // throws InvalidCastException.
            TaskTemplate targetTaskTemplate = ((UserTaskTemplate)GetACTTaskTemplateForComponentTemplateQuery.InvokeAndWait(TargetComponentTemplate)).Entity;

            object uTask = GetMasterTaskForTemplateQuery.InvokeAndWait(SourceComponentTemplate);

            List<string> canUseDataTypes = new List<string>();

			//
			// First, determine which types we can consume.
			foreach (Input input in targetTaskTemplate.AllInputs)
			{
				// Several inputs may share a type; it is recorded once so that the check against
				// the source types is a simple membership test.
				if (!canUseDataTypes.Contains(input.Type))
				{
					canUseDataTypes.Add(input.Type);
				}
			}

			//
			// Second, determine which types the source can support.
			List<string> sourceDataTypes = new List<string>();
            // The source template's output types are read under its container's read lock,
            // released as soon as the list is taken.
            using (context.ContainerReadLock(SourceComponentTemplate.Container))
            {
				sourceDataTypes = context.Project.Bind<ComponentTemplateEntity>(SourceComponentTemplate).OutputTypes.All();
			}

			//
			// Finally, determine which types can be consumed.
			List<string> dataTypes = new List<string>();

			foreach (string sourceType in sourceDataTypes)
			{
				// The result follows the source's order of output types, and a duplicate source
				// type is added once per occurrence.
				if (canUseDataTypes.Contains(sourceType))
				{
					dataTypes.Add(sourceType);
				}
			}

            //
            // Third, User Defined CanConsumeData is used to allow/"block" connection.
            bool bCanConsumeData = true;
			if (targetTaskTemplate.CanConsumeData != null)
			{
				if (targetTaskTemplate.CanConsumeData.IsValid)
				{
                    // remove multithreading issue as this communication to upstream cell
                    // when sender and receiver happens to be the same cell.
                    bool oldValue = ProjectApplicationAPI.UseUIThread;
                    // The flag is put back on the next line, but only if Invoke returns; if it
                    // throws, UseUIThread stays false.
                    ProjectApplicationAPI.UseUIThread = false;
                    bCanConsumeData = targetTaskTemplate.CanConsumeData.Invoke(uTask, targetTaskTemplate.UserEntity);
                    ProjectApplicationAPI.UseUIThread = oldValue;
                    if (targetTaskTemplate.CanConsumeData.IsInvokeException)
					{
						//	An exception occured during the invoke.
						Exception e = targetTaskTemplate.CanConsumeData.InvokeException;
						e = (e.InnerException == null) ? e : e.InnerException;
						string message = (e.InnerException == null) ? e.Message : e.InnerException.Message;
						// Two levels of wrapping are peeled: the first InnerException replaces the
						// exception passed on, the second only supplies the message shown to the
						// user.
						throw new UserReadableFailureException(String.Format("User CanConsumeData Callback Error:{0}", message), e);
					}
				}
			}

			//
			// Returned no composite data types when target does not consume data.
			if (bCanConsumeData == false)
			{
				// A false answer from the callback empties the list, so the result is an empty
				// list rather than null.
				dataTypes.Clear();
			}

			// The result is always set, empty when nothing matches or the callback refuses.
			CanUseDataTypes.Set(dataTypes);
		}
		#endregion
	}
}
