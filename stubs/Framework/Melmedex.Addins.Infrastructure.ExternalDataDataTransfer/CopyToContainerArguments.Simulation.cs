// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    public partial class CopyToContainerArguments
    {
        /// <summary>The add-in's working directory in the destination container's system (the target directory).</summary>
        public string DestinationAddinWorkingDirectory { get { return TargetDirectory; } }
    }
}
