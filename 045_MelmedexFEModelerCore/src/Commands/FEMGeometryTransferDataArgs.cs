using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// ITransferDataArgs implementation for FEM geometry data transfer.
    /// </summary>
    public class FEMGeometryTransferDataArgs : ITransferDataArgs
    {
        /// <summary>
        /// DataType is a free-form string kept separately from the typed geometry kind; neither
        /// field is validated or defaulted here.
        /// </summary>
        private string dataType;
        /// <summary>
        /// Defaults to the enum's zero value until set, so an unset args object still reports a
        /// geometry kind.
        /// </summary>
        private FEMGeometryTransferDataType femDataType;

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
        public FEMGeometryTransferDataType FEMDataType
        { get { return femDataType; } set { femDataType = value; } }
    }
}
