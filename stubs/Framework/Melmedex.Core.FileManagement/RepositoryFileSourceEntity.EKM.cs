// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    public partial class RepositoryFileSourceEntity
    {
        /// <summary>When the repository file was last modified, as the local copy has it.</summary>
        public DateTime LastModifiedTime { get { return LastModified; } set { LastModified = value; } }
    }
}
