using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Graphics
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface IDraw2DContext : IDrawContext
    {
        /// <ACTtracking ProductName="Mechanical" Since="18.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.2"/>
        [Published]
        void DrawText2D (int x, int y, string text);

        /// <ACTtracking ProductName="Mechanical" Since="18.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.2"/>
        [Published]
        void MoveTo2D (int x, int y);

        /// <ACTtracking ProductName="Mechanical" Since="18.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.2"/>
        [Published]
        void LineTo2D (int x, int y);

        /// <ACTtracking ProductName="Mechanical" Since="18.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.2"/>
        [Published]
        void DrawText2D (IPoint point, string text);

        /// <ACTtracking ProductName="Mechanical" Since="18.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.2"/>
        [Published]
        void MoveTo2D (IPoint point); 

        /// <ACTtracking ProductName="Mechanical" Since="18.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.2"/>
        [Published]
        void LineTo2D (IPoint point);

        /// <ACTtracking ProductName="Mechanical" Since="18.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.2"/>
        [Published]
        void Clear();
    }
}
