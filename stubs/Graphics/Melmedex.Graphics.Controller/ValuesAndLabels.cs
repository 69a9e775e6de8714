// Stand-in of the host charting library (see README): written from its callers.
using System.Collections.Generic;

namespace Melmedex.Graphics.Controller
{
    /// <summary>Values of a chart variable with their labels (and the manufacturable values beside them).</summary>
    public class ValuesAndLabels
    {
        public List<double> Values { get; } = new List<double>();

        public List<double> Manufacturables { get; } = new List<double>();

        public List<string> Labels { get; } = new List<string>();
    }
}
