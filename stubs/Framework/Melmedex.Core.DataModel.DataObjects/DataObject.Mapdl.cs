// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        /// <summary>Tells the framework's listeners that the named properties of this object changed.</summary>
        public void SignalPropertyChanges(params string[] propertyNames)
        {
            StandardEvent changed = new StandardEvent()
                .SetData("Entity", GetDataReference())
                .SetData("Properties", new ReadOnlyCollection<string>(propertyNames));
            FrameworkEvents.Instance.OnEntityModified(new FrameworkEventArgs(CurrentContext.AsCommandContext, changed));
        }
    }
}
