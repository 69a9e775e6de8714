using System;


using Melmedex.ACT.Core.Math;


using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;

using Melmedex.ACT.Common;


using Melmedex.Core.Units;

namespace MechanicalTools
{
    /// <summary>
    /// OBRITEC section type Z.
    /// </summary>
    public interface IZShapedSection:IAAPBeamSection
    {
        /// <summary>
        /// Section height.
        /// </summary>
        Quantity Height { get; }            

        /// <summary>
        /// Array of 4 values:
        /// Thickness1,Thickness2,Thickness3,Thickness4
        /// </summary>
        Quantity[] Thickness { get; }

        /// <summary>
        /// Array of 6 values:
        /// Width1, Width2, Width3, Width4, Width5
        /// </summary>
        Quantity[] Width { get; }
    }   
}
