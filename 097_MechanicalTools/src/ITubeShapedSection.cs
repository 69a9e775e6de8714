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
    /// OBRITEC section type Tube.
    /// </summary>
    public interface ITubeShapedSection:IAAPBeamSection
    {        
        /// <summary>
        /// Section inner radius.
        /// </summary>
        Quantity InnerRadius { get; }
        
        /// <summary>
        /// Section outer radius.
        /// </summary>
        Quantity OuterRadius { get; }
    }
}
