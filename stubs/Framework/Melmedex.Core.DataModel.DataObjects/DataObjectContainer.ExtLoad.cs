// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>Tells the container's listeners that its files were refreshed.</summary>
        public event EventHandler FilesRefreshed;

        public void SignalFilesRefreshed()
        {
            var handler = FilesRefreshed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
