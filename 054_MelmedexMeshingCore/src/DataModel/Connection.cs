using System;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Basically this class holds information about the connection between upstream and downstream and some additional
    /// information
    /// </summary>
    public class Connection : IEquatable<Connection>, System.IComparable<Connection>
    {
        /// <summary>
        /// These three fields feed Equals and GetHashCode, so changing them while the instance sits
        /// in a hash-based collection makes it unfindable there.
        /// </summary>
        public DataContainerReference container;
        public DataReference upstreamEntity;
        public string dataType;

        /// <summary>
        /// A Guid used to identify the connection
        /// </summary>
        public Guid connectionGuid;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container"></param>
        /// <param name="upstreamEntity"></param>
        /// <param name="dataType"></param>
        /// <param name="connectionGuid"></param>
        public Connection(DataContainerReference container, DataReference upstreamEntity, string dataType, Guid connectionGuid)
        {
            this.container = container;
            this.upstreamEntity = upstreamEntity;
            this.dataType = dataType;
            this.connectionGuid = connectionGuid;
        }

        /// <summary>
        /// Implements the IEquatable Interface
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(Connection other)
        {
            // A null argument, or a non-Connection passed through Equals(object), ends up here and
            // compares unequal.
            if (other == null)
            {
                return false;
            }
            // connectionGuid is left out, so connections differing only in Guid are equal;
            // upstreamEntity must be the same instance, not just an equal value.
            if ((container == other.container) && ReferenceEquals(upstreamEntity, other.upstreamEntity) && (dataType == other.dataType))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Implements the Equal() method for downstream entities and the method relies on 
        /// Equal() implemented for the containers (which works for Source Containers) which are related to this connection
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as Connection);
        }

        /// <summary>
        /// Referencing MSDN: If two objects are equal, 
        /// they must return the same hash code AND Equal() is true;  
        /// But the return the same hash code may not be true, if the Equal() implementation is false.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Throws if container or upstreamEntity is null. Concatenating the parts lets
            // different inputs collide, e.g. hashes 12 and 345 give the same string as 123 and 45,
            // which costs only speed.
            String hashingString = String.Format("{0}{1}{2}", container.GetHashCode(), upstreamEntity.GetHashCode(), dataType);
            return hashingString.GetHashCode();
        }

        /// <summary>
        /// Ensures Engineering Data is connected first, to ensure material sources are updated 
        /// before Geometry in particular.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(Connection other)
        {
            // If this is one engineering data but other is not,
            // this is first
            if (container.Name.Contains("Engineering Data"))
            {
                // Name tests are case-sensitive substring matches; two Engineering Data containers
                // are ordered by culture-sensitive String.CompareTo on their names.
                if (other.container.Name.Contains("Engineering Data"))
                    return container.Name.CompareTo(other.container.Name);
                else
                    return -1;
            }

            // If this is geometry but other is not,
            // this is first if other is not engineering data,
            // this is second if other is engineering data
            if (container.Name.Contains("Geometry"))
            {
                // Engineering Data always sorts ahead of Geometry.
                if (other.container.Name.Contains("Engineering Data"))
                {
                    return 1;
                }
                else
                {
                    if (other.container.Name.Contains("Geometry"))
                        return container.Name.CompareTo(other.container.Name);
                    else
                        return -1;
                }
            }

            // If this is neither engineering data nor geometry but other is engineering data or geometry, this is second
            if (other.container.Name.Contains("Engineering Data") || other.container.Name.Contains("Geometry"))
                return 1;
            else
                return 0;
        }
    }
}
