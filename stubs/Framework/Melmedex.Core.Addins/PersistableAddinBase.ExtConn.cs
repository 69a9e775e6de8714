// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>The add-in's folder in each system directory of the project.</summary>
        public string AddinDirectoryName { get; set; }
    }
}
