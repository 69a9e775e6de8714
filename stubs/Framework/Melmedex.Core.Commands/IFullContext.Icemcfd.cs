// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        /// <summary>Lets other threads lock the container until the result is disposed.</summary>
        IDisposable SuspendContainerLock(DataContainerReference container);
    }
}
