// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>Properties of a data object were set through the data model.</summary>
    public delegate void PropertiesModifiedHandler(DataObject obj, string[] propNames, string[] memberPaths,
        Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified);
}
