using System;


using Melmedex.ACT.Core.Data;
using Melmedex.ACT.Core.DataObjects;
using Melmedex.ACT.Core.Math;

using Melmedex.ACT.Core.Internal.Mechanical;

using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Analysis;
using Melmedex.ACT.Core.Geometry;

using Melmedex.ACT.Common;
using Melmedex.ACT.Common.Graphics;
using Melmedex.ACT.Math;

using Melmedex.ACT.Automation.Interfaces.Mechanical;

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
