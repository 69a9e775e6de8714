// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Events
{
    public partial class UpdateEventArgs
    {
        /// <summary>The update action this event belongs to.</summary>
        public ActionId ActionId { get; set; }
    }
}
