// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>The text of the system's header in the schematic: its display text.</summary>
        public string HeaderText { get { return DisplayText; } }
    }
}
