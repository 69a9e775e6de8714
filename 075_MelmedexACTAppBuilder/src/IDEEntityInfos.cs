using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.AppBuilder.Attributes;

namespace Melmedex.ACT.AppBuilder
{
    internal static class IDEEntityInfos
    {
        // Key is the entity type, value is the entity info
        private static readonly Dictionary<Type, IDEEntityInfo> _entities;

        static IDEEntityInfos()
        {
            _entities = new Dictionary<Type, IDEEntityInfo>();

            // find all entity classes
            var assembly = Assembly.GetAssembly(typeof(IDEEditorsInfos));

            var types = assembly.GetTypes();
            foreach (var type in types)
            {
                // a type is an entity if it has the IDEEntityAttribute
                var entityAttribute = (IDEEntityAttribute)type.GetCustomAttributes(typeof(IDEEntityAttribute), false).FirstOrDefault();
                // Only types declared with IDEEntityAttribute themselves are added, not their
                // subclasses. Each type appears once, so Add cannot meet a duplicate key.
                if (entityAttribute != null)
                {
                    _entities.Add(type, new IDEEntityInfo(type));
                }
            }
        }

        public static IDEEntityInfo GetEntityInfo(Type entityType)
        {
            // Unknown or unattributed types return null instead of throwing.
            if (!_entities.ContainsKey(entityType)) return null;
            return _entities[entityType];
        }
    }
}
