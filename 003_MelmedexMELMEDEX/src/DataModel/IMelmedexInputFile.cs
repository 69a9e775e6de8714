using Melmedex.Core.DataModel;
using System.Collections.Generic;

namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// Interface for all MELMEDEX design point files.
    /// </summary>
    public interface IMelmedexInputFile : IMelmedexFile
    {
        /// <summary>
        /// Parameters contained by design point file.
        /// </summary>
        List<DataReference> Parameters { get; set; }
    }
}
