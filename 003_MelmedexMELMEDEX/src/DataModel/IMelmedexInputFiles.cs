namespace Melmedex.MELMEDEX.DataModel
{
    using System.Collections.Generic;

    /// <summary>
    /// IMelmedexInputFiles interface.
    /// </summary>
    public interface IMelmedexInputFiles
    {
        /// <summary>
        /// Input file name list.
        /// </summary>
        List<string> FileNames { get; }
    }
}
