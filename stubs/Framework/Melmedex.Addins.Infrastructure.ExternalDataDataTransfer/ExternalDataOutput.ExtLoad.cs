// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    public partial class ExternalDataOutput
    {
        /// <summary>The file handed on downstream.</summary>
        public DataReference TransferFile;

        /// <summary>The data files the transfer file was made from.</summary>
        public List<DataReference> InputFiles = new List<DataReference>();
    }
}
