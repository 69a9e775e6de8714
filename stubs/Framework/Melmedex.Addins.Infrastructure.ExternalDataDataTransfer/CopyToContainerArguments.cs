// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>Where a copied external data object puts its files.</summary>
    public partial class CopyToContainerArguments
    {
        public CopyToContainerArguments(string targetDirectory) { TargetDirectory = targetDirectory; }

        public string TargetDirectory { get; private set; }
    }
}
