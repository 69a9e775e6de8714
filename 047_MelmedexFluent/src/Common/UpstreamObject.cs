using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.Fluent.Common
{
    /// <summary>
    /// One link to an upstream object, kept persistent so the connection key survives reload.
    /// </summary>
    [DataEntity(EntityName, Exposure = ExposureLevel.Internal)]
    public class UpstreamObject
    {
        public const string EntityName = "UpstreamObject";

        [Spec(IsPersistent = true)]
        public DataReference UpstreamObjectReference;

        //The key used when calling AcquireDataConnection
        [Spec(IsPersistent = true)]
        public Guid guid;

        /// <summary>
        /// The upstream data type connected to. This value can differ from the actual data source name
        /// if the data type exists for multiple sources (ex. FluentMeshSource and GmeshSource both have
        /// a type of FluentMesh).
        /// </summary>
        [Spec(IsPersistent = true)]
        public string ConnectionType;

        [Spec(IsPersistent = true)]
        public DataReference FileReference;

        [Spec(IsPersistent = true)]
        public Dictionary<string, DataReference> InputEntities;

        public UpstreamObject()
        {
            UpstreamObjectReference = null;
            // Guid.Empty marks "no connection acquired yet"; UpdateUpstreamConnection acquires one
            // again for any entry still holding it.
            guid = Guid.Empty;
            ConnectionType = null;
            FileReference = null;
            InputEntities = new Dictionary<string, DataReference>();
        }

        /// <summary>
        /// Null when no file is linked; otherwise reads the registered file's Location property.
        /// </summary>
        public string GetFilePath(IFullContext context)
        {
            if (FileReference != null)
            {
                return (String)GetEntityPropertyQuery.InvokeAndWait(context, FileReference, "Location");
            }
            return null;
        }
    }
}
