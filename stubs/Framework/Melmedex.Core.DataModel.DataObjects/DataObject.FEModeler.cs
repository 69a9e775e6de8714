// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject : PropertyObject
    {
        /// <summary>Tells the subscribers which properties were set (the project calls it after a write).</summary>
        public void SignalPropertiesModified(params string[] propNames)
        {
            var handler = PropertiesModified;
            if (handler == null) return;
            var usages = propNames.ToDictionary(p => p, p => SpecUsage.Input);
            handler(this, propNames, propNames, usages, new Dictionary<string, SpecUsage>(usages), true);
        }
    }
}
