// Stand-in of the host framework: the open project, an in-memory store of each data entity's properties.
// An entity object attached to a reference holds its own typed properties; they are read and written by
// reflection, a value being converted to the property's type as the host does. Other names are kept as given.
using System;
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        private readonly Dictionary<string, Dictionary<string, object>> _entities = new Dictionary<string, Dictionary<string, object>>();
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public Project(string directory)
        {
            FileManager = new ProjectFileManager(directory);
        }

        public ProjectFileManager FileManager { get; }

        public void Attach(DataReference entity, object entityObject)
        {
            _objects[entity.ToString()] = entityObject;
        }

        public object GetProperty(DataReference entity, string name)
        {
            object value;
            PropertyInfo typed = Typed(entity, name, out value);
            if (typed != null)
                return typed.GetValue(value);
            if (!Properties(entity).TryGetValue(name, out value))
                throw new ArgumentException("Entity " + entity + " has no property " + name);
            return value;
        }

        public void SetProperty(DataReference entity, string name, object value)
        {
            object entityObject;
            PropertyInfo typed = Typed(entity, name, out entityObject);
            if (typed == null)
            {
                Properties(entity)[name] = value;
                return;
            }
            Type type = typed.PropertyType;
            if (value != null && !type.IsInstanceOfType(value))
                value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
            typed.SetValue(entityObject, value);
        }

        private PropertyInfo Typed(DataReference entity, string name, out object entityObject)
        {
            if (!_objects.TryGetValue(entity.ToString(), out entityObject))
                return null;
            return entityObject.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        }

        private Dictionary<string, object> Properties(DataReference entity)
        {
            Dictionary<string, object> properties;
            if (!_entities.TryGetValue(entity.ToString(), out properties))
                _entities[entity.ToString()] = properties = new Dictionary<string, object>();
            return properties;
        }
    }
}
