// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public abstract partial class AddinBase
    {
        /// <summary>The folder of the add-in's files in each system's directory of the project.</summary>
        public string AddinDirectoryName { get; set; }
    }
}
