// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A link to another item of the report.</summary>
    public class ReportLink
    {
    }
}
