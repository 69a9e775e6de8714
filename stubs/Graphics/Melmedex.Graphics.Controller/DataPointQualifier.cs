// Stand-in of the host charting library (see README): written from its callers.
namespace Melmedex.Graphics.Controller
{
    /// <summary>Identifies a data point of a chart variable: its index, and where on the chart it was picked.</summary>
    public class DataPointQualifier : IQualifier
    {
        public DataPointQualifier(uint index, IQualifier position)
        {
            Index = index;
            Position = position;
        }

        public uint Index { get; private set; }

        public IQualifier Position { get; private set; }
    }
}
