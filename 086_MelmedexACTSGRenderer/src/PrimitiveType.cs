/*
 * Lists the primitive kinds a render pass can draw, with values numbered implicitly in declaration
 * order.
 */
namespace Melmedex.ACT.SGRenderer
{
    /// <summary>
    /// Primitive types supported by render passes.
    /// </summary>
    public enum PrimitiveType
    {
        /// <summary>
        /// Points is 0 and each later member adds one, so inserting or reordering members changes
        /// their integer values.
        /// </summary>
        PrimitiveTypePoints,
        PrimitiveTypeLineStrip,
        PrimitiveTypeLineLoop,
        PrimitiveTypeLines,
        PrimitiveTypeTriangleStrip,
        PrimitiveTypeTriangleFan,
        PrimitiveTypeTriangles,
        PrimitiveTypeQuadStrip,
        PrimitiveTypeQuads,
        PrimitiveTypePolygon,
        PrimitiveTypeTri6,
        PrimitiveTypeQuad8
    };
}
