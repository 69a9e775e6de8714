using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Wrapper for gst Data.
    /// </summary>
    public interface IGstData
    {
        /// <summary>
        /// The Gst Name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The list of double values for the gst data.
        /// </summary>
        List<double> Datas { get; }
    }
}
