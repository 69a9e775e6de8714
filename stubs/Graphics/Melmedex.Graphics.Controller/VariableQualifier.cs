// Stand-in of the host charting library (see README): written from its callers.
namespace Melmedex.Graphics.Controller
{
    /// <summary>Identifies a variable of a chart.</summary>
    public class VariableQualifier : IQualifier
    {
    }
}
