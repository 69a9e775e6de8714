using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;
using System;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface IGraphicsEntity : ITransformable
    {
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        String Name { get; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        void Delete();

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        bool Visible { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        int LineWeight { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        double Translucency { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        int Color { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        bool DepthTest { get; set; }

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        Boolean Is3D { get; }
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        Boolean Is2D { get; }


        /// <summary>
        /// Neither highlight member carries [Published], so scripted add-ons do not see them the
        /// way they see Color or Translucency. The translucency argument is an int, while the
        /// Translucency property is a double, so its values are not interchangeable with that
        /// property. The color argument has the same int type as Color and VertexColor.
        /// </summary>
        void Highlight(int color, int translucency);
        /// <summary>
        /// This is meant to be paired with Highlight; the interface takes no argument here, so it
        /// cannot restore a particular earlier color.
        /// </summary>
        void Unhighlight();

    }
}
