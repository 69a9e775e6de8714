using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface ICone3D: IGraphicsEntity
    {
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double Length { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double TopRadius { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double BottomRadius { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        bool Closed { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        int Samples { get; set; }
    }
}
