// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.ACT.Automation.Mechanical
{
    public partial class Analysis
    {
        public dynamic InternalObject { get; set; }
        public dynamic CellId { get; set; }
        public dynamic SystemID { get; set; }
    }

    public partial class Geometry
    {
        public dynamic Children { get; set; }
        public dynamic Type { get; set; }
    }
}
