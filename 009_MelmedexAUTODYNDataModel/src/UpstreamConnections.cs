/*
 * Holds one link record pairing a data reference with a type string and connection Guid, plus a
 * Processed flag that starts false.
 */
using System;

namespace Melmedex.AUTODYN.DataModel
{
    public sealed class UpstreamConnections
    {
        public Melmedex.Core.DataModel.DataReference Entity;
        public string Type;
        public Guid Connection;
        public Boolean Processed;

        /// <summary>
        /// Internal, so only code in this assembly can create records.
        /// </summary>
        internal UpstreamConnections(Melmedex.Core.DataModel.DataReference entity, string type, Guid connection)
        {
            this.Entity = entity;
            this.Type = type;
            this.Connection = connection;
            this.Processed = false;
        }
    }
}
