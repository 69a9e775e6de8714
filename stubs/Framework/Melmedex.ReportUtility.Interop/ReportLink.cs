// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportLink : ReportItem
    {
        private string resourceLocation;

        public ReportLink(string name, string resourceLocation) : base(name) { this.resourceLocation = resourceLocation; }

        public string GetResourceLocation() { return resourceLocation; }

        public void SetResourceLocation(string value) { resourceLocation = value; }
    }
}
