// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public abstract partial class DataTransferProvider
    {
        public const string PropertyKey_TransferDataObject = "TransferDataObject";

        /// <summary>The provider's entity type: the type of the data it transfers.</summary>
        public string TypeString { get { return EntityType; } }
    }
}
