using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface ICircle3D: IGraphicsEntity
    {
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double Radius { get; set; }
    }
}
