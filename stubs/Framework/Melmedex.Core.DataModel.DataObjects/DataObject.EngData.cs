// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        /// <summary>A data object named after its entity type.</summary>
        protected DataObject(DataObjectContainer container) : this(null, container) { }

        /// <summary>An object outside any container, such as a dialog's settings.</summary>
        protected DataObject()
        {
            DataEntityAttribute entity = (DataEntityAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(DataEntityAttribute));
            EntityType = entity != null && entity.Name != null ? entity.Name : GetType().Name;
        }

        /// <summary>True while the object is in a container of the project and, an adapter, holds its adapted object (017's
        /// opened objects are loaded once their hooks bind their engine objects).</summary>
        public bool IsLoaded { get { return Container != null && HoldsAdaptedObject; } }

        internal virtual bool HoldsAdaptedObject { get { return true; } }

        internal void Rename(string baseName) { BaseName = baseName; }

        /// <summary>Tells the framework's listeners that another entity this object stands with changed.</summary>
        protected void SignalAffiliatedEntityChange(DataReference entity, SpecUsage usage)
        {
            StandardEvent changed = new StandardEvent().SetData("Entity", entity).SetData("Usage", usage);
            FrameworkEvents.Instance.OnEntityModified(new FrameworkEventArgs(CurrentContext.AsCommandContext, changed));
        }

        /// <summary>Tells the framework's listeners that the named members changed (all of them when the list is empty).</summary>
        protected void SignalModified(IList<string> memberNames, IDictionary<string, SpecUsage> sources, bool underlyingDataModified)
        {
            SignalPropertyChanges(new List<string>(memberNames).ToArray());
        }

        private string displayText;

        /// <summary>The text the GUI shows for the object: its name unless one is set.</summary>
        public virtual string DisplayText { get { return displayText ?? Name; } set { displayText = value; } }

        /// <summary>The object as the interface asked for, or null.</summary>
        public virtual TInterface Bind<TInterface>() where TInterface : class { return this as TInterface; }

        /// <summary>Called when the object leaves the project, before it is dropped.</summary>
        public virtual void ShutdownDataObject() { }

        /// <summary>Moves the object to another container.</summary>
        protected virtual void SetContainerInternally(DataObjectContainer container)
        {
            if (Container == container) return;
            if (Container != null) Container.Remove(this);
            this.container = container;
            if (container != null) Name = container.Add(this);
        }

        /// <summary>Reads a property that the object keeps elsewhere; false lets the project read the [Spec] member.</summary>
        protected internal virtual bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            propertyValue = null;
            return false;
        }

        /// <summary>Takes a property's new value (true: taken, the project writes only a [Spec] field of that name); false lets
        /// the project write the [Spec] member.</summary>
        protected internal virtual bool DoPropertyChange(string propertyName, object propertyValue)
        {
            return false;
        }

        /// <summary>Copies what DoPropertyLookup gives into the object's writable [Spec] members.</summary>
        protected virtual void RefreshPropertyValues()
        {
            foreach (MemberInfo member in Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(GetType()))
            {
                object value;
                if (!DoPropertyLookup(member.Name, out value)) continue;
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                // A lookup giving another type than the member's (e.g. the adapted object's own enum) leaves it as it is.
                if (value != null && !(field != null ? field.FieldType : property.PropertyType).IsInstanceOfType(value)) continue;
                if (field != null && !field.IsInitOnly) field.SetValue(this, value);
                else if (property != null && property.CanWrite) property.SetValue(this, value, null);
            }
        }
    }
}
