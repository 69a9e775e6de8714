/*
 * Collects chosen property values from persisted objects while a storage tree is walked, grouped
 * by container and then by object. Visit waits for a Container element whose container-type equals
 * ContainerType and remembers its SubName. Until EndVisit sees that container close, each Object
 * whose class-type is in ClassTypes has its member-data parsed, and any of the listed Properties
 * found there are stored in ContainerEntityPropertiesMap. When the container closes, the derived
 * class is notified through OnContainerReadComplete and matching starts over.
 * ContainerEntityProperties and EntityProperties hold the two dictionary levels.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{

    /// <summary>
    /// A base class in charge of reading the object data in the simulation objects container.
    /// </summary>
    public abstract class MigrationHandlerToReadEntityProperties : MigrationHandlerBase
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="name">The name of the migration handler.</param>
        protected MigrationHandlerToReadEntityProperties(string name, PersistenceScope scope, Version version, Version fwversion)
            : base(name, scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        /// <inheritdoc/>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            if (String.IsNullOrEmpty(xmlStorage.Name))
                return true;

            MethodResult<string> strResult;

            // An empty _currentContainer means no matching container is open, so only Container
            // elements are examined.
            if (String.IsNullOrEmpty(_currentContainer))
            {
                if (xmlStorage.Name != "Container")
                    return true;

                strResult = xmlStorage.TryReadString("container-type");
                if (!strResult.Success)
                    return true;

                // A container of another type returns false, the only path in Visit that does;
                // elements that are merely irrelevant return true.
                if (strResult.ResultObject != ContainerType)
                    return false;
                // From here on, objects are filed under this SubName until EndVisit closes the
                // container with the same SubName.
                _currentContainer = xmlStorage.SubName;
            }
            else
            {
                // Inside a matched container only Object elements matter; a nested Container is
                // passed over and does not replace _currentContainer.
                if (xmlStorage.Name != "Object")
                    return true;

                strResult = xmlStorage.TryReadString("class-type");
                if (!strResult.Success || !ClassTypes.Contains(strResult.ResultObject))
                    return true;

                strResult = xmlStorage.TryReadString("member-data");
                if (!strResult.Success)
                    return true;

                string memberData = strResult.ResultObject;
                if (String.IsNullOrEmpty(memberData))
                    return true;

                IOrderedDictionary dictionary = ProjectPersistDataHelper.ConvertStringToDictionary(memberData);

                // Example: in container SYS, an object Mesh1 whose member-data holds Caption has
                // that value stored under SYS, entity Mesh1, property Caption. Properties absent
                // from member-data are not recorded at all.
                foreach (string prop in Properties)
                {
                    if (dictionary.Contains(prop))
                    {
                        // The container entry is created on the first matching property, so
                        // containers with no matches never appear in the map.
                        // ContainerEntityPropertiesMap itself is not created here and must be
                        // assigned by the derived class beforehand.
                        if (!ContainerEntityPropertiesMap.TryGetValue(_currentContainer, out var containerEntityProperties))
                        {
                            containerEntityProperties = new ContainerEntityProperties();
                            ContainerEntityPropertiesMap.Add(_currentContainer, containerEntityProperties);
                        }
                        containerEntityProperties.SetProperty(xmlStorage.SubName, prop, dictionary[prop]);
                    }
                }
            }

            return true;
        }
        /// <inheritdoc/>                   

        public override void EndVisit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            if (!String.IsNullOrEmpty(_currentContainer))
            {
                // Matching the SubName ensures that only the tracked container's close resets the
                // state, not the close of an inner container.
                if (writerObject.Name == "Container" && _currentContainer == writerObject.SubName)
                {
                    // The state is cleared before the callback runs, so the next container of the
                    // wanted type can be matched afterwards.
                    _currentContainer = null;
                    OnContainerReadComplete();
                }
            }
        }

        /// <summary>
        /// Invoked when the container has been read.
        /// </summary>
        protected abstract void OnContainerReadComplete();
        /// <summary>
        /// Containing object type.
        /// </summary>
        protected string ContainerType;
        /// <summary>
        /// Object types whose properties will be read.
        /// </summary>
        protected string[] ClassTypes;
        /// <summary>
        /// Object properties to be read.
        /// </summary>
        protected string[] Properties;
        /// <summary>
        /// Properties stored by container path.
        /// </summary>
        protected Dictionary<string, ContainerEntityProperties> ContainerEntityPropertiesMap;

        private string _currentContainer;

    }

    /// <summary>
    /// Container for a set of simulation entity properties.
    /// </summary>
    public class ContainerEntityProperties : System.Collections.IEnumerable
    {
        private readonly Dictionary<string, EntityProperties> _entityProperties = new Dictionary<string, EntityProperties>();
        /// <summary>
        /// Retrieves the entity property.
        /// </summary>
        /// <param name="entityName">Entity name.</param>
        /// <param name="propertyName">Property name.</param>
        /// <returns>The <see cref="Property"/> requested.</returns>
        internal Property GetProperty(string entityName, string propertyName)
        {
            EntityProperties entityProperties;
            // Returns null when the entity was never recorded, and also when the entity lacks the
            // property.
            if (!_entityProperties.TryGetValue(entityName, out entityProperties))
                return null;

            return entityProperties.GetProperty(propertyName);
        }
        /// <summary>
        /// Sets the entity property.
        /// </summary>
        /// <param name="entityName">Entity name.</param>
        /// <param name="propertyName">Property name.</param>
        /// <param name="propertyValue">Property value.</param>
        internal void SetProperty(string entityName, string propertyName, object propertyValue)
        {
            EntityProperties entityProperties;
            // Entities are created on their first set; repeated sets for the same entity and
            // property overwrite the earlier value.
            if (!_entityProperties.TryGetValue(entityName, out entityProperties))
            {
                entityProperties = new EntityProperties();
                _entityProperties.Add(entityName, entityProperties);
            }
            entityProperties.SetProperty(propertyName,  propertyValue);
        }

        #region IEnumerable
        /// <inheritdoc/>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Enumeration yields KeyValuePair<string, EntityProperties> items keyed by entity
            // name.
            return _entityProperties.GetEnumerator();
        }
        #endregion
    }

    /// <summary>
    /// A set of properties for a single entity.
    /// </summary>
    public class EntityProperties
    {
        private readonly Dictionary<string, Property> _properties = new Dictionary<string, Property>();

        internal Property GetProperty(string name)
        {
            // This is a linear scan by key. When no key matches, FirstOrDefault gives a default
            // pair whose Value is null.
            return _properties.FirstOrDefault(property => property.Key == name).Value;
        }

        internal void SetProperty(string name, object value)
        {
            // Looking up first means an existing Property is reused and only its Value changes, so
            // Add never meets a duplicate key.
            Property property = GetProperty(name);
            if (property == null)
            {
                property = new Property(name);
                _properties.Add(property.Name, property);
            }
            property.Value = value;
        }
    }
}
