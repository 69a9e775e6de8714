// Stand-in of the host charting library (see README): written from the EngineeringData chart controller.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Graphics.Model
{
    /// <summary>What a graphics view shows: a grid of scenes (charts), each with its controller.</summary>
    public interface IGraphicsModel
    {
        event GraphicModelSetDirtyDelegate Dirty;
        DataReference Scene(IProtectedContext context, uint x, uint y);
        string Title { get; }
        void Touch();
        Pair<uint, uint> ViewportGridSize();
        /// <summary>The controller of the scene at that place of the grid (the first scene where none is given).</summary>
        IGraphicsController Controller(IProtectedContext context, uint x = 0, uint y = 0);
        void OnDetached();
    }
}
