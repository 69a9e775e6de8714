using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.ACTLSDYNA.Interfaces
{
    /// <summary>
    /// The IDynaResultReader interface contains methods to read the result files of a dyna simulation and access to the parameters of the reading process.
    /// </summary>
    public interface IDynaResultReader : ICustomFieldsResultReader
    {
        /// <summary>
        /// the timesteps of the result file in ms
        /// </summary>
        double[] TimeSteps { get; }

        /// <summary>
        /// set output directory for specific solver states, Result Properties Directory Path: d3plot files for example
        /// </summary>
        /// <param name="directory"></param>
        void SetDirectory(string directory);
    }
}
