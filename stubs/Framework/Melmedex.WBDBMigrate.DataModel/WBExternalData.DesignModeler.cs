// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBExternalData
    {
        /// <summary>The data as the legacy project holds it (an XML node for the Geometry add-in's settings).</summary>
        public object ExternalObject { get; set; }
    }
}
