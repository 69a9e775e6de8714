// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>The edits a table model may offer on a row or column (asked by <c>IsOperationSupported</c>).</summary>
    public enum TableModelOptions
    {
        Create,
        DeleteColumn,
        CanDeleteKey, CanFillSeries, CanFillValues, CanUseClipboardPaste
    }
}
