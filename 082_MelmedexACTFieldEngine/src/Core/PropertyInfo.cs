/*
 * Immutable description of a property: its numeric id, name, description, value type and the
 * entity type it belongs to.
 */
using System;

namespace Melmedex.ACT.FieldEngine.Core
{
    public class PropertyInfo
    {
        public string Name { get; private set; }
        public string Description { get; private set; }
        public Type PropertyType { get; private set; }
        public SelectableEntityType EntityType { get; private set; }
        public ulong Id { get; private set; }
        public PropertyInfo(ulong id, string name, string description, Type propType, SelectableEntityType entityType)
        {
            Id = id;
            Name = name;
            Description = description;
            PropertyType = propType;
            EntityType = entityType;
        }
    }
}
