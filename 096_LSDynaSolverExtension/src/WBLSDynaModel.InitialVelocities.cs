/*
 * Turns initial velocity and prescribed motion inputs into LS-DYNA records and writes them to the
 * deck. The Create methods build one flexible-body or rigid-body velocity record from three
 * component values and a coordinate system; they set neither sid nor pid. The two write methods
 * group those records by sid or pid, fold translation and rotation entries for the same body into
 * one record, convert local components to global where needed, and then write them. The boundary
 * writer builds node or part sets for each unsuppressed prescribed displacement, velocity or
 * acceleration load. For each set and component it writes the load curve, an optional direction
 * vector, and the motion card that refers to them.
 */
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.Core.Units;
using LSDynaSolverExtension.KeyWords;
using LSDynaSolverExtension.KeyWords.Boundary;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Initial;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        /// <summary>
        /// Builds one flexible-body velocity record. For the Velocity, ParticleVelocity and
        /// RotationAboutAxis types, values must hold at least three entries, read as X, Y and Z.
        /// For any other type the velocity fields keep their defaults. With a null coordinate
        /// system, icid and the centre fields are not touched.
        /// </summary>
        private InitialVelocityGeneration CreateInitialVelocityGeneration(List<double> values, StructuralInitialConditionTypeEnum type, ICoordinateSystem coordinateSystem)
        {
            var velocity = new InitialVelocityGeneration();
            if (coordinateSystem != null)
            {
                long coordinateSystemId = coordinateSystem.Id;
                velocity.icid = coordinateSystemId;
                // Only a non-zero system ID gets a centre. Its origin becomes xc, yc and zc, which
                // the rotation branch below relies on for the spin centre.
                if (coordinateSystemId != 0)
                {

                    var coordinates = coordinateSystem.Origin.ToArray();
                    var unit = GetCurrentUnitFromQuantityName("Length");
                    // The origin is read in the current length unit and converted to the unit
                    // system's length unit. For example, an origin X of 10 in millimetres becomes
                    // 0.01 if the reference unit is metres.
                    Quantity xOrigin = new(coordinates[0], unit);
                    Quantity yOrigin = new(coordinates[1], unit);
                    Quantity zOrigin = new(coordinates[2], unit);
                    var unitReference = GetLengthUnitForUnitSystem();

                    velocity.xc = xOrigin.GetConvertedValue(unitReference);
                    velocity.yc = yOrigin.GetConvertedValue(unitReference);
                    velocity.zc = zOrigin.GetConvertedValue(unitReference);

                }
            }

            // Translation is written as given, in the system named by icid, so a local system is
            // left for the solver to resolve.
            if (type == StructuralInitialConditionTypeEnum.Velocity)
            {
                velocity.vx = values[0];
                velocity.vy = values[1];
                velocity.vz = values[2];
            }
            // Particle velocity is stored in the same fields and the same way as ordinary
            // velocity.
            if (type == StructuralInitialConditionTypeEnum.ParticleVelocity)
            {
                velocity.vx = values[0];
                velocity.vy = values[1];
                velocity.vz = values[2];
            }
            if (type == StructuralInitialConditionTypeEnum.RotationAboutAxis)
            {
                // The axis vector is stored as magnitude plus unit direction. Example: values (0,
                // 3, 4) give omega 5 and direction (0, 0.6, 0.8). A zero vector makes omega 0 and
                // the direction stays zero.
                velocity.omega = Math.Sqrt(values[0] * values[0] + values[1] * values[1] + values[2] * values[2]);
                // The fallback of 1.0 only avoids dividing by zero; with a zero vector the
                // quotients are zero anyway.
                double norm = velocity.omega > 0 ? velocity.omega : 1.0;
                velocity.nx = values[0] / norm;
                velocity.ny = values[1] / norm;
                velocity.nz = values[2] / norm;

                // Rotation output is always written with icid 0, so a non-global axis is rotated
                // into global components below instead of being left to the solver.
                velocity.icid = 0;
                // The test uses the system's own ID because icid has just been reset to 0. A
                // global system with a non-zero ID keeps the components as given.
                if (coordinateSystem is not null && coordinateSystem.Id != 0)
                {
                    if (!coordinateSystem.IsGlobal())
                    {
                        // Each global component is the sum of the local components times the
                        // matching entry of each local axis. Example: local (1, 0, 0) with XAxis
                        // (0, 1, 0) gives global (0, 1, 0).
                        double nx = values[0] * coordinateSystem.XAxis.ToArray()[0] + values[1] * coordinateSystem.YAxis.ToArray()[0] + values[2] * coordinateSystem.ZAxis.ToArray()[0];
                        double ny = values[0] * coordinateSystem.XAxis.ToArray()[1] + values[1] * coordinateSystem.YAxis.ToArray()[1] + values[2] * coordinateSystem.ZAxis.ToArray()[1];
                        double nz = values[0] * coordinateSystem.XAxis.ToArray()[2] + values[1] * coordinateSystem.YAxis.ToArray()[2] + values[2] * coordinateSystem.ZAxis.ToArray()[2];

                        // The magnitude is unchanged by the rotation, so dividing by the earlier
                        // omega still gives a unit vector.
                        velocity.nx = nx / norm;
                        velocity.ny = ny / norm;
                        velocity.nz = nz / norm;
                    }

                }
            }

            return velocity;
        }

        /// <summary>
        /// Builds one rigid-body velocity record. Unlike the flexible case, no centre is set, and
        /// for translation icid keeps the coordinate system ID. values needs at least three entries
        /// for the Velocity and RotationAboutAxis types.
        /// </summary>
        private InitialVelocityRigidBody CreateInitialVelocityRigidBody(List<double> values, StructuralInitialConditionTypeEnum type, ICoordinateSystem coordinateSystem)
        {
            var velocity = new InitialVelocityRigidBody();
            if (coordinateSystem != null)
            {
                long coordinateSystemId = coordinateSystem.Id;
                velocity.icid = coordinateSystemId;

            }

            if (type == StructuralInitialConditionTypeEnum.Velocity)
            {
                velocity.vx = values[0];
                velocity.vy = values[1];
                velocity.vz = values[2];
            }
            if (type == StructuralInitialConditionTypeEnum.RotationAboutAxis)
            {
                // The angular components are kept as a vector rather than split into magnitude and
                // direction.
                velocity.vxr = values[0];
                velocity.vyr = values[1];
                velocity.vzr = values[2];

                // Like the flexible case, rigid-body spin is written in global components with
                // icid 0, so a local axis is rotated below.
                velocity.icid = 0;
                if (coordinateSystem is not null && coordinateSystem.Id != 0)
                {
                    if (!coordinateSystem.IsGlobal())
                    {
                        double nx = values[0] * coordinateSystem.XAxis.ToArray()[0] + values[1] * coordinateSystem.YAxis.ToArray()[0] + values[2] * coordinateSystem.ZAxis.ToArray()[0];
                        double ny = values[0] * coordinateSystem.XAxis.ToArray()[1] + values[1] * coordinateSystem.YAxis.ToArray()[1] + values[2] * coordinateSystem.ZAxis.ToArray()[1];
                        double nz = values[0] * coordinateSystem.XAxis.ToArray()[2] + values[1] * coordinateSystem.YAxis.ToArray()[2] + values[2] * coordinateSystem.ZAxis.ToArray()[2];

                        // The rotated vector is stored as is, without normalising, so its length
                        // stays the entered angular speed.
                        velocity.vxr = nx ;
                        velocity.vyr = ny;
                        velocity.vzr = nz;
                    }

                }


            }



            return velocity;
        }

        /// <summary>
        /// Merges and writes flexible-body velocity records. Records are grouped by sid. For
        /// example, three records with sid 5, where the first is a translation, the second a
        /// rotation and the third anything, become one written record, and the third is dropped. A
        /// body with no matching partner is written from its first record alone.
        /// </summary>
        private void writeBodiesInitialVelocities(StreamWriter file, List<InitialVelocityGeneration> velocities)
        {
            List<InitialVelocityGeneration> bodiesVelocities = new();
            // The set deduplicates the sid values, so each body is processed once even when it has
            // several records.
            var bodyIds = new HashSet<long>();
            foreach (var velocity in velocities)
            {
                bodyIds.Add(velocity.sid);
            }

            foreach (int bodyId in bodyIds)
            {
                List<InitialVelocityGeneration> BodyVelocities = velocities.FindAll(o => o.sid == bodyId).ToList();
                if (BodyVelocities.Any())
                {
                    if (BodyVelocities.Count > 1)
                    {

                        // Several entries for one body are folded into the first one. Only one
                        // partner entry is merged in; any further entries for the same body are
                        // dropped.
                        var velocity = BodyVelocities.First();
                        // Taking the first record out of the list keeps it from being picked as
                        // its own merge partner.
                        BodyVelocities.Remove(velocity);
                        //if there is translation velocity and ratation omega then merge the two
                        if (Math.Abs(velocity.vx) > Epsilon || Math.Abs(velocity.vy) > Epsilon || Math.Abs(velocity.vz) > Epsilon)
                        {

                            // The first entry carries translation, so the rotation data (omega,
                            // axis and centre) is taken from the first other entry that has a
                            // nonzero omega.
                            var velocityWithRotation = BodyVelocities.FirstOrDefault(o => Math.Abs(o.omega) > Epsilon);
                            // If no other record has a rotation, the first record is written alone
                            // and the remaining ones are lost.
                            if (velocityWithRotation != null)
                            {
                                velocity.omega = velocityWithRotation.omega;
                                velocity.nx = velocityWithRotation.nx;
                                velocity.ny = velocityWithRotation.ny;
                                velocity.nz = velocityWithRotation.nz;

                                velocity.xc = velocityWithRotation.xc;
                                velocity.yc = velocityWithRotation.yc;
                                velocity.zc = velocityWithRotation.zc;

                                // The merged record keeps a single icid, and the rotation part is
                                // already global with icid 0, so the translation is rotated into
                                // global components before icid is reset to 0.
                                if (velocity.icid != 0)
                                {
                                    // The record's icid is looked up as a coordinate system ID.
                                    // The system's three axes then act as the columns of the
                                    // local-to-global rotation.
                                    var coordDef = _analysis.CoordinateSystemById((int)velocity.icid);
                                    var nx = velocity.vx * coordDef.XAxis.ToArray()[0] +
                                        velocity.vy * coordDef.YAxis.ToArray()[0] +
                                        velocity.vz * coordDef.ZAxis.ToArray()[0];
                                    var ny = velocity.vx * coordDef.XAxis.ToArray()[1] +
                                        velocity.vy * coordDef.YAxis.ToArray()[1] +
                                        velocity.vz * coordDef.ZAxis.ToArray()[1];
                                    var nz = velocity.vx * coordDef.XAxis.ToArray()[2] +
                                        velocity.vy * coordDef.YAxis.ToArray()[2] +
                                        velocity.vz * coordDef.ZAxis.ToArray()[2];
                                    velocity.vx = nx;
                                    velocity.vy = ny;
                                    velocity.vz = nz;
                                    velocity.icid = 0;
                                }

                            }
                        }
                        //if there is rotation and transloation velocity then merge them
                        else
                        {
                            // The first entry has no translation, so the translation is taken from
                            // the first other entry that has one, converted to global if it was
                            // given in a local system, because the merged record keeps the first
                            // entry's icid.
                            var velocityWithTranslation = BodyVelocities.FirstOrDefault(o => Math.Abs(o.vx) > Epsilon || Math.Abs(o.vy) > Epsilon || Math.Abs(o.vz) > Epsilon);
                            // If no other record has a translation either, the first record is
                            // written unchanged.
                            if (velocityWithTranslation != null)
                            {
                                // A global translation is copied directly; a local one is rotated
                                // with the axes of its own system.
                                if (velocityWithTranslation.icid == 0)
                                {
                                    velocity.vx = velocityWithTranslation.vx;
                                    velocity.vy = velocityWithTranslation.vy;
                                    velocity.vz = velocityWithTranslation.vz;
                                }
                                else
                                {
                                    var coordDef = _analysis.CoordinateSystemById((int)velocityWithTranslation.icid);
                                    var nx = velocityWithTranslation.vx * coordDef.XAxis.ToArray()[0] +
                                        velocityWithTranslation.vy * coordDef.YAxis.ToArray()[0] +
                                        velocityWithTranslation.vz * coordDef.ZAxis.ToArray()[0];
                                    var ny = velocityWithTranslation.vx * coordDef.XAxis.ToArray()[1] +
                                        velocityWithTranslation.vy * coordDef.YAxis.ToArray()[1] +
                                        velocityWithTranslation.vz * coordDef.ZAxis.ToArray()[1];
                                    var nz = velocityWithTranslation.vx * coordDef.XAxis.ToArray()[2] +
                                        velocityWithTranslation.vy * coordDef.YAxis.ToArray()[2] +
                                        velocityWithTranslation.vz * coordDef.ZAxis.ToArray()[2];
                                    velocity.vx = nx;
                                    velocity.vy = ny;
                                    velocity.vz = nz;
                                    velocity.icid = 0;
                                }
                            }
                        }
                        // Exactly one record per body reaches the output list when the body had
                        // more than one record.
                        bodiesVelocities.Add(velocity);
                    }
                    else
                    {
                        // A body with a single entry is written unchanged, including any non-zero
                        // icid.
                        bodiesVelocities.AddRange(BodyVelocities);
                    }
                }
            }
            // The phase flag is set on every written record: 0 when velocities apply immediately,
            // 1 otherwise.
            var velocityAppliedAt = velocityAreAppliedImmediatly() ? 0 : 1;
            // The phase flag is applied only here, after merging, so merged and single records get
            // the same value.
            foreach (var velocity in bodiesVelocities)
            {
                velocity.phase = velocityAppliedAt;
                file.Write(velocity);
            }
        }

        /// <summary>
        /// Merges and writes rigid-body velocity records, grouped by pid. It follows the same
        /// first-record merge rule as the flexible version. The rotation partner is found by a
        /// non-zero angular vector instead of omega, and no centre is copied. Unlike the flexible
        /// version, no phase flag is set.
        /// </summary>
        private void writeRigidBodiesInitialVelocities(StreamWriter file, List<InitialVelocityRigidBody> velocities)
        {
            List<InitialVelocityRigidBody> bodiesVelocities = new();
            var bodyIds = new HashSet<long>();
            foreach (var velocity in velocities)
            {
                bodyIds.Add(velocity.pid);
            }

            // As in the flexible version, records beyond the first partner for a part are dropped.
            foreach (int bodyId in bodyIds)
            {
                List<InitialVelocityRigidBody> BodyVelocities = velocities.FindAll(o => o.pid == bodyId).ToList();
                if (BodyVelocities.Any())
                {
                    if (BodyVelocities.Count > 1)
                    {
                        var velocity = BodyVelocities.First();
                        BodyVelocities.Remove(velocity);
                        // Same merge rule as for flexible bodies; the rotation part is global with
                        // icid 0, so a local translation is rotated into global components.
                        if (Math.Abs(velocity.vx) > Epsilon || Math.Abs(velocity.vy) > Epsilon || Math.Abs(velocity.vz) > Epsilon)
                        {
                            // The first record has a translation here, so its rotation comes from
                            // another record.
                            var velocityWithRotation = BodyVelocities.FirstOrDefault(o => Math.Abs(o.vxr) > Epsilon || Math.Abs(o.vyr) > Epsilon || Math.Abs(o.vzr) > Epsilon);
                            if (velocityWithRotation != null)
                            {
                                velocity.vxr = velocityWithRotation.vxr;
                                velocity.vyr = velocityWithRotation.vyr;
                                velocity.vzr = velocityWithRotation.vzr;
                                if (velocity.icid != 0)
                                {
                                    var coordDef = _analysis.CoordinateSystemById((int)velocity.icid);
                                    var nx = velocity.vx * coordDef.XAxis.ToArray()[0] +
                                        velocity.vy * coordDef.YAxis.ToArray()[0] +
                                        velocity.vz * coordDef.ZAxis.ToArray()[0];
                                    var ny = velocity.vx * coordDef.XAxis.ToArray()[1] +
                                        velocity.vy * coordDef.YAxis.ToArray()[1] +
                                        velocity.vz * coordDef.ZAxis.ToArray()[1];
                                    var nz = velocity.vx * coordDef.XAxis.ToArray()[2] +
                                        velocity.vy * coordDef.YAxis.ToArray()[2] +
                                        velocity.vz * coordDef.ZAxis.ToArray()[2];
                                    velocity.vx = nx;
                                    velocity.vy = ny;
                                    velocity.vz = nz;
                                    velocity.icid = 0;
                                }
                            }
                        }
                        else
                        {
                            var velocityWithTranslation = BodyVelocities.FirstOrDefault(o => Math.Abs(o.vx) > Epsilon || Math.Abs(o.vy) > Epsilon || Math.Abs(o.vz) > Epsilon);
                            if (velocityWithTranslation != null)
                            {
                                // The copied values are global only when the partner's icid is 0;
                                // otherwise they are overwritten just below by their rotated form.
                                velocity.vx = velocityWithTranslation.vx;
                                velocity.vy = velocityWithTranslation.vy;
                                velocity.vz = velocityWithTranslation.vz;
                                if (velocityWithTranslation.icid != 0)
                                {
                                    var coordDef = _analysis.CoordinateSystemById((int)velocityWithTranslation.icid);
                                    velocity.vx = velocityWithTranslation.vx * coordDef.XAxis.ToArray()[0] +
                                        velocityWithTranslation.vy * coordDef.YAxis.ToArray()[0] +
                                        velocityWithTranslation.vz * coordDef.ZAxis.ToArray()[0];
                                    velocity.vy = velocityWithTranslation.vx * coordDef.XAxis.ToArray()[1] +
                                        velocityWithTranslation.vy * coordDef.YAxis.ToArray()[1] +
                                        velocityWithTranslation.vz * coordDef.ZAxis.ToArray()[1];
                                    velocity.vz = velocityWithTranslation.vx * coordDef.XAxis.ToArray()[2] +
                                        velocityWithTranslation.vy * coordDef.YAxis.ToArray()[2] +
                                        velocityWithTranslation.vz * coordDef.ZAxis.ToArray()[2];
                                    velocity.icid = 0;
                                }
                            }
                        }
                        bodiesVelocities.Add(velocity);
                    }
                    else
                    {
                        bodiesVelocities.AddRange(BodyVelocities);
                    }
                }
            }
            foreach (var velocity in bodiesVelocities)
            {
                file.Write(velocity);
            }
        }

        /// <summary>
        /// Writes every prescribed motion load held in _boundaryPrescribedDisplacements.
        /// </summary>
        private void WriteBoundaryPrescribedDisplacement(StreamWriter file)
        {
            pvWriteBoundaryPrescribedDisplacement(file, _boundaryPrescribedDisplacements);
        }


        /// <summary>
        /// For each unsuppressed load, this first collects the sets the load acts on, then writes
        /// each component's curve and motion card once per set. For example, two flexible bodies
        /// with X and Y components in the global system give two node sets and four motion cards,
        /// each preceded by its curve.
        /// </summary>
        private void pvWriteBoundaryPrescribedDisplacement(StreamWriter file, List<IBoundaryLoadDataObject> boundaryPrescribedDisplacements)
        {

            foreach (var boundaryLoad in boundaryPrescribedDisplacements)
            {
                if (!boundaryLoad.Suppressed)
                {
                    GeoCellTypeEnum geoType = boundaryLoad.GeometryType;
                    ICoordinateSystem coordinateSystem = boundaryLoad.CoordinateSystem;
                    // The coordinate system is dereferenced without a null check, so every
                    // unsuppressed load needs one.
                    bool isGlobalCoordinateSystem = coordinateSystem.IsGlobal();

                    // The same birth and death times go on every motion card written for this
                    // load.
                    var birth = GetBirthTime(boundaryLoad);
                    var death = GetDeathTime(boundaryLoad);
                    // Each entry pairs a set ID or part ID with the option appended to the motion
                    // keyword, SET or RIGID.
                    List<KeyValuePair<int, string>> nsets = new List<KeyValuePair<int, string>>();

                    if (boundaryLoad.GeometrySelection.SelectionType == SelectionTypeEnum.GeometryEntities)
                    {
                        // Faces, edges and vertices are written as one nodal set. Solid selections
                        // are handled per part below.
                        if (geoType != GeoCellTypeEnum.GeoBody && geoType != GeoCellTypeEnum.GeoUnknown)
                        {
                            // The set ID returned here is used with the SET option for the whole
                            // face, edge or vertex selection.
                            WriteSingleComponentForDataObject(boundaryLoad, file, ComponentType.NodalComponent, out int nsid);
                            const string labelAttribyte = "SET";
                            nsets.Add(new KeyValuePair<int, string>(nsid, labelAttribyte));
                        }
                        if (geoType == GeoCellTypeEnum.GeoBody)
                        {
                            var partIds = boundaryLoad.GeometrySelection.Ids;
                            foreach (var partId in partIds)
                            {
                                // The part is used without a null check, so every selected body
                                // must map to a part.
                                var part = GetLsdynaPartByWbId(partId);
                                var sfb = part.StiffnessBehavior;
                                // Flexible parts are constrained through a node set of their body,
                                // rigid parts by part ID with the RIGID option. A part of any
                                // other stiffness adds no set and gets no motion.
                                if (sfb == StiffnessTypeEnum.Flexible)
                                {
                                    WriteBodyNodalComponent(part.Body, file, out int nsid);
                                    nsets.Add(new KeyValuePair<int, string>(nsid, "SET"));
                                }
                                if (sfb == StiffnessTypeEnum.Rigid)
                                {
                                    // A rigid part is addressed by its own part ID, so no node set
                                    // is written for it.
                                    nsets.Add(new KeyValuePair<int, string>((int)part.ID, "RIGID"));
                                }
                            }
                        }

                    }
                    // A named selection always goes through the single-component path, whatever
                    // its geometry type.
                    if (boundaryLoad.GeometrySelection.SelectionType == SelectionTypeEnum.NamedSelection)
                    {

                        WriteSingleComponentForDataObject(boundaryLoad, file, ComponentType.NodalComponent, out int nsid);
                        const string labelAttribyte = "SET";
                        nsets.Add(new KeyValuePair<int, string>(nsid, labelAttribyte));
                    }

                    foreach (var nsetInfo in nsets)
                    {
                        // Component are ComponentX ComponentY ComponentZ which are the 3 XYZ displacement
                        string[] componentNamesForBoundary = { "ComponentX", "ComponentY", "ComponentZ" };
                        // The variations are fetched again for each set, so the same load-curve
                        // tables are written once per set.
                        var variations = GetkeyValueLoadVariation(boundaryLoad);
                        
                        // Every variation key is visited, but only the three component names pass
                        // the check below; other keys produce no card.
                        foreach (var component in variations.Keys)
                        {

                            // Order the loads on X Y Z
                            long directionId = 0;
                            // DOF 1, 2 and 3 are the global X, Y and Z translations. Any other key
                            // keeps 0 and is filtered out below.
                            if (component == "ComponentX")
                                directionId = 1;
                            if (component == "ComponentY")
                                directionId = 2;
                            if (component == "ComponentZ")
                                directionId = 3;

                            
                            // VAD selects what the curve means: 2 for displacement, 0 for velocity
                            // and 1 for acceleration.
                            long vadScheme = 0;
                            if (boundaryLoad.BoundaryLoadType == BoundaryLoadTypeEnum.PrescribedDisplacement)
                                vadScheme = 2;
                            if (boundaryLoad.BoundaryLoadType == BoundaryLoadTypeEnum.PrescribedVelocity)
                            {
                                vadScheme = 0;
                                var dataType = boundaryLoad.GetVariationDataType(component);
                                if (_containsDynamicRelaxation)
                                {
                                    // With dynamic relaxation present, a constant or zero/empty
                                    // tabular velocity curve gets sidr 2, so it is also applied
                                    // during relaxation. Other tabular velocity curves keep their
                                    // own setting.
                                    if ((dataType == BoundaryLoadDataType.Table && boundaryLoad.IsNullOrZero(component)) || dataType == BoundaryLoadDataType.Constant)
                                    {
                                        // sidr is changed on the curve object itself before it is
                                        // written, so the written curve carries the value.
                                        variations[component].sidr = 2;
                                    }
                                }
                            }
                            if (boundaryLoad.BoundaryLoadType == BoundaryLoadTypeEnum.PrescribedAcceleration)
                                vadScheme = 1; // 1 Accelerations are read.

                            if (componentNamesForBoundary.Contains(component))
                            {
                                // In the global system, the DOF number alone gives the direction
                                // and no vector is needed.
                                if (isGlobalCoordinateSystem == true)
                                {
                                    BoundaryPrescribedMotion prescribedMotion = new()
                                    {
                                        sid = nsetInfo.Key,
                                        sf = 1.0,
                                        dof = directionId,
                                        vad = vadScheme,
                                        lcid = variations[component].ID,
                                        birth = birth,
                                        death = death
                                    };

                                    prescribedMotion.Options.Add(nsetInfo.Value);

                                    // The curve is written right before the motion card that
                                    // points to it through lcid.
                                    file.Write(variations[component]); // dumps the table
                                    file.Write(prescribedMotion);
                                }
                                else
                                {
                                    // In a local system, the motion follows a vector along the
                                    // matching local axis. For example, ComponentY in system 12
                                    // gives a head of (0, 1, 0) with cid 12 and a zero tail. A new
                                    // vector ID is used for each component of each set.
                                    var vectorId = GetNewVectorId();
                                    var defineVector = new DefineVector()
                                    {
                                        ID  = vectorId,
                                        cid = coordinateSystem.Id,
                                        xt = 0.0,
                                        yt = 0.0,
                                        zt = 0.0
                                    };
                                    if (component == "ComponentX")
                                    {
                                        defineVector.xh = 1.0;
                                        defineVector.yh = 0.0;
                                        defineVector.zh = 0.0;
                                    }
                                    if (component == "ComponentY")
                                    {
                                        defineVector.xh = 0.0;
                                        defineVector.yh = 1.0;
                                        defineVector.zh = 0.0;
                                    }
                                    if (component == "ComponentZ")
                                    {
                                        defineVector.xh = 0.0;
                                        defineVector.yh = 0.0;
                                        defineVector.zh = 1.0;
                                    }
                                    // The vector is written before the motion card that refers to
                                    // it through vid. dof 4 makes the motion follow that vector.
                                    file.Write( defineVector );
                                    BoundaryPrescribedMotion prescribedMotion = new()
                                    {
                                        sid = nsetInfo.Key,
                                        sf = 1.0,
                                        dof = 4,
                                        vad = vadScheme,
                                        vid = vectorId,
                                        lcid = variations[component].ID,
                                        birth = birth,
                                        death = death
                                    };

                                    prescribedMotion.Options.Add(nsetInfo.Value);

                                    // As in the global branch, the curve goes out before the card
                                    // whose lcid points to it.
                                    file.Write(variations[component]); // dumps the table
                                    file.Write(prescribedMotion);
                                }
                            }
                        }

                    }
                }
            }

        }

    }

}
