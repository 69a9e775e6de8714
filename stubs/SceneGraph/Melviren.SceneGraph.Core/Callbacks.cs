// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Properties;

namespace Melviren.SceneGraph.Core
{
    /// <summary>Told of the item under the pointer for a context menu.</summary>
    public interface IContextCallback
    {
        void ContextChange(string p_nodePath, INode p_modelNode, bool p_hasSubordinate, ulong p_subordinate, bool p_hasContext, ulong p_context, bool p_hasLocation, Vector3 p_location, bool p_hasScreenPos, Pos p_screenPos);
        void ContextClear();
    }

    /// <summary>Told of the selection's changes.</summary>
    public interface IUICallback
    {
        void SelectionAdd(string p_nodePath, INode p_modelNode, bool p_hasSubordinate, ulong p_subordinate, bool p_hasContext, ulong p_context, bool p_hasLocation, Vector3 p_location, bool p_hasScreenPos, Pos p_screenPos);
        void SelectionRem(string p_nodePath, INode p_modelNode, bool p_hasSubordinate, ulong p_subordinate, bool p_hasContext, ulong p_context, bool p_hasLocation, Vector3 p_location, bool p_hasScreenPos, Pos p_screenPos);
        void SelectionClear();
        void SelectionBlockBegin();
        void SelectionBlockEnd();
        bool OnShowContextMenu(Pos p_pos);
    }
}
