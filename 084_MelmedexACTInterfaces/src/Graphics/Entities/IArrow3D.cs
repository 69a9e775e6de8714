using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface IArrow3D : IGraphicsEntity
    {
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double BodyLength { get; set; }
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double HeadLength { get; set; }
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double BodyRadius { get; set; }
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double HeadRadius { get; set; }
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double Length { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ICone3D Body { get; }
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ICone3D Head { get; }
    }
}
