// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    /// <summary>A background task of an add-in (its solve) has ended for an entity in a design point.</summary>
    public partial class StandardBackgroundTaskCompleteEvent : StandardEvent
    {
        public StandardBackgroundTaskCompleteEvent(DataReference entity, DataReference designPoint, string source)
        {
            Entity = entity;
            DesignPoint = designPoint;
            Source = source;
        }

        public DataReference Entity { get; private set; }
        public DataReference DesignPoint { get; private set; }
    }
}
