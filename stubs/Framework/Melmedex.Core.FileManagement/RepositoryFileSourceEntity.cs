// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement
{
    /// <summary>A file of the project that was imported from a repository, with where it comes from.</summary>
    [DataEntity("RepositoryFileSource")]
    public partial class RepositoryFileSourceEntity : DataObject
    {
        /// <summary>The name repository handlers and browsers are registered under.</summary>
        public const string RepositoryRegistrationName = "Repository";

        public RepositoryFileSourceEntity(RepositoryFileInfo info, DateTime lastModified, string filePath, DataObjectContainer container)
            : base("RepositoryFileSource", container)
        {
            Info = info;
            LastModified = lastModified;
            FilePath = filePath;
        }

        public RepositoryFileInfo Info { get; private set; }

        [Spec]
        public DateTime LastModified;

        [Spec]
        public string FilePath;

        public static RepositoryFileInfo GetRepositoryFileInfo(IQueryContext context, DataReference entity)
        {
            return ((RepositoryFileSourceEntity)context.Project.GetDataObject(entity)).Info;
        }
    }
}
