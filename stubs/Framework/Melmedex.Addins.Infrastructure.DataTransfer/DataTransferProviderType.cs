// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>The entity type name under which a container's transfer providers are found.</summary>
    public static partial class DataTransferProviderType
    {
        public const string ReferenceType = "DataTransferProviderType";
    }
}
