/*
 * Exposes a data object whose read-only PostStateFile property passes through the PostStateFile of
 * its DataSource when that source is a CFDResultsSource, and yields null otherwise.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.CFDPost.Data
{
    [DataEntity("CFDAnalysis", Usage = SpecUsage.ExposedCreating, Exposure=(ExposureLevel.Advanced) )]
    public class CFDResultsProvider : ProviderDataObject
    {
        public CFDResultsProvider(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef, container)
        {
        }

        public CFDResultsProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        [Spec(Access = SpecAccess.WriteDisplay, IsPersistent = false)]
        public DataReference PostStateFile
        {
            get
            {
                // The as cast gives null instead of throwing when DataSource is null or of another
                // type, so both cases reach the null return below.
                CFDResultsSource resultsSource = DataSource as CFDResultsSource;
                if (resultsSource != null)
                {
                    return resultsSource.PostStateFile;
                }
                return null;
            }
        }
    }
}
