// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class FilePathSpec
    {
        /// <summary>The file dialog's filter of the path ("Text|*.txt|All|*.*").</summary>
        public string ExtensionFilter { get; set; }
    }
}
