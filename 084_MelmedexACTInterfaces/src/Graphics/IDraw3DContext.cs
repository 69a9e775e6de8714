using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.Graphics
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface IDraw3DContext : IDrawContext
    {
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void Close();

        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawPoints(IEnumerable<double> points);
        
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawPoints(IEnumerable<double> points, double size);
        
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawPolyline(IEnumerable<double> points, bool isClosed = false);
        
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawPolygon(IEnumerable<double> points, IEnumerable<double> normals);
        
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawCircle(IEnumerable<double> center, double radius, IEnumerable<double> normal);
        
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawDisc(IEnumerable<double> center, double radius, IEnumerable<double> normal);
        

        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawShell(IEnumerable<double> vertices, IEnumerable<double> normals, IEnumerable<int> faces);

        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void DrawShell(IEnumerable<double> vertices, IEnumerable<double> normals, IEnumerable<int> faces, IEnumerable<int> colors);
        
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        void SetTransformation(double[] transformation);
    }
}
