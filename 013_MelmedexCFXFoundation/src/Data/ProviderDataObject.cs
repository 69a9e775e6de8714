/*
 * Data object that exposes another data object, its source, under a derived name in the same
 * container. Two constructors derive the name through adjustName, and DataSource resolves the
 * stored reference through the container on every read. ICustomDuplicate is implemented with empty
 * virtual methods so that subclasses can hook into copying.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.CFX.Foundation.Utils;


namespace Melmedex.CFX.Foundation.Data
{
    // DataModel
    // -> DataObject
    //   -> ProviderDataObject  
    public class ProviderDataObject : DataObject, ICustomDuplicate
    {
        //Reference to the channel data source that the DataProvider is making available
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Hidden)]
        public DataReference DataSourceRef;


        /// <summary>
        /// sourceRef is dereferenced in the base-call argument, so a null source reference throws
        /// before the object is built.
        /// </summary>
        public ProviderDataObject(DataReference sourceRef, DataObjectContainer container)
            : base(adjustName(sourceRef.Name), container)
        {
            DataSourceRef = sourceRef;
        }

        public ProviderDataObject(string baseName, DataReference sourceRef, DataObjectContainer container)
            : base(adjustName(baseName), container)
        {
            DataSourceRef = sourceRef;
        }

        /// <summary>
        /// Uses the name unchanged and leaves DataSourceRef null, so DataSource throws until the
        /// reference is assigned.
        /// </summary>
        public ProviderDataObject(string p_name, DataObjectContainer p_container) : base(p_name, p_container)
        {
        }

        /// <summary>
        /// Replaces every occurrence of "Source" or appends a suffix: "Channel Source" gives
        /// "Channel Provider", and "Channel" gives "Channel Provider". Contains is case-sensitive,
        /// so "channel source" gives "channel source Provider".
        /// </summary>
        internal static string adjustName(string name)
        {
            if (name.Contains("Source"))
            {
                return name.Replace("Source", "Provider");
            }
            else
            {
                return name + " Provider";
            }
        }

        public DataObject DataSource
        {
            get
            {
                if (DataSourceRef == null)
                    throw new System.ApplicationException("DataSourceRef not set!");

                // Resolves through this object's own container, so the source is looked up there
                // on each access.
                return Container.GetDataObject(DataSourceRef);
            }
        }

        #region ICustomDuplicate Members

        public virtual void CopyInternals(IFullContext context,
                                          ICustomDuplicate source,
                                          Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap,
                                          string systemID)
        {
        }

        public virtual void PostDuplicate(IFullContext context,
                                          DataObjectContainer sourceContainer,
                                          Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap,
                                          string systemID)
        {
        }

        #endregion

    }
}
