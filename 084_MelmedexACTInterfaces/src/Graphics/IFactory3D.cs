using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.Graphics
{
    /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
    /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
    [Published]
    [PublishedApplication("Mechanical")]
    [PublishedApplication("DesignModeler")]
    public interface IFactory3D
    {
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        IShell3D CreateShell();
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IShell3D CreateShell(IEnumerable<double> vertices, IEnumerable<double> normals, IEnumerable<int> connectivity);
        
        /// <ACTtracking ProductName="Mechanical" Since="18.0"/>
        /// <ACTtracking ProductName="DesignModeler" Since="18.0"/>
        [Published]
        IShell3D CreateShell(IEnumerable<double> vertices, IEnumerable<double> normals, IEnumerable<int> connectivity, IEnumerable<int> colors);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IShell3D CreateShell(IGeoTessellation geoTessellation, IEnumerable<int> colors = null);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IQuad3D CreateQuad(double x, double y);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IBox3D CreateBox(double x, double y, double z);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ICircle3D CreateCircle(double radius);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IDisc3D CreateDisc(double radius);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ISphere3D CreateSphere(double radius);

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IPoint3D CreatePoint();
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IPoint3D CreatePoint(IWorldPoint point, double size);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IPoint3D CreatePoint(IEnumerable<IWorldPoint> points, double size);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IPolyline<IWorldPoint> CreatePolyline();
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IPolyline<IWorldPoint> CreatePolyline(IEnumerable<IWorldPoint> points);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ICone3D CreateCone(double length, double bottomRadius);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ICone3D CreateCone(double length, double bottomRadius, double topRadius);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ICone3D CreateCylinder(double length, double radius);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IArrow3D CreateArrow(double length);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IArrow3D CreateArrow(double bodyLength, double headLength, double bodyRadius, double headRadius); 
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        ITriad3D CreateTriad(double length);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        INodeBox3D CreateNodeBox(INode node);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        INodeBox3D CreateNodeBox(INode node, double size);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        INodeBox3D CreateNodeBox(IEnumerable<INode> nodes);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        INodeBox3D CreateNodeBox(IEnumerable<INode> nodes, double size);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IMesh3D CreateMesh(IMeshData mesh);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IMesh3D CreateMesh(IMeshRegion region);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IMesh3D CreateMesh(IElement element);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IMesh3D CreateMesh(IEnumerable<IElement> elements);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        [Published]
        IGeometry3D CreateGeometry(IGeoEntity geometry);
        
        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        IGraphicsEntity CreateGeometry(IGeoData geometry);

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        IMesh3D CreateNodalContour(IMeshData mesh, Func<int, double> getNodalValue, string quantityName, string unitName);

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        IMesh3D CreateLinearNodalContour(IMeshData mesh, Func<int, double> getNodalValue, string quantityName, string unitName);

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        IMesh3D CreateElementalContour(IMeshData mesh, Func<int, double> getElementValue, string quantityName, string unitName);

        /// <ACTtracking ProductName="Mechanical" Since="17.2"/>
        /// <ACTtracking ProductName="DesignModeler" Since="17.2"/>
        IMesh3D CreateElementNodalContour(IMeshData mesh, Func<int, int, double> getElemNodeValue, string quantityName, string unitName);
    }
}
