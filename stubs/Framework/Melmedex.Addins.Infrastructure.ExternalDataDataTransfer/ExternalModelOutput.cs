// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>The output of an external model cell (the converted FE model files): the file handed on and the input files it was made from.</summary>
    [DataEntity("ExternalModelOutput")]
    public partial class ExternalModelOutput : DataObject, Melmedex.Addins.Infrastructure.Interfaces.ICleanable
    {
        public ExternalModelOutput(string name, DataObjectContainer container) : base(name, container) { InputFiles = new List<DataReference>(); }

        public DataReference TransferFile;
        public List<DataReference> InputFiles;

        /// <summary>Drops the output: no file is handed on any more.</summary>
        public void Clean()
        {
            TransferFile = null;
            InputFiles.Clear();
        }
    }
}
