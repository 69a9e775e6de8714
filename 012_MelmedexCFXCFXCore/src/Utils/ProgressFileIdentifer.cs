using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
	/// A strategy for defining which progress files need saving based on the set of updated design point(s) or 
	/// the context in which the solve component is running
    /// </summary>
	internal abstract class ProgressFileIdentifer
	{
		/// <summary>
		/// The set of file names in the cell directory for persisting the progress of the update/DP
		/// </summary>
		internal abstract ReadOnlyCollection<string> ProgressFiles { get; }

		/// <summary>
		/// A wildcard pattern/s that will be appended to the ProgressFiles list before a file copy operation
		/// is carried out.
		/// </summary>
		internal abstract IEnumerable<string> AppendedProgressFiles { get; }
	}
}
