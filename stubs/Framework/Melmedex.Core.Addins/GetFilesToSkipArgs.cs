// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Addins
{
    /// <summary>What a design point's duplication knows when it asks an add-in for files it need not copy.</summary>
    public class GetFilesToSkipArgs
    {
        public string SourceRootDirectory { get; set; }

        /// <summary>The cells no changed parameter reaches; null when unknown.</summary>
        public ICollection<DataContainerReference> ContainersNotAffectedByAnyChangedParameter { get; set; }
    }
}
