// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Reflection;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        /// <summary>As the data model does for a new entity: [Spec] list and dictionary members start empty.</summary>
        private void CreateEmptyCollections()
        {
            foreach (MemberInfo member in Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()))
            {
                var property = member as PropertyInfo;
                var field = member as FieldInfo;
                Type type = property != null ? property.PropertyType : field.FieldType;
                if (!typeof(IList).IsAssignableFrom(type) && !typeof(IDictionary).IsAssignableFrom(type) || type.IsArray || type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null) continue;
                if (property != null && property.CanRead && property.CanWrite && property.GetValue(this, null) == null)
                    property.SetValue(this, Activator.CreateInstance(type), null);
                else if (field != null && field.GetValue(this) == null)
                    field.SetValue(this, Activator.CreateInstance(type));
            }
        }

        /// <summary>Tells the framework's listeners that the named properties of this object changed.</summary>
        public void SignalPropertyChanges(params string[] propertyNames)
        {
            // An object of a container not yet in the project (017 fills a cell's container before adding it) has no listeners.
            if (Container == null || Container.ContainerReference == null) return;
            (this as AdapterDataObject)?.RefreshSignalled(propertyNames);
            StandardEvent changed = new StandardDataEvent()
                .SetData("Entity", GetDataReference())
                .SetData("Properties", new ReadOnlyCollection<string>(propertyNames));
            FrameworkEvents.Instance.OnEntityModified(new FrameworkEventArgs(CurrentContext.AsCommandContext, changed));
        }
    }
}
