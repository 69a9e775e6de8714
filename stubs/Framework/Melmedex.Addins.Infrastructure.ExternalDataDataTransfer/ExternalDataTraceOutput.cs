// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>The trace output of an external data cell (the converted ECAD trace files): the file handed on and the input files it was made from.</summary>
    [DataEntity("ExternalDataTraceOutput")]
    public partial class ExternalDataTraceOutput : DataObject
    {
        public ExternalDataTraceOutput(string name, DataObjectContainer container) : base(name, container) { InputFiles = new List<DataReference>(); }

        public DataReference TransferFile;
        public List<DataReference> InputFiles;
    }
}
