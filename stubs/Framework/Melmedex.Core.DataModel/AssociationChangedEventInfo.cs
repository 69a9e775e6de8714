// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.Core.DataModel
{
    /// <summary>The names of the data model's events when an entity is associated with another or no longer is, and
    /// the key of the entity in their data.</summary>
    public static class AssociationChangedEventInfo
    {
        public const string EventName_AssociationAdded = "AssociationAdded";

        public const string EventName_AssociationRemoved = "AssociationRemoved";

        public const string EventDataKey_Entity = "Entity";
    }
}
