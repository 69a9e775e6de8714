/*
 * Represents a chain of points as line segments, optionally closed back to the first point, for
 * drawing and for measuring length. Points may be any IPoint, and ToWorldPoint converts each
 * endpoint before its coordinates are read, in both the segment list and Length. The constructor
 * subscribes to each point's Changed event, and PointsListChanged keeps those subscriptions in
 * step with the collection. Any list or point change calls OnChanged. Closed adds the closing
 * segment only when there are more than two points.
 */
namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Interfaces.Graphics;
    using Math;

    /// <summary>
    /// Polyline geometry primitive
    /// </summary>
    /// <typeparam name="T">Type of the polyline points</typeparam>
    public class Polyline<T> : Primitive where T : IPoint
    {
        private bool _closed;
        private readonly ObservableCollection<T> _points;
        /// <summary>
        /// Points that currently hold the PointChanged handler, kept so a reset can detach them
        /// after the collection is already empty.
        /// </summary>
        private readonly List<T> _subscribedPoints = new List<T>();

        /// <summary>
        /// Constructor
        /// </summary>
        public Polyline(IEnumerable<T> points)
        {
            _points = new ObservableCollection<T>();
            foreach (var p in points)
                {
                    p.Changed += PointChanged;
                    _subscribedPoints.Add(p);
                    _points.Add(p);
                }
            // Attached after the initial points are added, so construction raises no list events.
            _points.CollectionChanged += PointsListChanged;
        }

        /// <summary>
        /// Points
        /// </summary>
        public IList<T> Points
        {
            get { return _points; }
        }

        /// <summary>
        /// Indicates whether the polyline is closed or not
        /// </summary>
        public bool Closed
        {
            get { return _closed; }
            set
            {
                this.TryChangeValue(_closed, value, () =>
                {
                    _closed = value;
                });
            }
        }

        /// <summary>
        /// Start point of the polyline
        /// </summary>
        public T StartPoint
        {
            // An empty polyline gives default(T) here and in EndPoint.
            get { return Points.Any() ? Points.First() : default(T); }
        }

        /// <summary>
        /// End point of the polyline
        /// </summary>
        public T EndPoint
        {
            get { return Points.Any() ? Points.Last() : default(T); }
        }

        /// <summary>
        /// Length of the polyline
        /// </summary>
        public double Length
        {
            get
            {
                var length = 0d;
                // Sums the open segments; fewer than two points gives 0.
                for (var index = 0; index < Points.Count-1; index++)
                {
                    length += ComputeLength(Points[index], Points[index + 1]);
                }
                // The closing segment is skipped for two points, where it would repeat the only
                // segment. For example, (0,0,0), (3,0,0), (3,4,0) closed gives 3 + 4 + 5 = 12.
                if (Closed && Points.Count > 2)
                {
                    length += ComputeLength(Points.Last(), Points.First());
                }
                return length;
            }
        }

        /// <summary>
        /// Method to calculate the tessellation
        /// </summary>
        public sealed override IList<Tessellation> CalculateTessellations()
        {
            var verts = new List<double>();

            // Each segment writes both of its endpoints, so inner points appear twice. Three
            // points give two segments and 12 doubles, or three segments and 18 doubles when
            // closed.
            for (var index = 0; index < Points.Count - 1; index++)
            {
                verts.AddRange(ConvertPointsToArray(Points[index], Points[index + 1]));
            }
            if (Closed && Points.Count > 2)
            {
                verts.AddRange(ConvertPointsToArray(Points.Last(), Points.First()));
            }


            var tess = new Tessellation(verts, null, null);
            var tessellations = new List<Tessellation>();
            tessellations.Add(tess);

            return tessellations;
        }

        private IEnumerable<double> ConvertPointsToArray(IPoint start, IPoint end)
        {
            var workingStart = start.ToWorldPoint();
            var workingEnd = end.ToWorldPoint();
            var points = new[]
            {
                            workingStart.X, workingStart.Y, workingStart.Z,
                            workingEnd.X, workingEnd.Y, workingEnd.Z
                        };
            return points;
        }

        private double ComputeLength(IPoint start, IPoint end)
        {
            var workingStart = start.ToWorldPoint();
            var workingEnd = end.ToWorldPoint();
            // Euclidean distance between the two world positions; (0,0,0) to (3,4,0) gives 5.
            return System.Math.Sqrt((workingStart.X - workingEnd.X) * (workingStart.X - workingEnd.X) + 
                (workingStart.Y - workingEnd.Y) * (workingStart.Y - workingEnd.Y) + 
                (workingStart.Z - workingEnd.Z) * (workingStart.Z - workingEnd.Z));
        }

        private void PointsListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            // A reset returns early after resubscribing, since its event carries no item lists.
            if (eventArgs.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                foreach (var point in _subscribedPoints)
                {
                    point.Changed -= PointChanged;
                }
                _subscribedPoints.Clear();
                foreach (var point in _points)
                {
                    point.Changed += PointChanged;
                    _subscribedPoints.Add(point);
                }
                OnChanged();
                return;
            }
            if (eventArgs.NewItems != null)
            {
                foreach (var point in eventArgs.NewItems)
                {
                    ((IPoint)point).Changed += PointChanged;
                    _subscribedPoints.Add((T)point);
                }
            }
            if (eventArgs.OldItems != null)
            {
                foreach (var point in eventArgs.OldItems)
                {
                    ((IPoint)point).Changed -= PointChanged;
                    _subscribedPoints.Remove((T)point);
                }
            }
            // A replace sets both lists, so a single OnChanged covers both the added and the
            // removed point.
            if (eventArgs.NewItems != null || eventArgs.OldItems != null)
            {
                OnChanged();
            }
        }

        private void PointChanged(object sender, System.EventArgs eventArgs)
        {
            OnChanged();
        }
    }
}
