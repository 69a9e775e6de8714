using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// Base of a result reader written for an extension. It names locations ("node", "elemnode",
    /// "element") and types ("scalar", "vector", "tensor") by strings; the extension host wraps it
    /// into an <see cref="ICustomResultReader"/>.
    /// </summary>
    public abstract class ResultReaderBase
    {
        public abstract IEnumerable<double> StepValues();

        /// <summary>
        /// The 1-based result set read by <see cref="GetValues"/>.
        /// </summary>
        public abstract int CurrentStep { get; set; }

        public abstract IEnumerable<string> ResultNames();

        public abstract string GetResultLocation(string resultName);

        public abstract string GetResultType(string resultName);

        public abstract IEnumerable<string> ComponentNames(string resultName);

        public abstract string ComponentUnit(string resultName, string componentName);

        public abstract IEnumerable<double> GetValues(string resultName, int id);
    }
}
