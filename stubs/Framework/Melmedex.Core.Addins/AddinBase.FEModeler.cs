// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public abstract partial class AddinBase
    {
        /// <summary>The add-in's folder under Addins/, where its files are installed.</summary>
        public string AddinDirectoryName { get; set; }
    }
}
