using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// ITransferDataArgs implementation for FEM mesh data transfer.
    /// </summary>
    public class FEMMeshTransferDataArgs : ITransferDataArgs
    {
        /// <summary>
        /// DataType is a free-form string kept separately from the typed mesh kind; neither field
        /// is validated or defaulted here.
        /// </summary>
        private string dataType;
        /// <summary>
        /// Defaults to the enum's zero value until set, so an unset args object still reports a
        /// mesh kind.
        /// </summary>
        private FEMMeshTransferDataType femDataType;

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public string DataType
        { get { return dataType; } set { dataType = value; } }

        /// <summary>
        /// Gets or sets the type of the FEM data.
        /// </summary>
        /// <value>The type of the FEM data.</value>
        public FEMMeshTransferDataType FEMDataType
        { get { return femDataType; } set { femDataType = value; } }
    }
}
