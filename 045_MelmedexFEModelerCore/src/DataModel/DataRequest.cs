using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using System.Linq;

namespace Melmedex.FEModeler.Core.DataModel
{
    /// <summary>
    /// This class encapsulates the data created by the FEModeler to Boundary Conditions data transfer operation
    /// </summary>
    internal sealed class DataRequest
    {
        // Describes the data being transferred between Boundary Conditions, ALI excluded
        private DataReference m_Data;

        // The entity the data is associated with
        private DataReference m_Entity;

        // Container of keys for the various boundary condition requests
        private List<Guid> m_Keys;

        internal DataReference Data
        {
            get { return m_Data; }
            set{ m_Data = value; }
        }

        internal DataReference Entity
        {
            get { return m_Entity; }
            set { m_Entity = value; }
        }

        /// <summary>
        /// Only a getter; the list itself can still be modified by callers.
        /// </summary>
        internal List<Guid> Keys
        {
            get { return m_Keys; }
        }

        internal DataRequest(DataReference data, DataReference entity)
        {
            m_Data = data;
            m_Entity = entity;
            m_Keys = new List<Guid>();
        }

        /// <summary>
        /// Each call creates a new random key, so every connection gets its own key.
        /// </summary>
        internal Guid AddConnection()
        {
            Guid key = System.Guid.NewGuid();
            m_Keys.Add(key);
            return key;
        }

        internal bool FindConnection(Guid key)
        {
            if (m_Keys.Contains(key))
            {
                return true;
            }

            return false;
        }

        internal bool IsEmpty()
        {
            if (m_Keys.Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes a single occurrence of the key and throws if the key was never added or has
        /// already been removed.
        /// </summary>
        internal void RemoveConnection(Guid key)
        {
            if (this.m_Keys.Remove(key) != true)
            {
                throw new System.Exception("The key " + key + " is unknown to this request data object");
            }
        }
    }
}
