// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>The files of the add-in's cells a design point's duplication need not copy.</summary>
        public virtual IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, GetFilesToSkipArgs args)
        {
            return GetFilesToSkipForDesignPointDuplication(context, args.SourceRootDirectory);
        }
    }
}
