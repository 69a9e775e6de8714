using System;
using System.Collections.Generic;

namespace Melmedex.ACT.AppBuilder.Components
{
    /// <summary>
    /// Component that manages the default properties of an entity.
    /// </summary>
    public class CProperties : IDEComponent
    {
        #region Constructors

        /// <summary>
        /// Build a component to get and set properties to a default entity.
        /// </summary>
        /// <param name="getPropertiesDelegate">Delegate that return the properties of an entity</param>
        /// <param name="readPropertiesDelegate">>Delegate that set the properties to an entity</param>
        public CProperties(GetPropertiesDelegate getPropertiesDelegate, ReadPropertiesDelegate readPropertiesDelegate)
        {
            // Neither delegate is checked. A null one throws NullReferenceException only when its
            // method is called.
            _getPropertiesDelegate = getPropertiesDelegate;
            _readPropertiesDelegate = readPropertiesDelegate;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Get properties of the default method linked to this component.
        /// </summary>
        /// <returns>List of properties</returns>
        public IDEProperties GetProperties()
        {
            // Each call runs the delegate again; whether a fresh set comes back is up to it.
            return _getPropertiesDelegate();
        }

        /// <summary>
        /// Read properties from an entity and write these properties to the default entity.
        /// </summary>
        /// <param name="properties">List of properties</param>
        public void ReadProperties(IDEProperties properties)
        {
            // Data flows from the given properties onto the entity; nothing is returned.
            _readPropertiesDelegate(properties);
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Delegate to get properties of an entity.
        /// </summary>
        public delegate IDEProperties GetPropertiesDelegate();

        /// <summary>
        /// Delegate to read properties and parameters from an entity.
        /// <param name="properties">List of properties</param>
        /// </summary>
        public delegate void ReadPropertiesDelegate(IDEProperties properties);

        #endregion

        #region Fields

        /// <summary>
        /// Method to add properties to an Entity.
        /// </summary>
        private readonly GetPropertiesDelegate _getPropertiesDelegate;

        /// <summary>
        /// Method to read properties from an Entity.
        /// </summary>
        private readonly ReadPropertiesDelegate _readPropertiesDelegate;
        #endregion
    }
}
