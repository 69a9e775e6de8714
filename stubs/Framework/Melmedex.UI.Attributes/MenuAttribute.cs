// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    /// <summary>Makes a GUI operation a menu of the main menu bar, the container of the operations whose MenuEntry names it.</summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public partial class MenuAttribute : System.Attribute
    {
        public double Priority { get; set; }
    }
}
