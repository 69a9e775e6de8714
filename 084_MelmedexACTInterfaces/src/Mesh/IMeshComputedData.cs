using System.Collections.Generic;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Mesh
{
    /// <summary>
    /// Interface describing extra data from solve.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IMeshComputedData
    {
        /// <summary>
        /// Gets or sets the contact element ids.
        /// </summary>
        /// <value>
        /// The contact element ids.
        /// </value>
        [PublishedAttribute]
        IList<int> ContactElementIds {
            // The list comes from the solve, so it is filled only after a solution exists.
            get;
            set;
        }

        /// <summary>
        /// Gets the load element ids.
        /// </summary>
        /// <value>
        /// The load element ids.
        /// </value>
        IList<int> LoadElementIds {
            // Setters are exposed, so callers may replace the list the solve produced.
            get;
            set;
        }
    }
}
