/*
 * Point in world coordinates that reports every change through OnChanged from the Point base. Each
 * axis setter notifies once, while Set updates all three coordinates under a single notification.
 * ToWorldPoint returns the same instance, and Clone returns a separate copy.
 */
using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.ACT.SGRenderer
{
    public class WorldPoint : Point, IWorldPoint
    {
        private double _x;
        private double _y;
        private double _z;

        /// <summary>
        /// Defaults to the origin.
        /// </summary>
        public WorldPoint() : this(0, 0, 0)
        {
        }

        /// <summary>
        /// Fields are assigned directly, so construction raises no change notification.
        /// </summary>
        public WorldPoint(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        public double X {
            get { return _x; }
            set
            {
                _x = value;
                OnChanged();
            }
        }
        public double Y
        {
            get { return _y; }
            set
            {
                _y = value;
                OnChanged();
            }
        }
        public double Z
        {
            get { return _z; }
            set
            {
                _z = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Raises one change notification where three setter calls would raise three.
        /// </summary>
        public void Set(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
            OnChanged();
        }

        /// <summary>
        /// The copy takes the current coordinates, and later changes to either point do not affect
        /// the other.
        /// </summary>
        public override IPoint Clone()
        {
            return new WorldPoint(X, Y, Z);
        }

        /// <summary>
        /// No copy is made: changes made through the result change this point.
        /// </summary>
        public override IWorldPoint ToWorldPoint()
        {
            return this;
        }

        /// <summary>
        /// A world point has no pixel position without a view; callers get
        /// NotImplementedException, as PixelPoint.ToWorldPoint does the other way.
        /// </summary>
        public override IPixelPoint ToPixelPoint()
        {
            throw new System.NotImplementedException();
        }
    }
}
