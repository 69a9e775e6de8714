// Stand-in of the host charting library (see README): written from its callers.
namespace Melmedex.Graphics.Controller
{
    /// <summary>Identifies a position on a chart.</summary>
    public class PositionQualifier : IQualifier
    {
    }
}
