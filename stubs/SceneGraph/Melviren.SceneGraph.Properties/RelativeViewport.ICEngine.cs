// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Components;

namespace Melviren.SceneGraph.Properties
{
    public partial class XInfo { public float X; public SizeDefinition DefinedAs; public VerticalEdge DefinedFrom; public float AlignmentPoint; }
    public partial class YInfo { public float Y; public SizeDefinition DefinedAs; public HorizontalEdge DefinedFrom; public float AlignmentPoint; }
    public partial class WidthInfo { public float Width; public SizeDefinition DefinedAs; }
    public partial class HeightInfo { public float Height; public SizeDefinition DefinedAs; }

    public partial struct RelativeViewport
    {
        /// <summary>A place given relatively (fractions of the parent), each offset from the edge it names.</summary>
        public RelativeViewport(XInfo x, YInfo y, WidthInfo width, HeightInfo height) : this()
        {
            Width = width.Width;
            Height = height.Height;
            Left = x.DefinedFrom == VerticalEdge.Left ? x.X - x.AlignmentPoint * Width : 1f - x.X - (1f - x.AlignmentPoint) * Width;
            Bottom = y.DefinedFrom == HorizontalEdge.Bottom ? y.Y - y.AlignmentPoint * Height : 1f - y.Y - (1f - y.AlignmentPoint) * Height;
        }
    }
}
