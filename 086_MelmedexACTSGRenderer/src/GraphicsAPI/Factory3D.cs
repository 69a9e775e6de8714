/*
 * Builds renderable 3D entities bound to a single GraphicsCollection. Most of the working creators
 * follow one pattern: construct the entity with the shared collection and the shape parameters,
 * call Attach, and return it through its interface type. Several creators place the shape at the
 * origin by passing a zero vector. Cones, pointed cones and cylinders all come from one Cone3D
 * type and differ only in their two radii. Every contour creator uses Contour3D and differs only
 * in the result location and in which value callback is set.
 */
using Melmedex.ACT.Core.Graphics;
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.SGRenderer.Utilities;
using System.Collections.Generic;
using EntityType = Melviren.SceneGraph.Components.EntityType;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
	/// <summary>
	/// Factory exposed through GraphicsCollection.Factory3D; every entity it builds receives the
	/// same collection that was passed to the constructor.
	/// </summary>
	public class Factory3D : IFactory3D
	{
		/// <summary>
		/// The collection every created entity is bound to; it is set once in the constructor and
		/// never replaced.
		/// </summary>
		private readonly GraphicsCollection _collection;

		public Factory3D(GraphicsCollection collection)
		{
			_collection = collection;
		}
		public IShell3D CreateShell()
		{
			throw new System.NotImplementedException();
		}

		public IShell3D CreateShell(IEnumerable<double> vertices, IEnumerable<double> normals, IEnumerable<int> connectivity)
		{
			throw new System.NotImplementedException();
		}

		public IShell3D CreateShell(IEnumerable<double> vertices, IEnumerable<double> normals, IEnumerable<int> connectivity, IEnumerable<int> colors)
		{
			throw new System.NotImplementedException();
		}

		public IShell3D CreateShell(IGeoTessellation geoTessellation, IEnumerable<int> colors = null)
		{
			throw new System.NotImplementedException();
		}

		public IQuad3D CreateQuad(double x, double y)
		{
			// Attach ties the new quad to _collection before the caller sees it, and the other
			// creators repeat the same construct, attach, return order; x and y are passed through
			// unchanged.
			var quad = new Quad3D(_collection, new Vector3D(0, 0, 0), x, y);
			quad.Attach();
			return quad;
		}

		public IBox3D CreateBox(double x, double y, double z)
		{
			var box = new Box3D(_collection, x, y, z);
			box.Attach();
			return box;
		}

		public ICircle3D CreateCircle(double radius)
		{
			// Circle and disc both start at the origin and pass the same fixed 16 as their last
			// constructor argument.
			var circle = new Circle3D(_collection, new Vector3D(0, 0, 0), radius, 16);
			circle.Attach();
			return circle;
		}
		public IDisc3D CreateDisc(double radius)
		{
			var disc = new Disc3D(_collection, new Vector3D(0, 0, 0), radius, 16);
			disc.Attach();
			return disc;
		}

		public ISphere3D CreateSphere(double radius)
		{
			// The sphere is built without a position vector, unlike the circle and disc, and uses
			// the same trailing 16.
			var sphere = new Sphere3D(_collection, radius, 16);
			sphere.Attach();
			return sphere;
		}

		public IPoint3D CreatePoint()
		{
			throw new System.NotImplementedException();
		}

		public IPoint3D CreatePoint(IWorldPoint point, double size)
		{
			throw new System.NotImplementedException();
		}

		public IPoint3D CreatePoint(IEnumerable<IWorldPoint> points, double size)
		{
			throw new System.NotImplementedException();
		}

		public IPolyline<IWorldPoint> CreatePolyline()
		{
			throw new System.NotImplementedException();
		}

		public IPolyline<IWorldPoint> CreatePolyline(IEnumerable<IWorldPoint> points)
		{
			throw new System.NotImplementedException();
		}
		public ICone3D CreateCone(double length, double bottomRadius)
		{
			// Passing 0 as the top radius makes the general cone pointed; for example,
			// CreateCone(2, 0.5) builds Cone3D(length 2, bottom 0.5, top 0).
			var cone = new Cone3D(_collection, length, bottomRadius, 0);
			cone.Attach();
			return cone;
		}
		public ICone3D CreateCone(double length, double bottomRadius, double topRadius)
		{
			// The general form with independent bottom and top radii that the other two
			// cone-shaped creators specialise.
			var cone = new Cone3D(_collection, length, bottomRadius, topRadius);
			cone.Attach();
			return cone;
		}

		/// <summary>
		/// A cylinder is a cone whose bottom and top radii are equal, so CreateCylinder(3, 1)
		/// yields Cone3D(3, 1, 1) and returns it as an ICone3D.
		/// </summary>
		public ICone3D CreateCylinder(double length, double radius)
		{
			var cone = new Cone3D(_collection, length, radius,radius);
			cone.Attach();
			return cone;
		}

		public IArrow3D CreateArrow(double length)
		{
			// This single-length arrow starts at the origin; the four-argument overload below lets
			// the caller set the body and head sizes separately.
			var arrow = new Arrow3D(_collection, new Vector3D(0, 0, 0), length);
			arrow.Attach();
			return arrow;
		}

		public IArrow3D CreateArrow(double bodyLength, double headLength, double bodyRadius, double headRadius)
		{
			var arrow = new Arrow3D(_collection, new Vector3D(0, 0, 0), bodyLength, headLength, bodyRadius, headRadius);
			arrow.Attach();
			return arrow;
		}

		public ITriad3D CreateTriad(double length)
		{
			throw new System.NotImplementedException();
		}

		public INodeBox3D CreateNodeBox(INode node)
		{
			throw new System.NotImplementedException();
		}

		public INodeBox3D CreateNodeBox(INode node, double size)
		{
			throw new System.NotImplementedException();
		}

		public INodeBox3D CreateNodeBox(IEnumerable<INode> nodes)
		{
			throw new System.NotImplementedException();
		}

		public INodeBox3D CreateNodeBox(IEnumerable<INode> nodes, double size)
		{
			throw new System.NotImplementedException();
		}

		public IMesh3D CreateMesh(IMeshData mesh)
		{
			var meshEntity = new Mesh3D(_collection, mesh);
			meshEntity.Attach();
			return meshEntity;
		}
		public IMesh3D CreateNodalContour(IMeshData mesh, System.Func<int, double> getNodalValue, string quantityName, string unitName)
		{
			// Nodal contour: the single-index callback supplies one value per node id, the
			// two-index slot stays null, and the location is Node.
			var contour = new Contour3D(_collection, mesh, getNodalValue, null, quantityName, unitName, ResultLocationEnum.Node, false, true);
			contour.Attach();
			return contour;
		}
		public IMesh3D CreateLinearNodalContour(IMeshData mesh, System.Func<int, double> getNodalValue, string quantityName, string unitName)
		{
			// The only difference from CreateNodalContour is that the first boolean flag passed to
			// Contour3D is true instead of false.
			var contour = new Contour3D(_collection, mesh, getNodalValue, null, quantityName, unitName, ResultLocationEnum.Node, true, true);
			contour.Attach();
			return contour;
		}

		public IMesh3D CreateElementalContour(IMeshData mesh, System.Func<int, double> getElementValue, string quantityName, string unitName)
		{
			// The elemental contour reuses the single-index callback slot, which is now fed
			// element ids, and sets the location to Element.
			var contour = new Contour3D(_collection, mesh, getElementValue, null, quantityName, unitName, ResultLocationEnum.Element, false, true);
			contour.Attach();
			return contour;
		}
		public IMesh3D CreateElementNodalContour(IMeshData mesh, System.Func<int, int, double> getElemNodeValue, string quantityName, string unitName)
		{
			// Element-nodal values take two indices, so the single-index slot is null and the
			// Func<int,int,double> fills the second slot.
			var contour = new Contour3D(_collection, mesh, null, getElemNodeValue, quantityName, unitName, ResultLocationEnum.ElementNode, false, true);
			contour.Attach();
			return contour;
		}
		public IMesh3D CreateVectorPlot(IMeshData mesh, System.Func<int, IList<double>> getNodalValue, string quantityName,
			string unitName)
		{
			return new VectorPlot3D(_collection, mesh, getNodalValue, quantityName, unitName);
		}
		public IMesh3D CreateVectorPlot(double[] data, string quantityName,
			string unitName)
		{
			// This overload takes a flat array of doubles in place of a mesh and a per-node
			// callback.
			var vectorPlot = new VectorPlot3D(_collection, data, quantityName, unitName);
			vectorPlot.Attach();
			return vectorPlot;
		}

		public IMesh3D CreateMesh(IMeshRegion region)
		{
			throw new System.NotImplementedException();
		}

		public IMesh3D CreateMesh(IElement element)
		{
			throw new System.NotImplementedException();
		}

		public IMesh3D CreateMesh(IEnumerable<IElement> elements)
		{
			throw new System.NotImplementedException();
		}

		public IGraphicsEntity CreateGeometryEntity(IEnumerable<IGeoEntity> geometry)
		{
			// Geometry3D collects the GeoData of each loose entity, and Attach then traverses
			// those data sets into one shared topology.
			var geometry3D = new Geometry3D(_collection, geometry);
			geometry3D.Attach();
			return geometry3D;
		}
		
		public IGraphicsEntity CreateGeometry(IGeoData geometry)
		{
			// Geometry3D wraps a single data set in a one-element list, so both geometry creators
			// go through the same traversal on Attach.
			var geometry3D = new Geometry3D(_collection, geometry);
			geometry3D.Attach();
			return geometry3D;
		}

		public IGeometry3D CreateGeometry(IGeoEntity geometry)
		{
			throw new System.NotImplementedException();
		}
	}
}
