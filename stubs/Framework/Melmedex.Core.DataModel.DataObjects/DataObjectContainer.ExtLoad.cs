// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The container's name: the stand-in names a container by its type.</summary>
        public string Name { get { return Type; } }

        /// <summary>Tells the container's listeners that its files were refreshed.</summary>
        public event EventHandler FilesRefreshed;

        public void SignalFilesRefreshed()
        {
            var handler = FilesRefreshed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
