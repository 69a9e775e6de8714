// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBFile
    {
        /// <summary>The path as the legacy project wrote it.</summary>
        public string RawPath { get { return Path; } }
    }
}
