/*
 * Turns a beam cross-section description into the solver's section and integration keyword
 * objects. GetDynaSection and GetIntegration both branch on the section's own type. For mesh-based
 * sections, GetIntegrationMesh reads cells and nodes and weights each four-corner cell by its area
 * from linearQuadArea. It then places one point at each cell's centroid, scaled by the overall
 * node extents. Section properties pass through UnitConverter into the user unit system before
 * they are stored, and UserBeamMeshSection supplies cells and nodes from plain dictionaries
 * through the same mesh interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Integration;
using LSDynaSolverExtension.KeyWords.Section;
using MechanicalTools;

namespace LSDynaSolverExtension
{
	public class BeamSection
	{
		private readonly IAAPBeamSection _section;
		/// <summary>
		/// Only consulted for BeamIntegratedSurface sections, where it chooses between explicit
		/// thickness integration and a resultant section; it stays at the enum's default when the
		/// zero- or one-argument constructor is used.
		/// </summary>
		private readonly BeamSectionTypeEnum _beamSolverCrossSectionType;

		/// <summary>
		/// Leaves the section null, so members that read it (GetDynaSection, GetIntegration, the
		/// area properties) need one of the other constructors.
		/// </summary>
		public BeamSection()
        {
            
        }


        public BeamSection(IAAPBeamSection section)
		{
			_section = section;
		}


        public BeamSection(IAAPBeamSection section, BeamSectionTypeEnum beamSolverCrossSectionType)
        {
            _section = section;
            _beamSolverCrossSectionType = beamSolverCrossSectionType;
        }

        /// <summary>
        /// Chooses the section keyword by _section.SectionType, not by the solver type.
        /// User-defined sections become a resultant section with area, inertias and torsion in user
        /// units, or an empty resultant when the section is not an IArbitraryShapedSection. Mesh
        /// sections get a bare SectionBeam, integrated-surface sections defer to the solver type,
        /// and every other type gets the default integrated section.
        /// </summary>
        public SectionBeam GetDynaSection()
        {
            SectionBeam result;

            switch (_section.SectionType)
            {
                case BeamSectionTypeEnum.User_defined:
                    var arbitraryShapedSection = _section as IArbitraryShapedSection;
		            if (arbitraryShapedSection != null)
		            {
                        var dynaUserDefined = new SectionResultant
                        {
                            elform = 2,
                            shrf = 0.833,
                            A = UnitConverter.ConvertToUserUnitSystem(arbitraryShapedSection.Area),
                            Iss = UnitConverter.ConvertToUserUnitSystem(arbitraryShapedSection.MomentOfInertiaOfArea2ndAxis),
                            Ist = UnitConverter.ConvertToUserUnitSystem(arbitraryShapedSection.MomentofInertiaOfArea23Axis),
                            Itt = UnitConverter.ConvertToUserUnitSystem(arbitraryShapedSection.MomentOfInertiaOfArea3rdAxis),
                            J = UnitConverter.ConvertToUserUnitSystem(arbitraryShapedSection.Torsion)
                        };

                        return dynaUserDefined;
		            }

                    return new SectionResultant();
                case BeamSectionTypeEnum.MeshSection:
                    var beamSection = new SectionBeam();
                    result = beamSection;
		            break;
                case BeamSectionTypeEnum.BeamIntegratedSurface:
		            if (BeamSolverCrossSectionType == BeamSectionTypeEnum.BeamIntegratedSurface)
		            {
		                return GetTsTTBeamIntegrated();
		            }
                    return GetPreIntegratedMeshSection();
		        default:
                return GetDefaultBeamIntegrated();
            }

            // Only the MeshSection case reaches here; every other case returns its own object
            // earlier.
            result.cst = 2;

            return result;
        }

        private static SectionBeam GetDefaultBeamIntegrated()
        {
            var section =  new SectionBeamIntegrated
            {
                elform = 1,
                shrf = 0.833,
                cst = 2,
                ts1 = 1,
                ts2 = 1,
                tt1 = 1,
                tt2 = 1,
                nsloc = 0,
                ntloc = 0
            };
            return section;
        }

        /// <summary>
        /// Uses the full x and y extents of the mesh nodes as both end thicknesses, so nodes
        /// spanning x from -10 to 10 and y from -5 to 5 give ts1 and ts2 of 20 and tt1 and tt2 of
        /// 10. Sections that are not a BeamMeshSection keep thickness 1, as in the default section.
        /// </summary>
        private SectionBeam GetTsTTBeamIntegrated()
        {
            double ts = 1;
            double tt = 1;
            BeamMeshSection userDefinedSection = _section as BeamMeshSection;
            var unitSystem = Melmedex.Core.Units.UnitsManager.GetUserUnitSystem();
            if (userDefinedSection != null)
            {
                var nodes = userDefinedSection.GetNodes(unitSystem);
                ts = getXLength(nodes);
                tt = getYLength(nodes);
            }
            var section = new SectionBeamIntegrated
            {
                elform = 1,
                shrf = 0.833,
                cst = 2,
                ts1 = ts,
                ts2 = ts,
                tt1 = tt,
                tt2 = tt,
                nsloc = 0,
                ntloc = 0
            };
            return section;
        }

        /// <summary>
        /// Builds the same resultant as the User_defined branch of GetDynaSection: the properties
        /// of an IArbitraryShapedSection converted to user units, or an empty SectionResultant for
        /// any other section.
        /// </summary>
        private SectionBeam GetPreIntegratedMeshSection()
        {
            var section = _section as IArbitraryShapedSection;
            if (section != null)
            {
                var dynaUserDefined = new SectionResultant
                {
                    elform = 2,
                    shrf = 0.833,
                    A = UnitConverter.ConvertToUserUnitSystem(section.Area),
                    Iss = UnitConverter.ConvertToUserUnitSystem(section.MomentOfInertiaOfArea2ndAxis),
                    Ist = UnitConverter.ConvertToUserUnitSystem(section.MomentofInertiaOfArea23Axis),
                    Itt = UnitConverter.ConvertToUserUnitSystem(section.MomentOfInertiaOfArea3rdAxis),
                    J = UnitConverter.ConvertToUserUnitSystem(section.Torsion)
                };

                return dynaUserDefined;
            }

            return new SectionResultant();
        }

        /// <summary>
        /// Only BeamIntegratedSurface sections get a point-by-point rule from their mesh; all other
        /// types get the shape-based rule of GetIntegrationCst.
        /// </summary>
        public IntegrationBeam GetIntegration()
        {
            if (_section.SectionType == BeamSectionTypeEnum.BeamIntegratedSurface)
            {
                return GetIntegrationMesh();
            }
		    return GetIntegrationCst();
		}

        public IntegrationBeamCst GetIntegrationCst()
        {
            var UserDefined = new IntegrationBeamCst
            {
                sref = 0,
                tref = 0,
            };
            // Each standard shape is cast to its own interface so that the matching
            // IntegrationUtils overload is picked; any other type, including User_defined, falls
            // to the default with sref and tref at zero.
            switch (_section.SectionType)
            {
                case BeamSectionTypeEnum.I_Shaped:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as IIShapedSection);
                case BeamSectionTypeEnum.Channel_Shaped:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as IChannelShapedSection);
                case BeamSectionTypeEnum.L_Shaped:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as ILShapedSection);
                case BeamSectionTypeEnum.T_Shaped:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as ITShapedSection);
                case BeamSectionTypeEnum.Hollow_Rectangular:
                    return  IntegrationUtils.Instance.GetIntegrationBeamCst(_section as IHollowRectanglar);
                case BeamSectionTypeEnum.Z_Shaped:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as IZShapedSection);
                case BeamSectionTypeEnum.Circular:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as ICircularSection);
                case BeamSectionTypeEnum.Tube_Shaped:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as ITubeShapedSection);
                case BeamSectionTypeEnum.Rectangular:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as IRectangularSection);
                case BeamSectionTypeEnum.Hat_Shaped:
                    return IntegrationUtils.Instance.GetIntegrationBeamCst(_section as IHatShapedSection);
                default:
                    return UserDefined;
            }
        
		}

        /// <summary>
        /// Builds one integration point per cell that lists at least five node ids, using the first
        /// four as the quad corners. Weights are cell area over total area, so two cells of area 3
        /// and 1 get 0.75 and 0.25. A section that is not an IBeamMeshSection yields a rule with no
        /// points.
        /// </summary>
        public IntegrationBeam GetIntegrationMesh()
		{
            var UserDefined = new IntegrationBeamUser();
            var beamIntegration = _section as IBeamMeshSection;
		    if (beamIntegration != null)
		    {
		        var cells = beamIntegration.GetCells();
		        var unitSystem = Melmedex.Core.Units.UnitsManager.GetUserUnitSystem();
		        var nodes = beamIntegration.GetNodes(unitSystem);
		        // Extents are taken over all nodes, so a section symmetric about the origin gives
		        // s and t in -1..1; a zero extent makes those coordinates NaN or infinite.
		        var xLength = getXLength(nodes);
                var yLength = getYLength(nodes);

		        var points = new List<BeamIntegrationPoint>();
		        var indexs = new List<int>();

                // The first pass collects every area so the second pass can normalise each weight
                // by the total; with no qualifying cells the total stays zero and no points are
                // made.
                var weights = new Dictionary<uint, double>();

                foreach (var keyValuePair in cells)
                {
                    var cellId = keyValuePair.Key;
                    var nodesIds = keyValuePair.Value;
                    // Cells with fewer than five ids are skipped in both passes, which keeps the
                    // weights and the points built from the same cells.
                    if (nodesIds.Count >= 5)
                    {
                        var node1 = nodesIds[0];
                        var node2 = nodesIds[1];
                        var node3 = nodesIds[2];
                        var node4 = nodesIds[3];

                        var nodeIds = new List<int> { node1, node2, node3, node4 };

                        var cellArea = GetCellArea(nodeIds, nodes);
                        weights[cellId] = cellArea;
                    }
                }
                var totalWeight = weights.Aggregate(0.0, (current, area) => current + area.Value);
		        foreach (var keyValuePair in cells)
		        {
		            var integrationPoint = new BeamIntegrationPoint();
                    var cellId = keyValuePair.Key;
                    var nodesIds = keyValuePair.Value;
                    if (nodesIds.Count >= 5)
                    {
                        var node1 = nodesIds[0];
                        var node2 = nodesIds[1];
                        var node3 = nodesIds[2];
                        var node4 = nodesIds[3];

                        var nodeIds = new List<int> { node1, node2, node3, node4 };

                        var centroid = get_Centroid(nodeIds, nodes);
                        // Divides the centroid by half the extent: with xLength 4 and a centroid x
                        // of 1, s is 0.5.
                        integrationPoint.s = 2 * centroid[0] /xLength;
                        integrationPoint.tf = 2 * centroid[1] / yLength;
                        integrationPoint.wf = weights[cellId] / totalWeight;

                        var indexPoint = nodesIds.Last();
                        indexs.Add(indexPoint);
                        points.Add(integrationPoint);
                    }
		        }
                foreach (var integrationPoint in points)
                {
                  UserDefined.AddPoint(integrationPoint);  
                }
                UserDefined.nip = points.Count;
                UserDefined.ra = 1;
		    }

			return UserDefined;
		}

        /// <summary>
        /// Returns the area converted to the user unit system; QuantityCrossSectionArea returns the
        /// unconverted quantity.
        /// </summary>
        public double CrossSectionArea
        {
            get
            {
                return UnitConverter.ConvertToUserUnitSystem(_section.CrossSectionArea);
            }
        }

        public Melmedex.Core.Units.Quantity QuantityCrossSectionArea
        {
            get
            {
               return _section.CrossSectionArea; 
            }
        }

        public BeamSectionTypeEnum BeamSolverCrossSectionType
        {
            get { return _beamSolverCrossSectionType; }
        }

        /// <summary>
        /// Takes the plain average of the corner coordinates, not an area-weighted centroid; for a
        /// parallelogram the two agree. Each id must be a key in nodes, or the dictionary lookup
        /// throws.
        /// </summary>
        private double[] get_Centroid(List<int> nodeIds, Dictionary<uint, double[]> nodes)
        {
            var centroid = new double[2];

            foreach (var point in nodeIds.Select(id => nodes[(uint) id]))
            {
                centroid[0] += point[0];
                centroid[1] += point[1];
            }
            var count = nodeIds.Count;
            centroid[0] /= count;
            centroid[1] /= count;
            return centroid;
        }

        /// <summary>
        /// Measures the span between the smallest and largest x over every node, not per cell; an
        /// empty node set makes Min throw InvalidOperationException.
        /// </summary>
        private static double getXLength(Dictionary<uint, double[]> nodes)
        {
           var xCoordinates = nodes.Select(value => value.Value[0]).ToList();
           var min = xCoordinates.Min();
           var max = xCoordinates.Max();
           return max - min;
        }


        /// <summary>
        /// Does the same as getXLength on the second coordinate.
        /// </summary>
        private static double getYLength(Dictionary<uint, double[]> nodes)
        {
            var xCoordinates = nodes.Select(value => value.Value[1]).ToList();
            var min = xCoordinates.Min();
            var max = xCoordinates.Max();
            return max - min;
        }

        /// <summary>
        /// Lays out x, y, 0 for each of the four corners, giving the twelve values linearQuadArea
        /// reads. This alignment holds only when each node array has exactly two coordinates.
        /// </summary>
        private double GetCellArea(List<int> nodeIds, Dictionary<uint, double[]> nodes)
        {
            var data = new List<double>();
            foreach (var id in nodeIds)
            {
                data.AddRange(nodes[(uint)id]);
                data.Add(0);
            }
            return linearQuadArea(data.ToArray());
        }

        /// <summary>
        /// Sums the area element over four sample points of the four-corner cell. gi, gj, hi and hj
        /// (and ii, ji for z) mix the corner coordinates with the weights in Gaus and bgp, and
        /// A1..A3 is their cross product at the cell centre, used only for its sign. Because z is
        /// always zero, each point gives E3 signed by A3, so clockwise and anticlockwise corner
        /// orders both give a positive area. For the unit square (0,0),(1,0),(1,1),(0,1), each
        /// point gives gi 0.5, hj 0.5 and E3 0.25, so SA is 1.
        /// </summary>
        private double linearQuadArea(double[] xyz)
        {
            double ratio = 0;
            double A1, A2, A3;
            double Jacobian, r, s;
            double x1 = 0, x2 = 0, x3, x4, x5, x6, x7, x8;
            double y1 = 0, y2 = 0, y3, y4, y5, y6, y7, y8;
            double z1 = 0, z2 = 0, z3, z4, z5, z6, z7, z8;

            double[] xs = xyz;
            x1 = xs[0]; y1 = xs[1]; z1 = xs[2]; x2 = xs[3]; y2 = xs[4]; z2 = xs[5]; x3 = xs[6]; y3 = xs[7]; z3 = xs[8]; x4 = xs[9]; y4 = xs[10]; z4 = xs[11];

            double[] Gaus = { -0.25, -0.25, 0.25, -0.25, 0.25, 0.25, -0.25, 0.25 };
            double[] wts = { 1.0, 1.0, 1.0, 1.0 };
            double r1;
            double s1;
            double r2;
            double s2;
            double r3;
            double s3;
            double r4;
            double s4;
            r1 = Gaus[0]; s1 = Gaus[1]; r2 = Gaus[2]; s2 = Gaus[3]; r3 = Gaus[4]; s3 = Gaus[5]; r4 = Gaus[6]; s4 = Gaus[7];
            var gi = r1 * x1 + r2 * x2 + r3 * x3 + r4 * x4;
            var gj = s1 * x1 + s2 * x2 + s3 * x3 + s4 * x4;
            var hi = r1 * y1 + r2 * y2 + r3 * y3 + r4 * y4;
            var hj = s1 * y1 + s2 * y2 + s3 * y3 + s4 * y4;
            var ii = r1 * z1 + r2 * z2 + r3 * z3 + r4 * z4;
            var ji = s1 * z1 + s2 * z2 + s3 * z3 + s4 * z4;
            A1 = hi * ji - hj * ii;
            A2 = ii * gj - ji * gi;
            A3 = gi * hj - gj * hi;

            var vmax = double.MaxValue;
            var vmin = vmax;
            var vmax_temp = -vmax;
            var SA = 0.0;
            var bgp = new double[32] { -0.3943375672974, -0.3943375672974, 0.3943375672974, -0.1056624327026, 0.1056624327026, 0.1056624327026, -0.1056624327026, 0.3943375672974, -0.3943375672974, -0.1056624327026, 0.3943375672974, -0.3943375672974, 0.1056624327026, 0.3943375672974, -0.1056624327026, 0.1056624327026, -0.1056624327026, -0.1056624327026, 0.1056624327026, -0.3943375672974, 0.3943375672974, 0.3943375672974, -0.3943375672974, 0.1056624327026, -0.1056624327026, -0.3943375672974, 0.1056624327026, -0.1056624327026, 0.3943375672974, 0.1056624327026, -0.3943375672974, 0.3943375672974 };

            for (var gp = 0; gp < 4; ++gp)
            {
                r1 = bgp[8 * gp]; s1 = bgp[8 * gp + 1]; r2 = bgp[8 * gp + 2]; s2 = bgp[8 * gp + 3]; r3 = bgp[8 * gp + 4]; s3 = bgp[8 * gp + 5]; r4 = bgp[8 * gp + 6]; s4 = bgp[8 * gp + 7];
                gi = r1 * x1 + r2 * x2 + r3 * x3 + r4 * x4;
                gj = s1 * x1 + s2 * x2 + s3 * x3 + s4 * x4;
                hi = r1 * y1 + r2 * y2 + r3 * y3 + r4 * y4;
                hj = s1 * y1 + s2 * y2 + s3 * y3 + s4 * y4;
                ii = r1 * z1 + r2 * z2 + r3 * z3 + r4 * z4;
                ji = s1 * z1 + s2 * z2 + s3 * z3 + s4 * z4;
                double A1c = hi * ji - hj * ii;
                double A2c = ii * gj - ji * gi;
                double A3c = gi * hj - gj * hi;

                // Normalises the per-point normal; a zero-length normal stays zero, so that point
                // contributes zero to the sum.
                r = Math.Sqrt(A1c * A1c + A2c * A2c + A3c * A3c);
                if (r != 0)
                {
                    r = 1 / r;
                    A1c *= r;
                    A2c *= r;
                    A3c *= r;
                }
                var E1 = gj * A2c - hj * A1c;
                var E2 = A1c * hi - A2c * gi;
                var E3 = gi * hj - hi * gj;

                // Sets r to +1 or -1 according to whether this point's normal points the same way
                // as the centre normal; a zero dot product counts as -1.
                r = A1c * A1 + A2c * A2 + A3c * A3;
                r = r > 0 ? 1.0 : -1.0;

                Jacobian = r * (ii * E1 + ji * E2 + A3c * E3);
                if (Jacobian > vmax_temp)
                {
                    vmax_temp = Jacobian;
                }
                if (Jacobian < vmin)
                {
                    vmin = Jacobian;
                }
                SA += wts[gp] * Jacobian;
            }
            if (Math.Abs(vmin * vmax_temp) > 0)
            {
                ratio = vmax_temp / vmin;
                if (ratio < 0)
                {
                    ratio = vmax;
                    return SA;
                }
                if (Math.Abs(ratio) < 1)
                {
                    ratio = 1 / ratio;
                }
            }
            else
            {
                ratio = vmax;
            }
            return SA;
        }

        public void SetUserIntegrationRule(Dictionary<uint, List<int>> cells, Dictionary<uint, double[]> nodes, string unitSystem)
		{
            var userSection = new UserBeamMeshSection(cells,nodes,unitSystem);
		}
	}
	
	/// <summary>
	/// Presents caller-supplied cells and node coordinates through IBeamMeshSection, so that
	/// GetIntegrationMesh can read them like any mesh section. The dictionaries are kept by
	/// reference, not copied.
	/// </summary>
	public class UserBeamMeshSection : IBeamMeshSection
	{
		private readonly Dictionary<uint, List<int>> _cells;
		private readonly Dictionary<uint, double[]> _nodes;
		private readonly string _unitSystem;

        internal UserBeamMeshSection(Dictionary<uint, List<int>> cells, Dictionary<uint, double[]> nodes, string unitSystem)
		{
			_cells = cells;
			_nodes = nodes;
			_unitSystem = unitSystem;
            
		}
		public Dictionary<uint, List<int>> GetCells()
        {
            return _cells;
        }

        /// <summary>
        /// When the requested unit system string equals the stored one, the stored dictionary
        /// itself is returned, so a caller's changes to it reach this object. Otherwise a new
        /// dictionary with new three-value arrays is built, which needs every stored node to have
        /// at least three coordinates.
        /// </summary>
        public Dictionary<uint, double[]> GetNodes(string unitsystem)
        {
            Dictionary<uint, double[]> nodes = new Dictionary<uint, double[]>();
            if (unitsystem == _unitSystem){
                return _nodes;
            }

            double convertFactor = 1;

            foreach (var keyValuePair in _nodes)
            {
                nodes[keyValuePair.Key] = new double[]{keyValuePair.Value[0] * convertFactor, keyValuePair.Value[1] * convertFactor, keyValuePair.Value[2] * convertFactor};
            }

            return nodes;
        }
    }
}
