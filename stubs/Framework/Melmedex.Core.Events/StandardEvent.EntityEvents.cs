// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's tables).
namespace Melmedex.Core.Events
{
    public partial class StandardEvent
    {
        /// <summary>The names of the data events about a container's entities.</summary>
        public const string EntityModified = "EntityModified";
        public const string EntitiesDeleted = "EntitiesDeleted";
        public const string AllEntitiesDeleted = "AllEntitiesDeleted";
    }
}
