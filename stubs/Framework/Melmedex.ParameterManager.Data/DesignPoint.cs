// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>A design point: one set of parameter values of the project.</summary>
    [DataEntity("DesignPoint")]
    public partial class DesignPoint : DataObject
    {
        public DesignPoint(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>Whether the project's results are those of this design point's parameters.</summary>
        [Spec]
        public bool IsUpToDate;
    }
}
