/*
 * Lists the primitive topologies a tessellation can use.
 */
namespace Melmedex.ACT.Core.Graphics.Primitives
{
	public enum TessellationType
	{
		Points,
		Strip,
		LineLoop,
		Lines,
		TriangleStrip,
		TriangleFan,
		Triangles,
		QuadStrip,
		Quads,
		Polygon,
		Tri6,
		Quad8
	}
}
