// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>The scope of a GUI action a suspended command resumes in.</summary>
    public enum GuiActionScope
    {
        DXAction_Default,
        DXAction_ResultsGeneration
    }
}
