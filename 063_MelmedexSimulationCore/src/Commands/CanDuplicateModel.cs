using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Checks whether Mechanical could duplicate a Mechanical DB from the current system.
	/// </summary>
	[Query("CanDuplicateModel", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
	public class CanDuplicateModel : IQuery
	{
		/// <summary>
		/// The system properties of the system from which the duplication takes place.
		/// </summary>
		[Parameter]
		public SystemPropertyDictionary DuplicatingSystemProperties;

		/// <summary>
		/// The new system properties.
		/// </summary>
		[Parameter]
		public SystemPropertyDictionary NewSystemProperties;

		/// <summary>
		/// Whether the model can be duplicated.
		/// </summary>
		[Parameter(IsReturnValue=true)]
		public Output<bool> CanDuplicate;


		/// <summary>
		/// Neither input property set is read, so the answer never depends on the source or target
		/// system; callers that supply null or empty properties get the same result.
		/// </summary>
		public void Execute(IQueryContext context)
		{
			// The result is written only when a caller bound the output.
			Output.SetIfNotNull(CanDuplicate, true);
		}
	}
}
