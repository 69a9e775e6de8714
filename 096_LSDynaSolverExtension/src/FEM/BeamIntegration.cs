using System;
using System.Collections.Generic;
using System.Linq;

namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Integration rules for beam elements
    /// </summary>
    public abstract class BeamIntegration : Integration
    {
        /// <summary>
        /// List of integration points
        /// To access them, please use the index method or Count.
        /// </summary>
        protected List<BeamIntegrationPoint> Points = new List<BeamIntegrationPoint>();
        /// <summary>
        /// Indexed access to the integration points
        /// </summary>
        /// <param name="index">index of integration point</param>
        /// <returns> BeamIntegrationPoint at this index</returns>
        public BeamIntegrationPoint this[int index] {
            get {
                // An index outside 0..Count-1 never throws; it yields a fresh default point
                // instead, so callers cannot tell a missing point from a real one.
                if (index >=0 && index < Points.Count) {
                    return Points[index];
                }
                else {
                   // The returned point is not stored, so changing it does not alter this rule.
                   return new BeamIntegrationPoint();
                }
            }
        }
        /// <summary>
        /// Number of integration points
        /// </summary>
        public int Count
        {
            get {
                // The number of points held in the list, not the generated count nip that a
                // subclass may write.
                return Points.Count;
            }
        }

        /// <summary>
        /// Add an integration point
        /// </summary>
        /// <param name="point">point to add to all the others</param>
        public void AddPoint(BeamIntegrationPoint point) {
            // The list keeps duplicates and insertion order, and later code writes points in that
            // order.
            Points.Add(point);
        }
        /// <summary>
        /// Add an integration point, using raw data.
        /// </summary>
        /// <param name="s">local radial coordinate on beam cross section (-1 to 1)</param>
        /// <param name="wf">weighting factor for numerical integration (default =1)</param>
        /// <param name="pid">part id (depreciated)</param>
        public void AddPoint(Double s, Double wf, long pid) {
            BeamIntegrationPoint point = new BeamIntegrationPoint
            {
                s = s,
                wf = wf
            };
            // The point is appended after any existing ones, so calling this twice with the same
            // values gives two entries.
            Points.Add(point);
        }

        private CrossSection _section;
        /// <summary>
        /// The section may be left null; HasCrossSection reports whether one was assigned.
        /// </summary>
        public CrossSection CrossSection
        {
            get
            {
                return _section;
            }
            set
            {
                _section = value;
            }
        }

        public Boolean HasCrossSection {
            get {
                // True as soon as any section is assigned, whatever its contents.
                return !(_section == null);
            }
        }
    }
}
