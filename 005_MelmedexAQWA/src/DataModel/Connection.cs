using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using System;

namespace Melmedex.AQWA.DataModel
{
    /// <summary>
    /// Represents a connection between two entities in a specific container 
    /// </summary>
    public class Connection : IEquatable<Melmedex.AQWA.DataModel.Connection>
    {
        private Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container;
        private Melmedex.Core.DataModel.DataReference upstreamEntity;
        private string dataType;
        private Guid connectionGuid;

        /// <summary>
        /// The container in which this connection is inside
        /// </summary>
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container
        {
            get { return container; }
        }

        /// <summary>
        /// The upstream entity involved in this connection
        /// </summary>
        public Melmedex.Core.DataModel.DataReference UpstreamEntity
        {
            get { return upstreamEntity; }
        }

        /// <summary>
        /// The data type - i.e. hydro body or rigid body
        /// </summary>
        public string DataType
        {
            get { return dataType; }
        }

        /// <summary>
        /// Unique key for connection (used when moving a connection in a cell from one
        /// row to another)
        /// </summary>
        public Guid ConnectionGuid
        {
            get { return connectionGuid; }
            // Reassigning the key leaves equality and the hash code unchanged, so a connection can
            // be rekeyed while it sits in a hash set or dictionary.
            set { connectionGuid = value; }
        }

        /// <summary>
        /// Constructor for Connection object
        /// </summary>
        /// <param name="container">the container</param>
        /// <param name="upstreamEntity">the upstream entity</param>
        /// <param name="dataType">the data type</param>
        /// <param name="connectionGuid">the unique key of the connection</param>
        public Connection(DataContainerReference container, DataReference upstreamEntity, string dataType, Guid connectionGuid)
        {
            this.container = container;
            this.upstreamEntity = upstreamEntity;
            this.dataType = dataType;
            this.connectionGuid = connectionGuid;
        }

        /// <summary>
        /// Check if this connection is the same as another (i.e. has the same container,
        /// upstream entity and data type)
        /// </summary>
        /// <param name="other">the connection to compare to this one</param>
        /// <returns>true if connections are the same</returns>
        public bool Equals(Connection other)
        {
            if (other == null)
            {
                return false;
            }
            // ConnectionGuid is deliberately left out, so two connections with different keys but
            // the same container, upstream entity and data type are equal. The string comparison
            // is ordinal and case-sensitive.
            if ( (container == other.container) && (upstreamEntity == other.upstreamEntity)
                && (dataType == other.dataType)   )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if this connection is the same as another object
        /// </summary>
        /// <param name="obj">object to compare with</param>
        /// <returns>true if this connection is the same as 'obj'</returns>
        public override bool Equals(object obj)
        {
            // A non-Connection argument becomes null here and so compares unequal.
            return Equals(obj as Connection);
        }

        /// <summary>
        /// Creates a unique hash of this connection
        /// </summary>
        /// <returns>unique hash number for this object that may be used to check for
        /// equality when compared to another Connection</returns>
        public override int GetHashCode()
        {
            // Uses the same three fields as Equals, so equal connections hash alike. Concatenation
            // can merge parts, e.g. hashes 12 and 345 give the same text as 1 and 2345; Equals
            // still tells them apart.
            string toHash = string.Format("{0}{1}{2}", container.GetHashCode(), upstreamEntity.GetHashCode(), dataType);
            return toHash.GetHashCode();
        }
    }
}
