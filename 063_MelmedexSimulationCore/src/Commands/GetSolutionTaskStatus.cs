using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure.Solving.Rsm;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Gets the solution status
	/// </summary>
	[Query("GetSolutionTaskStatus", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
	public class GetSolutionTaskStatus : IQuery
	{
		/// <summary>
		/// Solution task
		/// </summary>
		[Parameter]
		public DataReference Task;
		
		/// <summary>
		/// Gets whether the task is finished
		/// </summary>
		[Parameter(IsOptional = true)]
		public Output<bool> IsComplete;
		
		/// <summary>
		/// Addin task information key
		/// </summary>
		[Parameter]
		public string AddinTaskInfoKey;
		
		/// <summary>
		/// Callback for command interpreter. Call into actual code.
		/// </summary>
		/// <param name="context"></param>
		public void Execute(IQueryContext context)
		{
			// Look up the addin task parameters stored under AddinTaskInfoKey. The job ID comes
			// from this dictionary.
			Dictionary<string, string> keyToParameters = GetAddinTaskInformationQuery.InvokeAndWait(context, AddinTaskInfoKey);

			// A missing JobId is an error rather than "not complete", because without it the
			// remote job cannot be queried.
			if (keyToParameters.ContainsKey("JobId") == true)
			{
				string jobId = keyToParameters["JobId"];

				// IsComplete is optional. When it is omitted, the query only checks that a job ID
				// exists.
				if (IsComplete != null)
					IsComplete.Set(AddinRsmUtilities.IsRemoteJobComplete(jobId));
			}
			else
			{
				throw new InvalidOperationException(Message.Format("Unable to find asynchronous job ID to get job status."));
			}
		}
	}
}
