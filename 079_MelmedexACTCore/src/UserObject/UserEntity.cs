using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.UserObject
{
    /// <summary>
    /// Wraps a SimEntity as an IUserObject. Almost every member forwards straight to the entity, so
    /// a null entity fails on first use, except in NotifyChange.
    /// </summary>
    public class UserEntity : ACTMarshalByRefObject, IUserObject
    {
        private readonly SimEntity _entity;

        public UserEntity(SimEntity entity)
        {
            _entity = entity;
        }

        internal SimEntity Entity
        {
            get { return _entity; }
        }

        public int Id
        {
            get { return Entity.Id; }
        }

        public string Name
        {
            get { return Entity.Name; }
        }

        public int Version
        {
            get { return Entity.Version; }
        }

        public string State
        {
            get { return Entity.State; }
        }

        public string Caption
        {
            get { return Entity.Caption; }
            set { Entity.Caption = value; }
        }

        public string Icon
        {
            get { return Entity.Icon; }
            set { Entity.Icon = value; }
        }

        public IExtension Extension
        {
            get { return Entity.Extension; }
        }

        public object Controller
        {
            get { return Entity.Controller; }
        }

        public IAttributeCollection Attributes
        {
            get { return Entity.Attributes; }
        }

        public IPropertyCollection Properties
        {
            get { return Entity.Properties; }
        }

        public IEnumerable<ISimProperty> AllProperties
        {
            get { return Entity.AllProperties; }
        }

        public void NotifyChange()
        {
            // Does nothing when there is no entity or no application entity, rather than throwing.
            if (Entity != null && Entity.ApplicationEntity != null)
            {
                Entity.ApplicationEntity.NotifyChange();
            }
        }

        public IEnumerable<IUserObject> Children
        {
            // Each child is mapped to its own UserEntity wrapper. The sequence is lazy and is
            // re-read on every enumeration.
            get { return Entity.ChildrenEntities.Select(e => e.UserEntity); }
        }

        /// <summary>
        /// ObjectType for DataModelObjectEntity is UserDataType
        /// </summary>
        public ObjectTypeEnum ObjectType
        {
            get { return ObjectTypeEnum.UserDataType; }
        }

        public ObjectLocationEnum ObjectLocation
        {
            get
            {
                return Entity.ObjectLocation;
            }
        }

        public Interfaces.DataModel.IDataModelObject Parent
        {
            get
            {
                // Throws if the entity has no parent.
                return Entity.Parent.DataModelObject;
            }
        }

        public ObjectLocationEnum[] SupportedLocations
        {
           // A new array is built on every call, so callers may change it without affecting this
           // object. Only the DataModel location is listed.
           get { return new ObjectLocationEnum[] { ObjectLocationEnum.DataModel}; }
        }

        #region Obsolete properties

        /// <summary>
        /// To be removed - Use Properties.GetByUniqueName instead.
        /// Gets the property based on its unique name.
        /// </summary>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        [System.Obsolete("Use the Properties member instead.")]
        public ISimProperty PropertyByUniqueName(string uniqueName)
        {
            Messages.Log.LogObsoleteCall();
            return Entity.Properties[uniqueName];
        }

        /// <summary>
        /// To be removed - Use Properties.All instead.
        /// Gets all the properties of the current object.
        /// </summary>
        [System.Obsolete("Use the Properties member instead.")]
        public IList<ISimProperty> ChildrenProperties
        {
            get
            {
                Messages.Log.LogObsoleteCall();
                return Entity.Properties;
            }
        }

        /// <summary>
        /// To be removed - Use AllProperties instead.
        /// Recursively gets all the children properties of the current object.
        /// </summary>
        [System.Obsolete("Use the Properties member instead.")]
        public IList<ISimProperty> AllChildrenProperties
        {
            get
            {
                Messages.Log.LogObsoleteCall();
                return AllProperties.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// To be removed - Use Properties.GetByNameDictionary instead.
        /// </summary>
        [System.Obsolete("Use the Properties member instead.")]
        public Dictionary<string, ISimProperty> PropertiesByNameDictionary
        {
            get
            {
                Messages.Log.LogObsoleteCall();
                var entity = Properties as PropertyCollection;
                // Returns null when Properties is some other IPropertyCollection implementation,
                // rather than throwing.
                return entity == null ? null : entity.GetByNameDictionary;
            }
        }

        /// <summary>
        /// To be removed - Use Properties.GetByName instead.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [System.Obsolete("Use the Properties member instead.")]
        public object PropertyByName(string name)
        {
            Messages.Log.LogObsoleteCall();
            return Properties.GetByName(name);
        }

        /// <summary>
        /// To be removed - Use AllProperties instead.
        /// Gets the property based ID.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [System.Obsolete("Use the Properties member instead.")]
        public object PropertyById(int id)
        {
            Messages.Log.LogObsoleteCall();
            return AllProperties.FirstOrDefault(o => o.Id == id);
        }

        /// <summary>
        /// To be removed - Use Attributes.GetValue(name, defaultValue).
        /// Gets the value of an attribute
        /// </summary>
        /// <param name="attrName">Identifier of attribute</param>
        /// <param name="defaultValue">Default value if no attribute found</param>
        /// <returns></returns>
        [System.Obsolete("Use the Attribute member instead.")]
        public object GetAttributeValue(string attrName, object defaultValue)
        {
            // Names starting with "@" skip the obsolete-call log, but they are still looked up the
            // same way.
            if (!attrName.StartsWith("@"))
            {
                Messages.Log.LogObsoleteCall();
            }

            return Attributes.GetValue(attrName, defaultValue);
        }

        /// <summary>
        /// To be removed - Use Attributes.GetValue(name) instead.
        /// Gets the value of an attribute
        /// </summary>
        /// <param name="attrName">Name of attribute</param>
        /// <returns></returns>
        [System.Obsolete("Use the Attribute member instead.")]
        public object GetAttributeValue(string attrName)
        {
            // Same "@" exemption as the overload that takes a default value.
            if (!attrName.StartsWith("@"))
            {
                Messages.Log.LogObsoleteCall();
            }

            return Attributes.GetValue(attrName);
        }

        /// <summary>
        /// To be removed - Use Attributes.GetStringValue(name) instead.
        /// Gets the value of an attribute as a string
        /// </summary>
        /// <param name="attrName">attribute name</param>
        /// <returns> attribute value (string). Returns null if attribute not found </returns>
        [System.Obsolete("Use the Attribute member instead.")]
        public string GetAttributeValueAsString(string attrName)
        {
            Messages.Log.LogObsoleteCall();
            return Attributes.GetStringValue(attrName);
        }

        /// <summary>
        /// To be removed - Use Attributes.SetValue(name, value) instead.
        /// Sets the value of an attribute.
        /// </summary>
        /// <param name="attrName">name of the attribute</param>
        /// <param name="attrValue">value of the attribute</param>
        [System.Obsolete("Use the Attribute member instead.")]
        public void SetAttributeValue(string attrName, object attrValue)
        {
            Messages.Log.LogObsoleteCall();
            Attributes.SetValue(attrName, attrValue);
        }

        #endregion
    }
}
