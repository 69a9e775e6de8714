// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportLink
    {
        public string GetResourceLocation() { return Target; }

        public void SetResourceLocation(string value) { Target = value; }
    }
}
