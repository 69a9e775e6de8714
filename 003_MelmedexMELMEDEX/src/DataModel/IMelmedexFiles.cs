namespace Melmedex.MELMEDEX.DataModel
{
    using System.Collections.Generic;

    /// <summary>
    /// IMelmedexFiles interface.
    /// </summary>
    public interface IMelmedexFiles
    {
        /// <summary>
        /// All file name list.
        /// </summary>
        List<string> FileNames { get; }
    }
}
