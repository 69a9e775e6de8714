// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class VisibilityAttribute
    {
        public VisibilityAttribute() { }
        /// <summary>Shows in the schematic view.</summary>
        public bool Schematic { get; set; }
        /// <summary>Shows in the project view.</summary>
        public bool Project { get; set; }
        /// <summary>Shows in the design point view.</summary>
        public bool DesignPoint { get; set; }
        /// <summary>Shows in the data view.</summary>
        public bool Data { get; set; }
    }
}
