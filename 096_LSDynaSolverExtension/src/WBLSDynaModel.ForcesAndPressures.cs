/*
 * Writes load definitions for the solver input deck: rigid-body forces and moments, nodal forces,
 * prescribed rigid-body angular motion, uniform pressures and hydrostatic pressures. Each is
 * written as a curve, vector or function card followed by the load card that references it by ID.
 * Each writer walks one of the model's load collections and skips suppressed or inactive entries.
 * It resolves geometry to a solver part, node set or segment set through shared helpers such as
 * WriteSingleComponentForDataObject and GetLsdynaPartByWbId, and writes to the StreamWriter it is
 * given. New curve, function and vector IDs come from GetNewCurveId and GetNewVectorId, so the
 * order in which the writers run decides the numbering. Hydrostatic pressure is written in two
 * ways: as per-segment non-uniform loads scaled by a constant curve, or as a segment-set load
 * driven by generated function text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.ACT.Common;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Math;
using Melmedex.Core.Units;
using Melmedex.Math;
using LSDynaSolverExtension.Constants;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords.Boundary;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Load;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    // ReSharper disable UnusedMember.Local
    public partial class WBLSDynaModel
    {
        #region Methods

        /// <summary>
        /// Splits a force evenly over the independent rigid bodies behind the load: each body gets
        /// a rigid-body load card on the same component curve with scale factor 1/n. With 4 bodies
        /// and a curve value of 100, each card carries 0.25 and the bodies together receive 100.
        /// Only X, Y and Z components that are not null or zero get a card, and nothing is written
        /// when no independent body is found.
        /// </summary>
        private void writeRigidBodyForces(StreamWriter file, IBoundaryLoadDataObject obj)
        {
            var keyValueLoadVariation = GetkeyValueLoadVariation(obj);
            var lCoorId = obj.CoordinateSystem.Id;
            var remoteIds = GetIndependentRigidBodies(obj);
            if (remoteIds.Any())
            {
                // n is at least 1 here because of the Any check, so the scale factor below never
                // divides by zero.
                var nRot = remoteIds.Count;
                var componentNames = new List<string> { "ComponentX", "ComponentY", "ComponentZ" };

                var firstBody = true;
                foreach (var wbRot in remoteIds)
                {
                    // Each body maps to its own solver part, whose ID becomes the pid of every
                    // card written for that body.
                    var rotPartId = GetLsdynaPartByWbId((int)wbRot).ID;
                    var components = keyValueLoadVariation.Keys;
                    foreach (var component in components)
                    {
                        if (!componentNames.Contains(component) || obj.IsNullOrZero(component))
                            continue;
                        // Dof turns ComponentX, ComponentY and ComponentZ into the translational
                        // DOF codes 1, 2 and 3.
                        var icomp = Dof(component);
                        var sf = 1.0 / nRot;
                        var load = new LoadRigidBody
                            {lcid = keyValueLoadVariation[component].ID, sf = sf, dof = icomp, pid = rotPartId, cid = lCoorId};
                        // The curve is written once, with the first body, and shared by all bodies.
                        if (firstBody)
                            file.Write(keyValueLoadVariation[component]);
                        file.Write(load);
                    }
                    // Cleared after the first body, so later bodies reference the curves already
                    // in the file instead of writing them again.
                    firstBody = false;
                }
            }
        }

        /// <summary>
        /// Spreads a force over the nodes of its geometry. The node set is written first and its ID
        /// comes back in nid. Then, for each nonzero X, Y or Z component, the curve and a node-set
        /// load card are written with scale factor 1/nodeCount, so 5 nodes get 0.2 each and the set
        /// as a whole carries the curve value.
        /// </summary>
        private void writeFlexibleForce(StreamWriter file, IBoundaryLoadDataObject obj)
        {
            WriteSingleComponentForDataObject(obj, file, ComponentType.NodalComponent, out var nid);

            var keyValueLoadVariation = GetkeyValueLoadVariation(obj);
            var lCoorId = obj.CoordinateSystem.Id;

            foreach (var component in keyValueLoadVariation.Keys)
            {
                var componentNames = new List<string> { "ComponentX", "ComponentY", "ComponentZ" };
                if (!componentNames.Contains(component) || obj.IsNullOrZero(component))
                    continue;
                var icomp = Dof(component);
                var sf = 0.0;
                // With no nodes the factor stays 0.0, which avoids a division by zero and yields a
                // card that applies no load.
                var nNodes = GetNumberOfNodesOfComponent(obj);
                if (nNodes > 0)
                {
                    sf = 1.0 / nNodes;
                }

                var load = new LoadNode {lcid = keyValueLoadVariation[component].ID, sf = sf, dof = icomp, nid = nid, cid = lCoorId};
                // The SET option makes nid refer to the node set written above rather than to a
                // single node.
                load.Options.Add("SET");
                file.Write(keyValueLoadVariation[component]);
                file.Write(load);
            }
        }

        /// <summary>
        /// Returns 0 for any name other than ComponentX, ComponentY or ComponentZ. Both callers
        /// filter to those three names first, so 0 never reaches a written card from them.
        /// </summary>
        private static long Dof(string component)
        {
            long icomp = 0;
            if (component == "ComponentX")
                icomp = 1;
            if (component == "ComponentY")
                icomp = 2;
            if (component == "ComponentZ")
                icomp = 3;
            return icomp;
        }

        private void WriteRemoteForces(StreamWriter file)
        {
            foreach (var force in _remoteForces)
            {
                force.Active();
            }
        }

        /// <summary>
        /// For each non-suppressed user-defined rigid-body force, writes one rigid-body load card
        /// per referenced body, each with its own new extended curve and scale factor 1. Unlike
        /// writeRigidBodyForces, the full magnitude is applied to every body rather than split
        /// between them.
        /// </summary>
        private void WriteRigidBodyForces(StreamWriter file)
        {
            foreach (var userLoad in _rigidbodyforces.Where(x => !x.Suppressed))
            {
                var ids = GetComponentIds(userLoad, out _);

                // Stays 0 when the Coordinate System property is missing or holds something other
                // than an ICoordinateSystem, and is then written as cid 0.
                var lCoorId = 0;
                var coordSysProp = userLoad.Properties.GetByName("Coordinate System");
                if (coordSysProp != null)
                {
                    if (coordSysProp.Value is ICoordinateSystem wbCoordSys)
                        lCoorId = wbCoordSys.Id;
                }

                foreach (var wbRot in ids)
                {
                    var load = new LoadRigidBody();
                    // pid is set only when the part lookup returns a part; otherwise the card
                    // keeps the LoadRigidBody default.
                    if (GetLsdynaPartByWbId(wbRot) != null)
                        load.pid = GetLsdynaPartByWbId(wbRot).ID;

                    var loadType = "Force";
                    var loadComponent = userLoad.Properties.GetByName("Component");
                    // Parses the Component text into the Components enum, with XComponent passed
                    // as the fallback value, and uses the enum's numeric value as the DOF code.
                    long dof = (int)FormulationExtension.ToEnum(loadComponent.ValueString, Components.XComponent);

                    // Moment X, Moment Y and Moment Z switch the curve's load type to Moment;
                    // every other component builds a Force curve.
                    if (loadComponent.ValueString == "Moment X" || loadComponent.ValueString == "Moment Y" || loadComponent.ValueString == "Moment Z")
                        loadType = "Moment";

                    var defineCurve = GetCustomTabularLoadVariation(userLoad, "Magnitude", "Time", "Magnitude", "Time", loadType);
                    // GetExtendedCurve replaces the curve before its ID is read, so the card and
                    // the written curve are the extended one.
                    defineCurve = GetExtendedCurve(defineCurve);
                    // Force
                    load.sf = 1.0;
                    load.dof = dof;
                    load.lcid = defineCurve.ID;
                    load.cid = lCoorId;

                    file.Write(defineCurve);
                    file.Write(load);
                }
            }
        }

        /// <summary>
        /// For each non-suppressed rigid-body angle or angular-velocity load, writes one
        /// prescribed-motion card with the RIGID option per referenced body. A non-global
        /// coordinate system first adds a vector card along the chosen local axis. All bodies of
        /// that load share the vector, while each body gets its own curve.
        /// </summary>
        private void WriteRigidBodiesAngularMotions(StreamWriter file)
        {
            foreach (var userLoad in _rigidangularmotions.Where(x => !x.Suppressed))
            {
                var ids = GetComponentIds(userLoad, out _);

                //Define Vector
                long vectorId = 0; 

                var loadComponent = userLoad.Properties.GetByName("Component");
                long dof = (int)FormulationExtension.ToEnum(loadComponent.ValueString, AngularComponents.RotationX);
                var coordxyz = userLoad.Properties.GetByName("Coordinate System");

                var birth = userLoad.Properties.GetByName("Birth Time");
                // Birth and death times default to 0 when their property is missing.
                double dBirth = 0;
                if (birth != null)
                {
                    dBirth = Convert.ToDouble(birth.Value);
                }

                var death = userLoad.Properties.GetByName("Death Time");
                double dDeath = 0;
                if (death != null)
                {
                    dDeath = Convert.ToDouble(death.Value);
                }

                if (coordxyz != null)
                { 
                    var wbCoordSys = coordxyz.Value as ICoordinateSystem;
                    // A value that is not a coordinate system writes no vector.
                    if (wbCoordSys != null && !wbCoordSys.IsGlobal())
                    {
                        vectorId = GetNewVectorId();
                        if (wbCoordSys != null)
                        {
                            // The vector runs from the origin of system cid to a unit head on the
                            // local axis chosen below; for Rotation Y the head is (0, 1, 0) in
                            // that system.
                            var vector = new DefineVector
                                {ID = vectorId, cid = wbCoordSys.Id, xt = 0.0, yt = 0.0, zt = 0.0};
                            if (loadComponent.ValueString == "Rotation X")
                            {
                                vector.xh = 1.0;
                                vector.yh = 0.0;
                                vector.zh = 0.0;
                                // Once a vector is written, dof becomes 8 and vid names the
                                // vector. A component text other than Rotation X, Y or Z leaves
                                // the head unset here and dof unchanged.
                                dof = 8;
                            }

                            if (loadComponent.ValueString == "Rotation Y")
                            {
                                vector.xh = 0.0;
                                vector.yh = 1.0;
                                vector.zh = 0.0;
                                dof = 8;
                            }

                            if (loadComponent.ValueString == "Rotation Z")
                            {
                                vector.xh = 0.0;
                                vector.yh = 0.0;
                                vector.zh = 1.0;
                                dof = 8;
                            }

                            file.Write(vector);
                        }
                    }
                }

                foreach (var wbRot in ids)
                {
                    var load = new BoundaryPrescribedMotion();
                    // The RIGID option makes sid a part ID, so it is given the solver part of the
                    // body.
                    load.Options.Add("RIGID");
                    if (GetLsdynaPartByWbId(wbRot) != null)
                        load.sid = GetLsdynaPartByWbId(wbRot).ID;

                    var loadType = "Angle";
                    // vad 2 pairs with an Angle curve; a load named Rigid Body Angular Velocity
                    // switches to an Angular Velocity curve with vad 0.
                    long loadVAD = 2;
                    if (userLoad.Name == "Rigid Body Angular Velocity")
                    {
                        loadType = "Angular Velocity";
                        loadVAD = 0;
                    }

                    // A new curve is built, extended and written for every body, so each card in
                    // this loop gets a distinct lcid.
                    var defineCurve = GetCustomTabularLoadVariation(userLoad, "Magnitude", "Time", "Magnitude", "Time", loadType);
                    defineCurve = GetExtendedCurve(defineCurve);

                    load.sf = 1.0;
                    load.dof = dof;
                    load.vad = loadVAD;
                    // vid refers to the vector card written above, or stays zero when none was
                    // written.
                    load.vid = vectorId;
                    load.birth = dBirth;
                    load.death = dDeath;
                    load.lcid = defineCurve.ID;


                    file.Write(defineCurve);
                    file.Write(load);
                }
            }

        }

        /// <summary>
        /// For each non-suppressed pressure that is scoped to geometry entities and defined as
        /// Normal, writes its segment set once. Then, for every curve from GetLoadVariation, it
        /// writes the curve and a segment-set load card on that same set. Pressures with any other
        /// scoping or definition type are skipped.
        /// </summary>
        private void WritePressures(StreamWriter file)
        {
            foreach (var pressure in _pressures)
            {
                if (pressure.Suppressed)
                    continue;
                if (pressure.GeometrySelection.SelectionType != SelectionTypeEnum.GeometryEntities)
                    continue;
                if (pressure.BoundaryLoadDefinitionType != BoundaryLoadDefinitionTypeEnum.Normal)
                    continue;
                WriteSingleComponentForDataObject(pressure, file, ComponentType.SegmentComponent, out var ssid);
                var loadVariation = GetLoadVariation(pressure);

                foreach (var defineCurve in loadVariation)
                {
                    var load = new LoadSegmentSet { lcid = defineCurve.ID, ssid = ssid };
                    file.Write(defineCurve);
                    file.Write(load);
                }
            }
        }

        /// <summary>
        /// Writes hydrostatic pressure as per-segment non-uniform loads. For each non-suppressed
        /// hydrostatic pressure, it forms the free-surface point in user units by adding the
        /// free-surface coordinates to the coordinate system origin component by component. It
        /// builds a plane through that point with the acceleration as normal, and passes both, with
        /// density and acceleration magnitude, to WriteSegmentSetNonUniform for every segment.
        /// </summary>
        private void WriteHydrostaticPressures2(StreamWriter file)
        {
            foreach (var pressure in _hydrostaticPressures)
            {
                if (pressure.Suppressed)
                    continue;

                var coordinateSystem = pressure.CoordinateSystem;
                // The origin components become Quantities in the current length unit so they can
                // be added to the free-surface coordinate quantities.
                var origin = coordinateSystem.Origin.ToArray();
                var lengthUnit = GetCurrentUnitFromQuantityName("Length");
                var x0 = new Quantity(origin[0], lengthUnit);
                var y0 = new Quantity(origin[1], lengthUnit);
                var z0 = new Quantity(origin[2], lengthUnit);

                var hydropressure = pressure as IHydrostaticPressure;
                // Segments are fetched before the IHydrostaticPressure check; a pressure that does
                // not implement that interface writes nothing.
                var segments = GetSegments(pressure);

                if (hydropressure != null)
                {
                    var hydroAcclereration = hydropressure.HydrostaticAcceleration;
                    var fluidDensity = hydropressure.FluidDensity;
                    var fluidRho = UnitConverter.ConvertToUserUnitSystem(fluidDensity);
                    var freesurfaceCoords = hydropressure.FreeSurfaceCoordinates;
                    var accelUnit = hydroAcclereration[0].Unit;
                    var accelX = (float)hydroAcclereration[0].Value;
                    var accelY = (float)hydroAcclereration[1].Value;
                    var accelZ = (float)hydroAcclereration[2].Value;
                    var accel = new Vector3f(accelX, accelY, accelZ);
                    // Only the magnitude of the acceleration is kept as a scalar, so (0, -9.81, 0)
                    // gives 9.81; the direction lives on in the plane normal.
                    var accelnorm = new Quantity((double)accel.Magnitude, accelUnit);
                    var accelnormsi = UnitConverter.ConvertToUserUnitSystem(accelnorm);

                    var x = (freesurfaceCoords[0] + x0).ConvertUnit(Mesh.Unit).Value;
                    var y = (freesurfaceCoords[1] + y0).ConvertUnit(Mesh.Unit).Value;
                    var z = (freesurfaceCoords[2] + z0).ConvertUnit(Mesh.Unit).Value;

                    var xs = (float)UnitConverter.ConvertToUserUnitSystem((freesurfaceCoords[0] + x0));
                    var ys = (float)UnitConverter.ConvertToUserUnitSystem((freesurfaceCoords[1] + y0));
                    var zs = (float)UnitConverter.ConvertToUserUnitSystem((freesurfaceCoords[2] + z0));

                    var freesurfaceLocation = new Vector3f(xs, ys, zs);
                    // The plane has the acceleration vector as its normal and contains the
                    // free-surface point; node depths are measured against it.
                    var originPlane = new Plane3f(accel, freesurfaceLocation);


                    if (pressure.GeometrySelection.SelectionType == SelectionTypeEnum.GeometryEntities)
                    {
                        // Evaluated once per pressure and reused for the curve of every segment.
                        var brelax = LoadIsActiveForDynamicRelaxation(pressure);
                        foreach (var segment in segments)
                        {
                            WriteSegmentSetNonUniform(file, segment, originPlane, freesurfaceLocation, fluidRho, accelnormsi, brelax);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one non-uniform segment load for a list of node IDs. The load direction is the
        /// negated normal of the first three nodes. Each node gets rho·|a|·depth when it lies on
        /// the loaded side of the free surface and 0 otherwise. The values are divided by the
        /// largest magnitude to give factors, and a new constant curve at that largest value
        /// supplies the scale. Nothing is written when the mesh is not a MeshWrapper or when every
        /// node pressure is within Epsilon of zero.
        /// </summary>
        private void WriteSegmentSetNonUniform(StreamWriter file, List<int> segment, Plane3f originPlane, Vector3f freesurfaceLocation, double fluidDensity, double accelnorm, bool brelax)
        {
            var meshData = Analysis.MeshData;
            var gscale = meshData.Unit;
            var meshWrapper = meshData as MeshWrapper;

            if (meshWrapper != null)
            {
                var crd1 = new Vector3f(meshWrapper.NodeXYZById(segment.ElementAt(0)));
                var crd2 = new Vector3f(meshWrapper.NodeXYZById(segment.ElementAt(1)));
                var crd3 = new Vector3f(meshWrapper.NodeXYZById(segment.ElementAt(2)));
                // The cross product of the two edges from the first node gives the segment normal
                // by node order; negating it reverses the direction stored in V1 to V3.
                var cp = Vector3f.Cross(crd2 - crd1, crd3 - crd1);
                var dir = -cp;
                dir.Normalize();

                var pvector = new List<double>();
                foreach (var node in segment)
                {
                    var nloc = meshWrapper.NodeXYZById(node);
                    // Node coordinates are scaled by _lengthfac before any distance is taken, so
                    // depths and pressures come from the scaled coordinates.
                    var x = nloc[0] * _lengthfac;
                    var y = nloc[1] * _lengthfac;
                    var z = nloc[2] * _lengthfac;
                    var position = new Vector3f(new[] { x, y, z });
                    var plane = new Plane3f(originPlane.Normal, position);
                    // The depth is the distance from the free-surface point to a plane through
                    // this node parallel to the free surface. Pressure grows linearly with it: rho
                    // 1000, |a| 10 and depth 2 give 20000.
                    var distance = plane.GetDistanceTo(freesurfaceLocation);

                    Quantity distanceq = new Quantity(distance, Mesh.Unit);
                    var pressure = fluidDensity * accelnorm * distance;

                    var pos = plane.ProjectTo(freesurfaceLocation);
                    // Projecting the free-surface point onto the node plane and dotting the offset
                    // with the normal tells which side of the free surface the node is on. Only a
                    // negative result keeps the pressure; the rest get 0.
                    var d = (pos - freesurfaceLocation).DotProduct(originPlane.Normal);
                    if (d < 0)
                    {
                        pvector.Add(pressure);
                    }
                    else
                    {
                        pvector.Add(0);
                    }
                }

                var nonzeros = pvector.Select(value => System.Math.Abs(value)).ToList();
                // The maximum is taken over absolute values. The list is never empty here, because
                // ElementAt(2) above already required at least three nodes.
                var maxPressure = nonzeros.Max();
                if (maxPressure > Epsilon)
                {
                    var segmentSet = new LoadSegmentNonUniform();

                    segmentSet.V1 = dir[0];
                    segmentSet.V2 = dir[1];
                    segmentSet.V3 = dir[2];
                    // Nodes are filled in order up to eight, and any node past the eighth gets no
                    // factor. For example, pressures [0, 500, 1000, 1000] with a maximum of 1000
                    // give factors 0, 0.5, 1 and 1.
                    if (pvector.Count >= 3)
                    {
                        segmentSet.p1 = pvector[0] / maxPressure;
                        segmentSet.p2 = pvector[1] / maxPressure;
                        segmentSet.p3 = pvector[2] / maxPressure;
                        segmentSet.n1 = segment.ElementAt(0);
                        segmentSet.n2 = segment.ElementAt(1);
                        segmentSet.n3 = segment.ElementAt(2);
                    }

                    if (pvector.Count >= 4)
                    {
                        segmentSet.p4 = pvector[3] / maxPressure;
                        segmentSet.n4 = segment.ElementAt(3);
                    }

                    if (pvector.Count >= 5)
                    {
                        segmentSet.p5 = pvector[4] / maxPressure;
                        segmentSet.n5 = segment.ElementAt(4);
                    }

                    if (pvector.Count >= 6)
                    {
                        segmentSet.p6 = pvector[5] / maxPressure;
                        segmentSet.n6 = segment.ElementAt(5);
                    }


                    if (pvector.Count >= 7)
                    {
                        segmentSet.p7 = pvector[6] / maxPressure;
                        segmentSet.n7 = segment.ElementAt(6);
                    }

                    if (pvector.Count >= 8)
                    {
                        segmentSet.p8 = pvector[7] / maxPressure;
                        segmentSet.n8 = segment.ElementAt(7);
                    }

                    var defineCurve = new DefineCurve();
                    // Every segment gets its own new curve, even when several segments share the
                    // same maximum pressure.
                    var newcurveId = GetNewCurveId();
                    defineCurve.ID = newcurveId;
                    segmentSet.lcid = newcurveId;

                    // sidr is set to 2 only for pressures flagged as active for dynamic
                    // relaxation; otherwise the curve keeps its default.
                    if (brelax)
                        defineCurve.sidr = 2;

                    // The curve holds maxPressure flat from 0 through endtime and on to ten times
                    // endtime. Factor times curve therefore reproduces each node's pressure for
                    // the whole run, e.g. 0.5 × 1000 = 500.
                    var endtime = Endtime;
                    var p1 = new CurvePoint();
                    var p2 = new CurvePoint();
                    var p3 = new CurvePoint();
                    p1.X = 0.0;
                    p1.Y = maxPressure;
                    p2.X = endtime;
                    p2.Y = maxPressure;
                    p3.X = (10 * endtime);
                    p3.Y = maxPressure;
                    defineCurve.AddPoint(p1);
                    defineCurve.AddPoint(p2);
                    defineCurve.AddPoint(p3);

                    file.Write(defineCurve);
                    file.Write(segmentSet);
                }
            }
        }

        /// <summary>
        /// Writes hydrostatic pressure as a function-driven segment-set load. For each active
        /// hydrostatic pressure, it rotates the free-surface coordinates into global axes, offsets
        /// them by the coordinate system origin, and converts point, acceleration and density to
        /// user units. It then writes the segment set, a segment-set load and a function card whose
        /// generated text evaluates the pressure at each point.
        /// </summary>
        private void WriteHydrostaticPressures(StreamWriter file)
        {
            foreach (var pressure in _hydrostaticPressures)
            {
                if (pressure.Active())
                {
                    var coordinateSystem = pressure.CoordinateSystem;
                    var origin = coordinateSystem.Origin.ToArray();
                    var lengthUnit = GetCurrentUnitFromQuantityName("Length");
                    var x0 = new Quantity(origin[0], lengthUnit);
                    var y0 = new Quantity(origin[1], lengthUnit);
                    var z0 = new Quantity(origin[2], lengthUnit);

                    var hydropressure = pressure as IHydrostaticPressure;
                    if (hydropressure != null)
                    {
                        var freesurfaceCoords = hydropressure.FreeSurfaceCoordinates;
                        var shell = hydropressure.ShellFace;

                        var x = freesurfaceCoords[0];
                        var y = freesurfaceCoords[1];
                        var z = freesurfaceCoords[2];

                        if (!coordinateSystem.IsGlobal())
                        {
                            // Global coordinates are x·X + y·Y + z·Z over the local axes, so local
                            // (1, 0, 0) in a system whose X axis is global Y becomes (0, 1, 0).
                            var transx = x * coordinateSystem.XAxis.ToArray()[0] + y * coordinateSystem.YAxis.ToArray()[0] +
                                         z * coordinateSystem.ZAxis.ToArray()[0];
                            var transy = x * coordinateSystem.XAxis.ToArray()[1] + y * coordinateSystem.YAxis.ToArray()[1] +
                                         z * coordinateSystem.ZAxis.ToArray()[1];
                            var transz = x * coordinateSystem.XAxis.ToArray()[2] + y * coordinateSystem.YAxis.ToArray()[2] +
                                         z * coordinateSystem.ZAxis.ToArray()[2];
                            x = transx;
                            y = transy;
                            z = transz;
                        }

                        var x0X = UnitConverter.ConvertToUserUnitSystem(x + x0);
                        var y0Y = UnitConverter.ConvertToUserUnitSystem(y + y0);
                        var z0Z = UnitConverter.ConvertToUserUnitSystem(z + z0);

                        var hydrostaticAccel = hydropressure.HydrostaticAcceleration;
                        var accelX = UnitConverter.ConvertToUserUnitSystem(hydrostaticAccel[0]);
                        var accelY = UnitConverter.ConvertToUserUnitSystem(hydrostaticAccel[1]);
                        var accelZ = UnitConverter.ConvertToUserUnitSystem(hydrostaticAccel[2]);

                        // The acceleration is rotated the same way unless the definition type is
                        // AxisDefinedAsDirection, in which case its components are used as given.
                        if (!coordinateSystem.IsGlobal() && (pressure.BoundaryLoadDefinitionType != BoundaryLoadDefinitionTypeEnum.AxisDefinedAsDirection))
                        {
                            var accelXT = accelX * coordinateSystem.XAxis.ToArray()[0] + accelY * coordinateSystem.YAxis.ToArray()[0] +
                                          accelZ * coordinateSystem.ZAxis.ToArray()[0];
                            var accelYT = accelX * coordinateSystem.XAxis.ToArray()[1] + accelY * coordinateSystem.YAxis.ToArray()[1] +
                                          accelZ * coordinateSystem.ZAxis.ToArray()[1];
                            var accelZT = accelX * coordinateSystem.XAxis.ToArray()[2] + accelY * coordinateSystem.YAxis.ToArray()[2] +
                                          accelZ * coordinateSystem.ZAxis.ToArray()[2];
                            accelX = accelXT;
                            accelY = accelYT;
                            accelZ = accelZT;
                        }


                        var fluidDensity = hydropressure.FluidDensity;
                        var rho = UnitConverter.ConvertToUserUnitSystem(fluidDensity);

                        if (pressure.GeometrySelection.SelectionType == SelectionTypeEnum.GeometryEntities)
                        {
                            WriteSingleComponentForDataObject(pressure, file, ComponentType.SegmentComponent, out var ssid);
                            // FUNCTION
                            var curveId = GetNewCurveId();
                            var defineFunction = new DefineFunction();
                            defineFunction.ID = curveId;
                            // 0.1 is passed as trise, and the shell face decides the sign of the
                            // returned pressure.
                            var functionString = GetHydrostaticFunction(0.1, accelX, accelY, accelZ, x0X, y0Y, z0Z, rho, shell);
                            defineFunction.FunctionBody = functionString;

                            var loadSet = new LoadSegmentSet();
                            loadSet.lcid = curveId;
                            loadSet.ssid = ssid;

                            // The load card is written before the function card it references.
                            file.Write(loadSet);
                            file.Write(defineFunction);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text of a function hpres(t, x, y, z, x0, y0, z0) with the free-surface point,
        /// acceleration and density embedded as literals. The function returns fac·rho·a·(ref −
        /// position), where fac is −1 for the bottom shell face and 1 otherwise, and it returns 0
        /// wherever that product is not positive.
        /// </summary>
        private string GetHydrostaticFunction(double trise, double accelx, double accelY, double accelZ,
                                                double refx, double refy, double refz, double rho, ShellFaceTypeEnum shellFace)
        {
            var text = new System.Text.StringBuilder();
            text.AppendLine("float hpres(float t, float x, float y, float z, float x0, float y0,");
            text.AppendLine("float z0)");
            text.AppendLine("{");
            text.AppendLine("  float  fac, trise, refx, refy, refz, rho, accelx, accely, accelz;");
            // InvariantCulture keeps a period as the decimal separator whatever the machine
            // locale, so 9.81 is never written as 9,81 in the function text.
            var ltrise = "  trise=" + trise.ToString(CultureInfo.InvariantCulture) + "; ";
            var lrefx = "refx=" + refx.ToString(CultureInfo.InvariantCulture) + "; ";
            var lrefy = "refy=" + refy.ToString(CultureInfo.InvariantCulture) + "; ";
            var lrefz = "refz=" + refz.ToString(CultureInfo.InvariantCulture) + "; ";
            var lrho = "rho=" + rho.ToString(CultureInfo.InvariantCulture) + "; ";
            var laccelx = "accelx=" + accelx.ToString(CultureInfo.InvariantCulture) + "; ";
            var laccely = "accely=" + accelY.ToString(CultureInfo.InvariantCulture) + "; ";
            var laccelz = "accelz=" + accelZ.ToString(CultureInfo.InvariantCulture) + "; ";
            text.AppendLine(ltrise);
            text.AppendLine(lrefx);
            text.AppendLine(lrefy);
            text.AppendLine(lrefz);
            text.AppendLine(lrho);
            text.AppendLine(laccelx);
            text.AppendLine(laccely);
            text.AppendLine(laccelz);
            if (shellFace == ShellFaceTypeEnum.Bottom)
            {
                text.AppendLine("  fac=-1.0;");
            }
            else
            {
                text.AppendLine("  fac=1.0;");
            }

            text.AppendLine("  float  pressure;");
            // With rho 1000, accely 10, refy 0 and a point at y = −2, the pressure is 1000·10·2 =
            // 20000.
            text.AppendLine("  pressure = rho*accelx*(refx-x) + rho*accely*(refy-y) + rho*accelz*(refz-z);");
            // A point on the other side of the reference gives a non-positive value, and setting
            // fac to zero leaves it unloaded.
            text.AppendLine("  if(pressure<=0.0) fac=0.0;");
            text.AppendLine("  return fac*pressure;");
            text.AppendLine("}");
            var c = text.ToString();
            return c;
        }

        private float hpres(float t, float x, float y, float z,
                            float x0, float y0, float z0)
        {
            var trise = 0.1F;
            var refx = 0.0F;
            var refy = 0.1F;
            var refz = 0.0F;
            var rho = 1000.0F;
            var accelx = 0.0F;
            var accely = 10.0F;
            var accelz = 0.0F;
            if (t <= trise)
            {
                float fac = t / trise;
            }


            var pressure = rho * (accelx * (refx - x) + (accely * (refy - y) + accelz * (refz - z)));
            if (pressure <= 0.0)
                return pressure;
            return 0.0F;
        }

        /// <summary>
        /// For each non-suppressed line pressure, writes the curve of every nonzero X, Y or Z
        /// component. It then maps the selected geometry IDs to element IDs and builds a local
        /// frame for each element with GetBeamCoordinateSystem.
        /// </summary>
        private void WriteLinePressures(StreamWriter file)
        {
            foreach (var linepressuretype in _linePressures)
            {
                if (!linepressuretype.Suppressed)
                {
                    var keyValueLoadVariation = GetkeyValueLoadVariation(linepressuretype);
                    var lCoorId = linepressuretype.CoordinateSystem.Id;

                    foreach (var component in keyValueLoadVariation.Keys)
                    {
                        var componentNames = new List<string> { "ComponentX", "ComponentY", "ComponentZ" };
                        if (!componentNames.Contains(component) || linepressuretype.IsNullOrZero(component))
                            continue;
                        file.Write(keyValueLoadVariation[component]);
                    }

                    var ids = linepressuretype.GeometrySelection.Ids.ToList();
                    var elementIds = GetElementsIdsFromRegionIds(ids);
                    foreach (var element in elementIds)
                    {
                        var csIn = GetBeamCoordinateSystem(Mesh.ElementById(element));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the node position as a three-element array, the form the Vector3D constructor
        /// takes below.
        /// </summary>
        public static double[] Coordinates(INode node) => new [] { node.X, node.Y, node.Z };

        /// <summary>
        /// Builds a Cartesian frame at the first node. Z runs from node 0 to node 1. The third
        /// node, rotated a quarter turn about Z, fixes a plane whose negated normal becomes Y, and
        /// X is formed from Z and Y. The element must have at least three nodes.
        /// </summary>
        private static CoordinateSystem GetBeamCoordinateSystem(IElement beam)
        {
            var p1 = new Vector3D(Coordinates(beam.Nodes[0]));
            var p2 = new Vector3D(Coordinates(beam.Nodes[1]));
            var p3 = new Vector3D(Coordinates(beam.Nodes[2]));

            var zaxis = new Vector3D(p2 - p1);
            zaxis.Normalize();

            // Rotating the third node's offset by π/2 about the element axis gives a plane turned
            // a quarter turn from the plane of the three original nodes.
            var temp = Matrix4D.CreateRotate(zaxis, System.Math.PI / 2);

            var vec = temp.Transform(p3 - p1);
            p3 = p1 + vec;
            var plane = new Plane3D(p1, p2, p3);
            var neg = -plane.Normal;
            neg.Normalize();
            var xaxis = zaxis * neg;

            return new CoordinateSystem(CoordinateSystemTypeEnum.Cartesian) { Origin = p1.XYZ(), XAxis = xaxis.XYZ(), YAxis = neg.XYZ(), ZAxis = zaxis.XYZ() };
        }

        /// <summary>
        /// For each active moment, writes its part and then, for each X, Y or Z component, the
        /// curve and a rigid-body load card on DOF 5, 6 or 7. Unlike the force writers, components
        /// with a null or zero value are not skipped, and no scale factor is set on the card.
        /// </summary>
        private void WriteMoments(StreamWriter file)
        {
            foreach (var moment in _moments)
            {
                if (moment.Active())
                {
                    WriteSingleComponentForDataObject(moment, file, ComponentType.Part, out var pid);

                    var keyValueLoadVariation = GetkeyValueLoadVariation(moment);
                    var lCoorId = moment.CoordinateSystem.Id;

                    foreach (var component in keyValueLoadVariation.Keys)
                    {
                        var componentNames = new List<string> { "ComponentX", "ComponentY", "ComponentZ" };
                        if (!componentNames.Contains(component))
                            continue;
                        // X, Y and Z map to the moment DOF codes 5, 6 and 7, not the translational
                        // codes 1 to 3 returned by Dof.
                        int icomp = 0;
                        if (component == "ComponentX")
                            icomp = 5;
                        if (component == "ComponentY")
                            icomp = 6;
                        if (component == "ComponentZ")
                            icomp = 7;
                        var load = new LoadRigidBody
                            {lcid = keyValueLoadVariation[component].ID, dof = icomp, pid = pid, cid = lCoorId};
                        file.Write(keyValueLoadVariation[component]);
                        file.Write(load);
                    }
                }
            }
        }

        #endregion Methods
    }

    // ReSharper restore UnusedMember.Local
}
