// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A data object that hands its data to downstream containers through a connection key.</summary>
    public interface ITransferData
    {
        Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args);
        DataReference RetrieveData(IFullContext context, Guid connectionKey);
        void ReleaseDataConnection(IFullContext context, Guid connectionKey);
    }
}
