// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>A container's expert solve properties (none are read by the stand-in).</summary>
    [DataEntity("ExpertProperties")]
    public partial class ExpertProperties : DataObject
    {
        public ExpertProperties(string name, DataObjectContainer container) : base(name, container) { }

        public static ExpertProperties NewExpertProperties(DataObjectContainer container)
        {
            return new ExpertProperties("ExpertProperties", container);
        }
    }
}
