using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Mesh
{
    /// <summary>
    /// Enumeration describing all supported mesh element type for the mesh API.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public enum ElementTypeEnum
    {
        /// <summary>
        /// Unknown element type
        /// </summary>
        [PublishedAttribute]
        kUnknown = -1,
        /// <summary>
        /// A 0D element (Point)
        /// </summary>
        [PublishedAttribute]
        kPoint0 = 0,
        /// <summary>
        /// A linear 1D element (Line)
        /// </summary>
        [PublishedAttribute]
        kLine2 = 1,
        /// <summary>
        /// A quadratic 1D element (Line)
        /// </summary>
        [PublishedAttribute]
        kLine3 = 2,
        /// <summary>
        /// A 1D beam element (Beam)
        /// </summary>
        [PublishedAttribute]
        kBeam3 = 3,
        /// <summary>
        /// A 1D beam element (Beam)
        /// </summary>
        [PublishedAttribute]
        kBeam4 = 4,
        /// <summary>
        /// A linear 2D element (Triangle)
        /// </summary>
        [PublishedAttribute]
        kTri3 = 5,
        /// <summary>
        /// A quadratic 2D element (Triangle)
        /// </summary>
        [PublishedAttribute]
        kTri6 = 6,
        // 096 files its quadratic triangle shells under this name.
        QuadTri6 = kTri6,
        /// <summary>
        /// A linear 2D element (Quadrangle)
        /// </summary>
        [PublishedAttribute]
        kQuad4 = 7,
        /// <summary>
        /// A quadratic 2D element (Quadrangle)
        /// </summary>
        [PublishedAttribute]
        kQuad8 = 8,
        /// <summary>
        /// A linear 3D element (Tetrahedron)
        /// </summary>
        [PublishedAttribute]
        kTet4 = 9,
        /// <summary>
        /// A quadratic 3D element (Tetrahedron)
        /// </summary>
        [PublishedAttribute]
        kTet10 = 10,
        /// <summary>
        /// A linear 3D element (Hexahedron)
        /// </summary>
        [PublishedAttribute]
        kHex8 = 11,
        /// <summary>
        /// A quadratic 3D element (Hexahedron)
        /// </summary>
        [PublishedAttribute]
        kHex20 = 12,
        /// <summary>
        /// A linear 3D element (Wedge)
        /// </summary>
        [PublishedAttribute]
        kWedge6 = 13,
        /// <summary>
        /// A quadratic 3D element (Wedge)
        /// </summary>
        [PublishedAttribute]
        kWedge15 = 14,
        /// <summary>
        /// A linear 3D element (Pyramid)
        /// </summary>
        [PublishedAttribute]
        kPyramid5 = 15,
        /// <summary>
        /// A quadratic 3D element (Pyramid)
        /// </summary>
        [PublishedAttribute]
        kPyramid13 = 16,
        Hex20Large,
        Pyra13Large,
        QuadTri6Large,
        SOLID185,
        Tet10Large,
        Tet10Lme,
        Tet10LmeLarge,
        Wedge15Large,
    }
}
