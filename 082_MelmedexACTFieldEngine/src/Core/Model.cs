using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.Core
{
    /// <summary>
    /// Generic model.
    /// </summary>
    public abstract class Model
    {
        /// <summary>
        /// Registers all events and actions defined in this assembly.
        /// </summary>
        static Model()
        {
            // Runs once per AppDomain, before the first derived model is built, so registration
            // never repeats. If it throws, every later use of the type fails.
            Helpers.RegisterAllEventsAndActionsFromAssembly(typeof(Model).Assembly);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Model"/> class.
        /// </summary>
        /// <param name="name">Name of the model.</param>
        protected Model(string name)
        {
            // Name is fixed after construction; null is stored as given.
            Name = name;
        }
        /// <summary>
        /// Gets the name of the model.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets list of properties for the specified selectable entity type.
        /// </summary>
        /// <param name="selType">Type of the selectable entity.</param>
        /// <returns>List of supported property objects.</returns>
        public virtual IEnumerable<PropertyInfo> GetPropertiesForSelectableEntityType(SelectableEntityType selType)
        {
            // Yields an empty sequence rather than null, so callers can enumerate the result
            // without a null check.
            yield break;
        }

        /// <summary>
        /// Gets the property value for specified property of the selectable entity.
        /// </summary>
        /// <param name="selType">Type of the selectable entity.</param>
        /// <param name="id">Id of the selectable entity.</param>
        /// <param name="propId">Id of the property.</param>
        /// <returns>Property value.</returns>
        public virtual object GetPropertyValueForSelectableEntity(SelectableEntityType selType, object id, ulong propId)
        {
            // Callers get null for any entity or property an override does not handle.
            return null;
        }
    }
}
