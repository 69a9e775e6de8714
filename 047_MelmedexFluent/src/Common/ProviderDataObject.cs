using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Fluent.Common
{
    /// <summary>
    /// DataObject that serves as the base object for provider data objects. This class will eventually be
    /// migrated down to the Melmedex.ProjectSchematic layer.
    /// </summary>
    [DataEntity(BaseEntityName)]
    public class ProviderDataObject : DataObject
    {
        //The base name of this DataObject type to be registered with the DataModel service and used
        //to match the DataObject type for evaluation.
        public const string BaseEntityName = "ProviderDataObject";

        /// <summary>
        /// Constructor used if the source that is attached to this ProvidingContainer is known.
        /// </summary>
        /// <param name="sourceRef">DataReference of the SourceDataObject.</param>
        /// <param name="container">
        /// DataContainer specifying the DataModel, Container, and data type of this DataObject
        /// </param>
        public ProviderDataObject(DataReference sourceRef, DataObjectContainer container) :
            this(sourceRef.Name, sourceRef, container)
        {
        }

        /// <summary>
        /// The name is always passed through adjustName, so a name already containing "Provider" is
        /// extended again.
        /// </summary>
        public ProviderDataObject(string baseName, DataReference sourceRef, DataObjectContainer container) :
            base(adjustName(baseName), container)
        {
            DataSourceRef = sourceRef;
        }

        public ProviderDataObject(string name, DataObjectContainer container) : this(name, null, container)
        {
        }

        /// <summary>
        /// DataReference to the DataObject that this provider is providing for.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly)]
        public DataReference DataSourceRef { get; set; }

        /// <summary>
        /// DataObject that this object provides for.
        /// </summary>
        public DataObject DataSource
        {
            get
            {
                if (DataSourceRef != null)
                {
                    // With a stored reference, the object is looked up directly and is not
                    // re-derived.
                    return Container.GetDataObject(DataSourceRef.DataIdentifier.GetTypeNamePair());
                }
                DataObject source = null;
                // Otherwise the first source in the container is taken and its reference is
                // cached, so later reads stick to it even if more sources appear.
                var sources = Container.GetDataObjectsByType<SourceDataObject>();
                if (sources.Count > 0)
                {
                    source = sources[0];
                }
                if (source != null)
                {
                    DataSourceRef = source.GetDataReference();
                }
                return source;
            }
        }

        /// <summary>
        /// Throws on a null name. Example: "MeshSource" becomes "MeshProvider"; "Mesh" becomes
        /// "MeshProvider".
        /// </summary>
        internal static string adjustName(string name)
        {
            if(name.Contains("Source"))
            {
                return name.Replace("Source", "Provider");
            }
            return name + "Provider";
        }
    }
}
