// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
using System.Collections.Generic;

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
        /// <summary>The tree objects under the geometry (its parts).</summary>
        public List<object> Children { get; set; } = new List<object>();
        public dynamic Type { get; set; }
    }

    /// <summary>A part of the geometry in the tree: its children are the body objects, each over the editor's object
    /// (InternalObject).</summary>
    public partial class Part
    {
        public List<dynamic> Children { get; set; } = new List<dynamic>();
    }
}
