/*
 * Wraps the core's primitive shapes as scene-graph entities drawn with a custom symbol. The
 * generic base builds the symbol once from the tessellations the shape already holds, then
 * recomputes it and redraws whenever the shape raises Changed. Each concrete class only forwards
 * its dimension properties to its shape. A setter therefore writes the shape, and any redraw
 * arrives through that event rather than from the entity itself.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Graphics.PrimitiveShape;
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melviren.SceneGraph.Components;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// An entity drawn as a custom symbol from the tessellations of one of the core's primitive
    /// shapes; a change of the shape redraws it.
    /// </summary>
    internal abstract class PrimitiveShapeEntity<TShape> : PrimitiveGraphicsEntity where TShape : Primitive
    {
        protected PrimitiveShapeEntity(GraphicsCollection collection, TShape shape) : base(collection)
        {
            Shape = shape;
            // The custom symbol kind is chosen before the tessellation data for it is supplied.
            SymbolShape = SymbolShape.SymbolShapeCustom;
            // The first drawing uses the tessellations the shape already holds; later changes
            // recompute them in OnShapeChanged.
            CustomSymbolShapeFromTessellation(Shape.Tesselations);
            // Attached after the first symbol is built, so only later changes rebuild it. It is
            // not detached here, so the shape keeps a reference to this entity.
            Shape.Changed += OnShapeChanged;
        }

        protected TShape Shape { get; private set; }

        private void OnShapeChanged(object sender, EventArgs e)
        {
            // Calls CalculateTessellations for fresh data instead of reading Tesselations, then
            // Redraw shows the new symbol.
            CustomSymbolShapeFromTessellation(Shape.CalculateTessellations());
            Redraw();
        }
    }

    internal class Quad3D : PrimitiveShapeEntity<Quad>, IQuad3D
    {
        /// <summary>
        /// The quad lies at origin; X and Y map to the shape's Length and Width.
        /// </summary>
        public Quad3D(GraphicsCollection collection, Vector3D origin, double x, double y) : base(collection, new Quad(origin, x, y)) { }

        public double X { get { return Shape.Length; } set { Shape.Length = value; } }
        public double Y { get { return Shape.Width; } set { Shape.Width = value; } }
    }

    internal class Box3D : PrimitiveShapeEntity<Box>, IBox3D
    {
        /// <summary>
        /// The box is placed at (0, 0, 0); X, Y and Z map to Length, Width and Height.
        /// </summary>
        public Box3D(GraphicsCollection collection, double x, double y, double z) : base(collection, new Box(new Vector3D(0, 0, 0), x, y, z)) { }

        public double X { get { return Shape.Length; } set { Shape.Length = value; } }
        public double Y { get { return Shape.Width; } set { Shape.Width = value; } }
        public double Z { get { return Shape.Height; } set { Shape.Height = value; } }
    }

    internal class Circle3D : PrimitiveShapeEntity<Circle>, ICircle3D
    {
        /// <summary>
        /// samples goes to the shape only at construction; Circle3D has no property to change it
        /// later.
        /// </summary>
        public Circle3D(GraphicsCollection collection, Vector3D origin, double radius, int samples) : base(collection, new Circle(origin, radius, samples)) { }

        public double Radius { get { return Shape.Radius; } set { Shape.Radius = value; } }
    }

    internal class Disc3D : PrimitiveShapeEntity<Disc>, IDisc3D
    {
        public Disc3D(GraphicsCollection collection, Vector3D origin, double radius, int samples) : base(collection, new Disc(origin, radius, samples)) { }

        public double Radius { get { return Shape.Radius; } set { Shape.Radius = value; } }
    }

    internal class Sphere3D : PrimitiveShapeEntity<Sphere>, ISphere3D
    {
        /// <summary>
        /// Centred at (0, 0, 0). Unlike Circle3D and Disc3D, Samples here can be changed after
        /// creation and, like Radius, goes through the shape.
        /// </summary>
        public Sphere3D(GraphicsCollection collection, double radius, int samples) : base(collection, new Sphere(new Vector3D(0, 0, 0), radius, samples)) { }

        public double Radius { get { return Shape.Radius; } set { Shape.Radius = value; } }
        public int Samples { get { return Shape.Samples; } set { Shape.Samples = value; } }
    }

    internal class Cone3D : PrimitiveShapeEntity<Cone>, ICone3D
    {
        /// <summary>
        /// A new cone at (0, 0, 0). The internal constructor instead wraps an existing Cone, which
        /// is how Arrow3D exposes its body and head.
        /// </summary>
        public Cone3D(GraphicsCollection collection, double length, double bottomRadius, double topRadius)
            : base(collection, new Cone(new Vector3D(0, 0, 0), length, bottomRadius, topRadius)) { }

        internal Cone3D(GraphicsCollection collection, Cone cone) : base(collection, cone) { }

        public double Length { get { return Shape.Length; } set { Shape.Length = value; } }
        public double TopRadius { get { return Shape.TopRadius; } set { Shape.TopRadius = value; } }
        public double BottomRadius { get { return Shape.BottomRadius; } set { Shape.BottomRadius = value; } }
        /// <summary>
        /// Closed can only be set after creation; no constructor takes it.
        /// </summary>
        public bool Closed { get { return Shape.Closed; } set { Shape.Closed = value; } }
        public int Samples { get { return Shape.Samples; } set { Shape.Samples = value; } }
    }

    internal class Arrow3D : PrimitiveShapeEntity<Arrow>, IArrow3D
    {
        /// <summary>
        /// Two ways to build an arrow: from one total length, or from separate body and head
        /// dimensions.
        /// </summary>
        public Arrow3D(GraphicsCollection collection, Vector3D origin, double length) : base(collection, new Arrow(origin, length)) { }

        public Arrow3D(GraphicsCollection collection, Vector3D origin, double bodyLength, double headLength, double bodyRadius, double headRadius)
            : base(collection, new Arrow(origin, bodyLength, headLength, bodyRadius, headRadius)) { }

        public double BodyLength { get { return Shape.BodyLength; } set { Shape.BodyLength = value; } }
        public double HeadLength { get { return Shape.HeadLength; } set { Shape.HeadLength = value; } }
        public double BodyRadius { get { return Shape.BodyRadius; } set { Shape.BodyRadius = value; } }
        public double HeadRadius { get { return Shape.HeadRadius; } set { Shape.HeadRadius = value; } }
        /// <summary>
        /// Length is forwarded as well; how it relates to the body and head lengths is up to the
        /// Arrow shape.
        /// </summary>
        public double Length { get { return Shape.Length; } set { Shape.Length = value; } }

        /// <summary>
        /// The body and head as cones of their own (not attached to the collection).
        /// </summary>
        public ICone3D Body { get { return new Cone3D(GraphicsCollection, Shape.Body); } }
        /// <summary>
        /// Each read builds a new Cone3D over the arrow's own head cone, which adds another handler
        /// to that cone's Changed event.
        /// </summary>
        public ICone3D Head { get { return new Cone3D(GraphicsCollection, Shape.Head); } }
    }
}
