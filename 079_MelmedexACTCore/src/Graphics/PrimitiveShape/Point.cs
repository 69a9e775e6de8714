/*
 * Turns a set of world points into a bare vertex list, with no normals or connectivity. The class
 * watches both the collection and each point in it. The constructor subscribes to every initial
 * point, and PointsListChanged keeps those subscriptions in step with adds, removes and resets.
 * Every such change calls OnChanged. _subscribedPoints records which points hold a handler, so a
 * reset can detach them after the collection has already been cleared.
 */
namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    using System.Collections.Generic;
    using Interfaces.Graphics;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Point geometry primitive
    /// </summary>
    public class Point : Primitive
    {
        private readonly ObservableCollection<IWorldPoint> _points;
        private readonly List<IWorldPoint> _subscribedPoints = new List<IWorldPoint>();

        /// <summary>
        /// Constructor
        /// </summary>
        public Point(IEnumerable<IWorldPoint> points)
        {
            _points = new ObservableCollection<IWorldPoint>();
            _points.CollectionChanged -= PointsListChanged;
            foreach (var p in points)
            {
                _points.Add(p);
                p.Changed += PointChanged;
                _subscribedPoints.Add(p);
            }
            // Attached only after the initial points are added, so filling the collection raises
            // no list events here.
            _points.CollectionChanged += PointsListChanged;
        }

        /// <summary>
        /// Points
        /// </summary>
        public IList<IWorldPoint> Points
        {
            get { return _points; }
        }

        private void PointsListChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            // A reset carries no item lists, so every old subscription is dropped and the current
            // contents are subscribed afresh.
            var isReset = eventArgs.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset;
            if (isReset)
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
            }
            // A replace fills both NewItems and OldItems, so the new point is subscribed and the
            // old one detached in the same call.
            if (eventArgs.NewItems != null)
            {
                foreach (var point in eventArgs.NewItems)
                {
                    ((IPoint)point).Changed += PointChanged;
                    _subscribedPoints.Add((IWorldPoint)point);
                }
            }
            if (eventArgs.OldItems != null)
            {
                foreach (var point in eventArgs.OldItems)
                {
                    ((IPoint)point).Changed -= PointChanged;
                    _subscribedPoints.Remove((IWorldPoint)point);
                }
            }
            if (eventArgs.NewItems != null || eventArgs.OldItems != null || isReset)
            {
                OnChanged();
            }
        }
        
        private void PointChanged(object sender, System.EventArgs eventArgs)
        {
            OnChanged();
        }

        /// <summary>
        /// Method to calculate the tessellation
        /// </summary>
        public sealed override IList<Tessellation> CalculateTessellations()
        {
            // Preallocated to three doubles per point and filled as X, Y, Z in point order; two
            // points give six values.
            var verts = new List<double>(new double[Points.Count*3]);
            
            var index = 0;
            foreach (var point in Points)
            {
                verts[index] = point.X;
                verts[index + 1] = point.Y;
                verts[index + 2] = point.Z;
                index += 3;
            }

            var tessellation = new Tessellation(verts, null, null);

            var tessellations = new List<Tessellation>();
            tessellations.Add(tessellation);
            return tessellations;
        }
    }
}
