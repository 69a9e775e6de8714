// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>A view model that answers drags over and drops on its view's nodes.</summary>
    public interface IViewModelEvents
    {
        bool OnDragEnter(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse);

        void OnDragMove(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse);

        void OnDragDrop(DragEventArgs args, View view, TreeNodeInfo nodeAtMouse);
    }
}
