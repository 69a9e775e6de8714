// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBProjectItem
    {
        /// <summary>The legacy application's tag of the item (its object id as text); empty where it has none.</summary>
        public string TagString { get; set; } = "";
    }
}
