using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Class to represnet a entity definede in the *integration section of an ls dyna file
    /// </summary>  
    public abstract class ShellIntegration : Integration
    {
        /// <summary>
        /// Points stay in the order they were added, and that order is the order they are written
        /// in.
        /// </summary>
        protected List<ShellIntegrationPoint> Points = new List<ShellIntegrationPoint>();
        // the indexer member defined using the this keyword.
        public ShellIntegrationPoint this[int index] {
            // An index that is negative or past the end gives a new default point, not an
            // exception. That point is not added to the list.
            get {
                // Check the array bounds.
                if ((index >= 0) && (index < Points.Count)) {
                    return Points[index];
                }
                else {
                    return new ShellIntegrationPoint();
                } // end if
            } // end get
        } // end indexer

        /// <summary>
        /// Counts only the points that were added; the out-of-range points from the indexer are not
        /// stored.
        /// </summary>
        public int Count => Points.Count;

        public void AddPoint(ShellIntegrationPoint point)
        {
            // Appends the point as given. Nothing here checks for duplicates or for the
            // through-thickness limit given by nip.
            Points.Add(point);
        }

        /// <summary>
        /// Builds a point from a coordinate and a weight, leaving its other members at their
        /// defaults, and appends it.
        /// </summary>
        public void AddPoint(double s,double wf)
        {
           var p= new ShellIntegrationPoint { s = s, wf = wf };
            Points.Add(p);
        }
    } // end class
} // end namespace
