// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBProjectItem
    {
        /// <summary>The legacy application that owned the item.</summary>
        public string AssociatedApplet { get; set; }
        public string Type { get; set; }
        public WBProjectItem Parent { get; set; }
        public WBExternalDataSet ExternalData { get; } = new WBExternalDataSet();
    }
}
