// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Events
{
    public partial class ComponentsDeleteEventArgs
    {
        /// <summary>True when the components go with the deletion of their whole system.</summary>
        public bool IsDeletingSystem { get; set; }

        /// <summary>The schematic action the deletion belongs to (its undo and redo carry the same id).</summary>
        public ActionId ActionId { get; set; }
    }
}
