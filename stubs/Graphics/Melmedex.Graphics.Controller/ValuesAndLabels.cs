// Stand-in of the host charting library (see README): written from its callers.
namespace Melmedex.Graphics.Controller
{
    /// <summary>Values of a chart variable with their labels.</summary>
    public class ValuesAndLabels
    {
    }
}
