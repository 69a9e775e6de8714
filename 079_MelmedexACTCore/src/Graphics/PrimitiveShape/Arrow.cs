/*
 * Builds an arrow along +Z from two closed cones. The body starts at the origin with equal radii,
 * and the head starts where the body ends, with the head radius at its bottom and 0 as its other
 * radius. Each setter goes through Primitive.TryChangeValue, which rejects negative sizes, ignores
 * unchanged values and clears the arrow's cached tessellations. Setters that change the body's
 * length or the origin also move the head so it stays on the body's end. The tessellation list is
 * the body's tessellations followed by the head's.
 */
using Melmedex.ACT.Core.Math;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    public class Arrow : Primitive
    {
        private readonly Cone _body;
        private readonly Cone _head;

        private Vector3D _origin;

        /// <summary>
        /// Splits one overall length into fixed proportions. For length 10, the body is 8 long with
        /// radius 10/30 ≈ 0.33, and the head is 2 long with radius 1.
        /// </summary>
        public Arrow(Vector3D origin, double length) : this(origin, CalculateBodyLength(length), CalculateHeadLength(length), CalculateBodyRadius(length), CalculateHeadRadius(length))
        {
        }

        public Arrow(Vector3D origin, double bodyLength, double headLength, double bodyRadius, double headRadius)
        {
            _origin = origin;

            _body = new Cone(origin, bodyLength, bodyRadius, bodyRadius);
            _body.Closed = true;

            // The head starts at the body's far end, offset from the origin only along Z.
            var coneOrigin = origin + new Vector3D(0.0, 0.0, bodyLength);

            _head = new Cone(coneOrigin, headLength, headRadius, 0.0);
            _head.Closed = true;
        }

        internal static double CalculateHeadLength(double length)
        {
            return length / 5.0;
        }

        internal static double CalculateBodyLength(double length)
        {
            return length - CalculateHeadLength(length);
        }

        internal static double CalculateBodyRadius(double length)
        {
            return length / 30.0;
        }

        internal static double CalculateHeadRadius(double length)
        {
            return CalculateBodyRadius(length) * 3.0;
        }


        public Vector3D Origin
        {
            get { return _origin; }
            set
            {
                // The head origin is recomputed from the new origin plus the current body length,
                // so the head stays joined to the body.
                TryChangeValue(_origin, value, () =>
                                               {
                                                   _origin = value;
                                                   _body.Origin = value;
                                                   _head.Origin = value + new Vector3D(0.0, 0.0, BodyLength);
                                               });
            }
        }

        public double Length
        {
            get { return _head.Length + _body.Length; }
            // Goes through TryChangeValue, so a negative length throws, and moves the head to the
            // new end of the body. Only the head's bottom radius changes, so the tip stays 0.
            set
            {
                // This also resets both radii to the proportional values, so any BodyRadius or
                // HeadRadius set earlier is replaced.
                TryChangeValue(Length, value, () =>
                                              {
                                                  _head.Length = CalculateHeadLength(value);
                                                  _body.Length = CalculateBodyLength(value);
                                                  _body.BottomRadius = CalculateBodyRadius(value);
                                                  _body.TopRadius = _body.BottomRadius;
                                                  _head.BottomRadius = CalculateHeadRadius(value);
                                                  _head.Origin = _origin + new Vector3D(0.0, 0.0, _body.Length);
                                              });
            }
        }

        public double BodyLength
        {
            get { return _body.Length; }
            set
            {
                this.TryChangeValue(_body.Length, value, () =>
                                                         {
                                                             _body.Length = value;
                                                             // Keeps the head's X and Y but takes Z from the
                                                             // arrow origin plus the new body length, so the head
                                                             // starts where the resized body ends. The head
                                                             // length is unchanged, so the total Length changes
                                                             // by the same difference.
                                                             _head.Origin = new Vector3D(_head.Origin.X,
                                                                                         _head.Origin.Y, Origin.Z + value);
                                                         });
            }
        }

        public double BodyRadius
        {
            get { return _body.BottomRadius; }
            set
            {
                // The body is cylinder-shaped, so the top radius follows the bottom one, and the
                // getter reads only the bottom.
                this.TryChangeValue(_body.BottomRadius, value, () =>
                                                               {
                                                                   _body.BottomRadius = value;
                                                                   _body.TopRadius = value;
                                                               });
            }
        }

        public double HeadLength
        {
            get { return _head.Length; }
            // Changes only the head cone. Body and head origin stay where they are, so the total
            // Length changes by the same amount.
            set { this.TryChangeValue(_head.Length, value, () => { _head.Length = value; }); }
        }

        public double HeadRadius
        {
            get { return _head.BottomRadius; }
            set { this.TryChangeValue(_head.BottomRadius, value, () => { _head.BottomRadius = value; }); }
        }

        /// <summary>
        /// Edits made directly on the returned cone bypass this arrow's TryChangeValue. They
        /// neither move the other cone nor clear the arrow's cached tessellations.
        /// </summary>
        public Cone Body
        {
            get { return _body; }
        }

        public Cone Head
        {
            get { return _head; }
        }

        /// <summary>
        /// Reads each cone's Tesselations property, body first. Primitive caches the combined list
        /// until one of the arrow's setters changes a value.
        /// </summary>
        public sealed override IList<Tessellation> CalculateTessellations()
        {
            List<Tessellation> tessellations = new List<Tessellation>();

            tessellations.AddRange(_body.Tesselations);
            tessellations.AddRange(_head.Tesselations);

            return tessellations;
        }
    }
}
