// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>The add-in's files of the project's global folders that a design point directory keeps.</summary>
        public virtual IEnumerable<string> GetGlobalFilesToRetain(IQueryContext context, string designPointDirectoryName,
            IEnumerable<DataContainerReference> forContainers)
        {
            return new string[0];
        }
    }
}
