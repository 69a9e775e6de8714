using Melmedex.Addins.Infrastructure.Interfaces;
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    /// <summary>
    /// Refers to the possible data types supported by the Melmedex (a.k.a. MAPDL) addin.
    /// </summary>
    public class MELMEDEXTransferDataArgs : ITransferDataArgs
    {
        private string dataType;

        /// <summary>
        /// Gets or sets the type of data the MELMEDEXTransferDataArgs is describing.
        /// </summary>
        public string DataType { get { return dataType; } set { dataType = value; } }

        /// <summary>
        /// Constructor for the transfer args.
        /// </summary>
        public MELMEDEXTransferDataArgs()
        {
        }
    }
}
