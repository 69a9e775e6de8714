/*
 * Keeps the child properties of one property group in insertion order in a list, with a name-keyed
 * dictionary beside it for lookup. Add, Insert and the index setter validate first. InternalAdd
 * then detaches the property from any previous group, sets its parent to this group, records its
 * name and attaches SimProperty instances to the owning entity, and the removal paths undo the
 * same steps. GetByName also resolves slash-separated paths through nested groups, and
 * AllDescendants walks the tree depth-first. ReadDataModel builds properties from data-model
 * entries through SimulationFactory and adds them through the same validated path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.SimData
{
    [Serializable]
    public class PropertyCollection : IPropertyCollection, ISerializable, IList<ISimProperty>
    {
        #region Fields

        /// <summary>
        /// Kept in step with _properties by the add and remove paths; keys are property names, so a
        /// name can occur only once within one collection.
        /// </summary>
        private readonly Dictionary<string, ISimProperty> _propertiesByName;
        private readonly List<ISimProperty> _properties;
        /// <summary>
        /// Owning group; it is not part of the serialized data, so after deserialization it stays
        /// null until SetPropertyGroup assigns it.
        /// </summary>
        private ISimPropertyGroup _propertyGroup;

        #endregion

        #region Constructors

        public PropertyCollection(ISimPropertyGroup propertyGroup)
        {
            _propertyGroup = propertyGroup;
            _propertiesByName = new Dictionary<string, ISimProperty>();
            _properties = new List<ISimProperty>();
        }
        #endregion

        #region Properties

        private SimEntity Entity
        {
            // Null when the group is not a SimPropertyGroup or has no entity; SimProperty
            // instances are then attached with a null entity.
            get { return (_propertyGroup as SimPropertyGroup)?.Entity; }
        }
        #endregion

        #region Methods

        public ISimProperty GetByName(string name)
        {
            if (name == null) return null;

            // A path such as "a/b" is resolved segment by segment: "a" is looked up here and must
            // be a group, then "b" is looked up in that group's Properties; a missing segment, or
            // a non-group before the last segment, yields null.
            if (name.Contains(@"/"))
            {
                string[] names = name.Split('/');
                IPropertyCollection collection = this;
                for (int i = 0; i < names.Length; ++i)
                {
                    ISimProperty property = collection.GetByName(names[i]);
                    if (property == null) return null;
                    if (i == names.Length - 1) return property;
                    if (!property.IsGroup) return null;
                    collection = ((ISimPropertyGroup)property).Properties;
                }
            }
            else if (_propertiesByName.ContainsKey(name))
            {
                return _propertiesByName[name];
            }
            return null;
        }

        public ISimProperty this[string name]
        {
            get { return GetByName(name); }
        }

        private bool IsValidProperty(ISimProperty property)
        {
            if (property == null) return false;
            // Null and empty names are rejected silently, as is the IsAncestor case below; only a
            // duplicate name is logged.
            if (string.IsNullOrEmpty(property.Name)) return false;
            if (_propertiesByName.ContainsKey(property.Name))
            {
                string msg = Melmedex.Core.Locale.Message.Format("The property name '{0}' already exists.", property.Name);
                Log.WriteError(msg);
                return false;
            }
            if (property.IsAncestor(_propertyGroup)) return false;
            return true;
        }

        private void InternalAdd(ISimProperty property)
        {
            // Removing from the previous group runs that collection's Remove, which clears
            // ParentPropertyGroup and drops the name entry there, before the new parent is set;
            // callers have already put the property into _properties.
            if (property.ParentPropertyGroup != null)
                property.ParentPropertyGroup.Properties.Remove(property);
            property.ParentPropertyGroup = _propertyGroup;
            _propertiesByName.Add(property.Name, property);

            if (property is SimProperty)
                ((SimProperty)property).AttachToEntity(Entity);
        }

        /// <summary>
        /// Mirror of InternalAdd; callers take the property out of _properties themselves.
        /// </summary>
        private void InternalRemove(ISimProperty property)
        {
            property.ParentPropertyGroup = null;
            _propertiesByName.Remove(property.Name);

            if (property is SimProperty)
                ((SimProperty)property).DetachFromEntity();
        }

        public void ReadDataModel(List<PropertyBase> propertiesDataModel, bool initCallbacks = true)
        {
            // Each entry's TagName picks the property type: the entity's extension is used when
            // there is one, otherwise the group's _application; a group that is not a
            // SimPropertyGroup and has no extension gets null passed as the extension.
            Extension extension = Entity == null ? null : Entity.Extension;
            foreach (PropertyBase propertyBase in propertiesDataModel)
            {
                SimProperty property = null;
                if (extension == null && _propertyGroup is SimPropertyGroup)
                {
                    property = SimulationFactory.CreateProperty(propertyBase.TagName, (_propertyGroup as SimPropertyGroup)._application) as SimProperty;
                }
                else
                {
                    property = SimulationFactory.CreateProperty(propertyBase.TagName, extension) as SimProperty;
                }

                // Entries the factory does not turn into a SimProperty are skipped. Name is set
                // before Add because Add validates and keys by name; ReadDataModel runs after Add,
                // so the property already has its parent and entity.
                if (property != null)
                {
                    property.Name = propertyBase.Name;
                    Add(property);
                    property.ReadDataModel(propertyBase, initCallbacks);
                }
            }
        }
        #endregion

        #region Interface: IList and IPropertyCollection

        public IEnumerator<ISimProperty> GetEnumerator()
        {
            return _properties.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _properties.GetEnumerator();
        }

        public int IndexOf(ISimProperty property)
        {
            return _properties.IndexOf(property);
        }

        public void Insert(int index, ISimProperty property)
        {
            if (IsValidProperty(property))
            {
                // An invalid property is ignored with no exception; an out-of-range index throws
                // from List.Insert before InternalAdd, so neither structure changes.
                _properties.Insert(index, property);
                InternalAdd(property);
            }
        }

        public void RemoveAt(int index)
        {
            // Reading the element first throws for a bad index before anything changes and keeps a
            // reference for InternalRemove.
            ISimProperty property = _properties[index];
            _properties.RemoveAt(index);
            InternalRemove(property);
        }

        public ISimProperty this[int index]
        {
            get { return _properties[index]; }
            set
            {
                // Validation runs before the old element is removed, so a rejected value leaves
                // the slot untouched; Insert then validates again.
                if (IsValidProperty(value))
                {
                    RemoveAt(index);
                    Insert(index, value);
                }
            }
        }

        public void Add(ISimProperty property)
        {
            if (IsValidProperty(property))
            {
                _properties.Add(property);
                InternalAdd(property);
            }
        }

        public void Clear()
        {
            // Entries are detached while still listed and the list is emptied only afterwards,
            // since removing inside the foreach would invalidate the enumerator.
            foreach (ISimProperty prop in _properties)
            {
                InternalRemove(prop);
            }
            _properties.Clear();
        }

        public bool Contains(ISimProperty property)
        {
            return _properties.Contains(property);
        }

        public void CopyTo(ISimProperty[] array, int arrayIndex)
        {
            _properties.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _properties.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(ISimProperty property)
        {
            // Returns false and changes nothing when the property is not in the list.
            if (_properties.Remove(property))
            {
                InternalRemove(property);
                return true;
            }
            return false;
        }

        #endregion

        #region Serializable

        protected PropertyCollection(SerializationInfo info, StreamingContext context)
        {
            // Both structures are restored as saved, with an empty dictionary as the fallback when
            // propertiesByName is absent.
            _properties = info.GetValue<List<ISimProperty>>("properties");
            _propertiesByName = info.GetValue<Dictionary<string, ISimProperty>>("propertiesByName", new Dictionary<string, ISimProperty>());
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("properties", _properties);
            info.AddValue("propertiesByName", _propertiesByName);
        }
        #endregion

        #region Compatibility

        /// <summary>
        /// Returns the live internal dictionary, not a copy.
        /// </summary>
        [Obsolete]
        public Dictionary<string, ISimProperty> GetByNameDictionary
        {
            get { return _propertiesByName; }
        }
        #endregion

        /// <summary>
        /// Replaces the owning group without touching the existing children's ParentPropertyGroup
        /// or entity attachment.
        /// </summary>
        internal void SetPropertyGroup(SimPropertyGroup simPropertyGroup)
        {
            _propertyGroup = simPropertyGroup;
        }

        public IEnumerable<ISimProperty> AllDescendants
        {
            get
            {
                // Pre-order depth-first and lazy: each property is yielded before its group's
                // descendants, so for [A(B, C), D] the order is A, B, C, D, given the child
                // group's AllDescendants follows the same rule.
                foreach (var prop in _properties)
                {
                    yield return prop;

                    ISimPropertyGroup propertyGroup = prop as ISimPropertyGroup;
                    if (propertyGroup == null)
                        continue;

                    foreach (var descendant in propertyGroup.AllDescendants)
                    {
                        yield return descendant;
                    }
                }
            }
        }
    }
}
