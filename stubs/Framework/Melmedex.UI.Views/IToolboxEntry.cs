// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>An entry of the toolbox: its text, its group and what it stands for (Tag).</summary>
    public partial interface IToolboxEntry
    {
        string Text { get; }
        string Group { get; }
        object Tag { get; }
    }
}
