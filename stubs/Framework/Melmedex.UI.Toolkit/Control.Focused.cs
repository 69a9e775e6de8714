// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.UI.Toolkit
{
    public partial class Control
    {
        /// <summary>Whether the control has the keyboard focus (none has in the start, which has no keyboard).</summary>
        public bool Focused { get; set; }
    }
}
