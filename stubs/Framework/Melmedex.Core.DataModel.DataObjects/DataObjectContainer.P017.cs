// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The read lock of the container, taken for a command's context.</summary>
        public IDisposable LockForReads(IProtectedContext context) { return LockForReads(); }
    }
}
