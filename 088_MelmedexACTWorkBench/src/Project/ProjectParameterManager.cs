/*
 * Lists the project's input parameters by querying parameter references with input usage and
 * wrapping each in a ProjectInputParameter.
 */
using Melmedex.ACT.Core.Utilities;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Project
{
	/// <summary>
	/// The Workbench parameter manager for a Workbench project.
	/// </summary>
	///
	public class ProjectParameterManager : ACTMarshalByRefObject
	{
		public ReadOnlyCollection<ProjectInputParameter> InputParameters
		{
			get
			{
				// A new read-only list is built on every read, so it shows the parameters present
				// at that moment and never updates afterwards.
				var inputParams = new List<ProjectInputParameter>();

				var references = GetAllParametersByUsageQuery.InvokeAndWait(ParameterUsage.Input);

				foreach (var pref in references)
				{
					var ip = new ProjectInputParameter(pref);
					inputParams.Add(ip);
				}

				return inputParams.AsReadOnly();
			}
		}
	}
}
