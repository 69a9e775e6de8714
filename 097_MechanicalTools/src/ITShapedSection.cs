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
    /// OBRITEC section type T.
    /// </summary>
    public interface ITShapedSection:IAAPBeamSection
    {        
        /// <summary>
        /// Section height.
        /// </summary>
        Quantity Height { get; }
        
        /// <summary>
        /// Section width.
        /// </summary>
        Quantity Width { get; }

        /// <summary>
        /// Array of 4 values:
        /// Thickness1,Thickness2,Thickness3,Thickness4
        /// </summary>
        Quantity[] Thickness { get; }
    }
}
