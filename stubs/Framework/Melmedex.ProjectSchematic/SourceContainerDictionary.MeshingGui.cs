// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Collections;

namespace Melmedex.ProjectSchematic
{
    public partial class SourceContainerDictionary
    {
        /// <summary>The sources, read-only.</summary>
        public static implicit operator ReadOnlyDictionary<string, List<DataContainerReference>>(SourceContainerDictionary sources)
        {
            return sources == null ? null : new ReadOnlyDictionary<string, List<DataContainerReference>>(sources);
        }
    }
}
