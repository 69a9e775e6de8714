// Stand-in of the host framework (see README): plain working replacement, written from its callers (096).
namespace Melmedex.UI.Toolkit
{
    /// <summary>How a file dialog behaves (a save dialog may ask before overwriting).</summary>
    public enum FileDialogInteractionMode
    {
        None,
        OverwritePrompt
    }
}
