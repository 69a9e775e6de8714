using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface IGeometry3D : IGraphicsEntity
    {
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double VertexSize { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        bool DisplayVertex { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        bool DisplayEdge { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        bool DisplayFace { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        int VertexColor { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        int EdgeColor { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        int FaceColor { get; set; }
    }
}
