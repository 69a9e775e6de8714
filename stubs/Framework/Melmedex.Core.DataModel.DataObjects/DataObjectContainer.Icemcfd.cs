// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {


        /// <summary>An input of the container changed.</summary>
        public void SignalModified() { SignalModified(SpecUsage.Input); }
    }
}
