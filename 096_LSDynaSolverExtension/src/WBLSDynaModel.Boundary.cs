/*
 * Writes the boundary conditions and loads of the analysis to a keyword stream, as part of the
 * partial model class. Prescribed velocities, displacements and accelerations, and remote
 * displacements, become prescribed motion keywords, each written right after its load curve. In a
 * local coordinate system, a direction vector is written first so the motion can refer to it.
 * Accelerations become body loads, or are passed to the prescribed motion writer when their scoped
 * geometry is not a body. Forces go to a rigid or flexible writer, chosen by mapping their
 * selection to bodies. The methods share the analysis, the per-type load lists, the master body
 * ids and the dynamic relaxation flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using MechanicalTools;
using LSDynaSolverExtension.KeyWords.Initial;

namespace LSDynaSolverExtension
{
  public partial class WBLSDynaModel
  {
    /// <summary>
    /// Output is written only for objects that an unsuppressed "Scoped Acceleration" user load
    /// points to through its Acceleration property, matched by Id. An object with no such user load
    /// writes nothing. For a matching object, the user load's scope becomes a node set, and each
    /// non-zero X, Y or Z component gets one load curve and one prescribed motion on that set.
    /// WriteAccelerationGravity passes in the accelerations whose scoped geometry is not a body.
    /// </summary>
    private void pvWriteBoundaryPrescribedDisplacement2(StreamWriter file, List<IBoundaryLoadDataObject> boundaryPrescribedDisplacements)
    {
      int setId;
      string options;
      foreach (IBoundaryLoadDataObject obj in boundaryPrescribedDisplacements)
      {
        if (obj.Suppressed) continue;
        GeoCellTypeEnum geoType = obj.GeometryType;
        ICoordinateSystem cs = obj.CoordinateSystem;
        bool isGlobal = cs.IsGlobal();
        double birthTime = GetBirthTime(obj);
        double deathTime = GetDeathTime(obj);
        // The user load list is rebuilt for every object, filtered by type, the exact name and the
        // unsuppressed state.
        List<IUserObject> userAccelerations = _analysis.UserObjects.ToList().FindAll(o => o is IMechanicalUserLoad bt && o.Name == "Scoped Acceleration" && bt.Suppressed == false);
        if (userAccelerations.Any())
        {
          IUserObject acceleration = userAccelerations.FirstOrDefault(delegate (IUserObject o)
          {
            IBoundaryLoadDataObject objAcc = o.Properties.GetByName("Acceleration").Value as IBoundaryLoadDataObject;
            return objAcc != null && objAcc.Suppressed == false && objAcc.Id == obj.Id;
          });

          if (acceleration != null)
          {
            // The list only ever holds one pair, the node set id and the "SET" option, so the loop
            // below runs once.
            List<KeyValuePair<int, string>> nsidOptionPairs = new List<KeyValuePair<int, string>>();
            // Writes the node set for the user load's scope and returns its id in setId, so the
            // set is in the stream before any keyword that uses it.
            WriteSingleComponentForDataObject(acceleration as IUserLoad, file, ComponentType.NodalComponent, out setId);
            options = "SET";
            nsidOptionPairs.Add(new KeyValuePair<int, string>(setId, options));
            
            foreach (KeyValuePair<int, string> kv in nsidOptionPairs)
            {
              // Keys other than ComponentX, ComponentY and ComponentZ keep dof 0 and are dropped
              // by the check on geometricAttributes.
              Dictionary<string, KeyWords.Define.DefineCurve> components = GetkeyValueLoadVariation(obj);
              List<string> geometricAttributes = new List<string> { "ComponentX", "ComponentY", "ComponentZ" };
              foreach (string key in components.Keys)
              {
                long dof = 0;
                if (key == "ComponentX") dof = 1;
                if (key == "ComponentY") dof = 2;
                if (key == "ComponentZ") dof = 3;
                long vad = 0;
                // Here vad is 2 for displacement, 0 for velocity and 1 for acceleration. A load
                // type that is none of these keeps vad 0.
                if (obj.BoundaryLoadType == BoundaryLoadTypeEnum.PrescribedDisplacement) vad = 2;
                if (obj.BoundaryLoadType == BoundaryLoadTypeEnum.Velocity)
                {
                  vad = 0;
                  BoundaryLoadDataType prescribedVelocityLoadType = obj.GetVariationDataType(key);
                  if (_containsDynamicRelaxation)
                  {
                    // Because && binds tighter than ||, the test reads (tabular and null or zero)
                    // or constant. So under dynamic relaxation, any constant velocity gets sidr 2
                    // on its curve, whatever its value.
                    if (prescribedVelocityLoadType == BoundaryLoadDataType.Tabular
                        && obj.IsNullOrZero(key) || prescribedVelocityLoadType == BoundaryLoadDataType.Constant)
                    {
                      components[key].sidr = 2;
                    }
                  }
                }
                if (obj.BoundaryLoadType == BoundaryLoadTypeEnum.PrescribedAcceleration) vad = 1;
                // Components that are null or zero are skipped, so neither their curve nor a
                // motion keyword is written.
                if (geometricAttributes.Contains(key) && obj.IsNullOrZero(key) == false)
                {
                  KeyWords.Boundary.BoundaryPrescribedMotion prescribedMotion;
                  // In the global system the component maps straight to dof 1, 2 or 3.
                  if (isGlobal)
                  {
                    prescribedMotion = new KeyWords.Boundary.BoundaryPrescribedMotion
                    {
                      sid = kv.Key,
                      sf = 1,
                      dof = dof,
                      vad = vad,
                      lcid = components[key].ID,
                      birth = birthTime,
                      death = deathTime
                    };
                  }
                  else
                  {
                    // In a local system, a unit vector along the component's axis is defined in
                    // that system, with its tail at the origin. For example, ComponentY in system
                    // 12 gives tail (0,0,0), head (0,1,0) and cid 12. The motion then uses dof 4
                    // with vid pointing at that vector.
                    long vectorId = GetNewVectorId();
                    KeyWords.Define.DefineVector Dvector = new KeyWords.Define.DefineVector
                    {
                      ID = vectorId,
                      cid = cs.Id,
                      xt = 0,
                      yt = 0,
                      zt = 0
                    };
                    if (key == "ComponentX")
                    {
                      Dvector.xh = 1;
                      Dvector.yh = 0;
                      Dvector.zh = 0;
                    }

                    if (key == "ComponentY")
                    {
                      Dvector.xh = 0;
                      Dvector.yh = 1;
                      Dvector.zh = 0;
                    }

                    if (key == "ComponentZ")
                    {
                      Dvector.xh = 0;
                      Dvector.yh = 0;
                      Dvector.zh = 1;
                    }
                    // The vector is written before the motion keyword that refers to it by
                    // vectorId.
                    file.Write(Dvector);
                    prescribedMotion = new KeyWords.Boundary.BoundaryPrescribedMotion
                    {
                      sid = kv.Key,
                      sf = 1,
                      dof = 4,
                      vad = vad,
                      vid = vectorId,
                      lcid = components[key].ID,
                      birth = birthTime,
                      death = deathTime
                    };
                  }
                  // "SET" marks sid as the node set id written above.
                  prescribedMotion.Options.Add(kv.Value);
                  file.Write(components[key]);
                  file.Write(prescribedMotion);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Each unsuppressed object writes its node set, then one SPC keyword on that set with all six
    /// translational and rotational dofs set to 1. No curve, coordinate system or birth and death
    /// times are used.
    /// </summary>
    private void WriteBoundarySpc(StreamWriter file)
    {
      foreach (IBoundaryLoadDataObject obj in _boundarySpcs)
      {
        if (obj.Suppressed) continue;
        WriteSingleComponentForDataObject(obj, file, ComponentType.NodalComponent, out int setId);
        KeyWords.Boundary.BoundarySpc spc = new KeyWords.Boundary.BoundarySpc
        {
          nsid = setId
        };
        spc.dofx = spc.dofy = spc.dofz = spc.dofrx = spc.dofry = spc.dofrz = 1;
        spc.Options.Add("SET");
        file.Write(spc);
      }
    }

    /// <summary>
    /// Each unsuppressed remote displacement is applied to the set id returned by
    /// GetRemotePointInfo, with the RIGID option. Unlike the scoped acceleration path, there is no
    /// zero check. Every translation or rotation key present in the variation gets a curve and a
    /// motion keyword. vad is 2 only for the RemoteDisplacement load type, and 0 otherwise.
    /// </summary>
    private void WriteRemoteDisplacement(StreamWriter file)
    {
      foreach (IBoundaryLoadDataObject obj in _remoteDisplacements)
      {
        if (obj.Suppressed) continue;
        ICoordinateSystem cs = obj.CoordinateSystem;
        Dictionary<string, KeyWords.Define.DefineCurve> components = GetkeyValueLoadVariation(obj);
        int setId;
        bool isMaster;
        GetRemotePointInfo(obj, out setId, out isMaster);
        List<string> geometricAttributes = new List<string> { "ComponentX", "ComponentY", "ComponentZ", "RotationComponentX", "RotationComponentY", "RotationComponentZ" };
        double birthTime = GetBirthTime(obj);
        double deathTime = GetDeathTime(obj);
        foreach (string key in components.Keys)
        {
          long dof = 0;
          if (key == "ComponentX") dof = 1;
          if (key == "ComponentY") dof = 2;
          if (key == "ComponentZ") dof = 3;
          // In the global system, rotations about X, Y and Z use dof 5, 6 and 7.
          if (key == "RotationComponentX")
            dof = 5;
          if (key == "RotationComponentY")
            dof = 6;
          if (key == "RotationComponentZ")
            dof = 7;

          long vad = 0;
          if (obj.BoundaryLoadType == BoundaryLoadTypeEnum.RemoteDisplacement)
            vad = 2;

          if (geometricAttributes.Contains(key))
          {
            KeyWords.Boundary.BoundaryPrescribedMotion prescribedMotion;
            if (cs.IsGlobal())
            {
              prescribedMotion = new KeyWords.Boundary.BoundaryPrescribedMotion
              {
                sid = setId,
                sf = 1,
                dof = dof,
                vad = vad,
                lcid = components[key].ID,
                birth = birthTime,
                death = deathTime
              };
            }
            else
            {
              long vectorId = GetNewVectorId();
              KeyWords.Define.DefineVector Dvector = new KeyWords.Define.DefineVector
              {
                ID = vectorId,
                cid = cs.Id,
               xt = 0,
               yt = 0,
               zt = 0
              };
              // Each rotation key shares the axis vector of its translation. For example,
              // RotationComponentZ in a local system gets head (0,0,1).
              if (key == "ComponentX" || key == "RotationComponentX")
              {
                Dvector.xh = 1;
                Dvector.yh = 0;
                Dvector.zh = 0;
              }

              if (key == "ComponentY" || key == "RotationComponentY")
              {
                Dvector.xh = 0;
                Dvector.yh = 1;
                Dvector.zh = 0;
              }

              if (key == "ComponentZ" || key == "RotationComponentZ")
              {
                Dvector.xh = 0;
                Dvector.yh = 0;
                Dvector.zh = 1;
              }

              // In a local system the per-axis dof is replaced by 4 for a translation or 8 for a
              // rotation, both along the vector written below.
              if (key == "ComponentX" || key == "ComponentY" || key == "ComponentZ")
                dof = 4;

              if (key == "RotationComponentX" || key == "RotationComponentY" || key == "RotationComponentZ")
                dof = 8;


              file.Write(Dvector);
              prescribedMotion = new KeyWords.Boundary.BoundaryPrescribedMotion
              {
                sid = setId,
                sf = 1,
                dof = dof,
                vad = vad,
                vid = vectorId,
                lcid = components[key].ID,
                birth = birthTime,
                death = deathTime
              };
            }
            prescribedMotion.Options.Add("RIGID");
            file.Write(components[key]);
            file.Write(prescribedMotion);
          }
        }
      }
    }

    /// <summary>
    /// Each unsuppressed acceleration first gets its dynamic relaxation curves, whose ids go into
    /// lciddr, even when the acceleration is later deferred. With no matching scoped user load, or
    /// an empty geometry selection, plain body loads are written. If the first selected entity is a
    /// body, a part set is written as well, and the body loads are limited to it. Any other first
    /// entity defers the acceleration to pvWriteBoundaryPrescribedDisplacement2, which runs once
    /// after the loop.
    /// </summary>
    private void WriteAccelerationGravity(StreamWriter file)
    {
      List<IBoundaryLoadDataObject> previusAccelerations = new List<IBoundaryLoadDataObject>();
      foreach (IBoundaryLoadDataObject obj in _accelerations)
      {
        if (obj.Suppressed) continue;
        WriteDynamicRelaxationCurvesForLoad(
          file, 
          obj,
          out long loadCurveForAccelerationIdx,
          out long loadCurveForAccelerationIdy, 
          out long loadCurveForAccelerationIdz);
        Dictionary<string, KeyWords.Define.DefineCurve> components = GetkeyValueLoadVariation(obj);
        long cid = obj.CoordinateSystem.Id;

        List<IUserObject> userAccelerations = _analysis.UserObjects.ToList().FindAll(o => o is IMechanicalUserLoad bt && o.Name == "Scoped Acceleration" && bt.Suppressed == false);
        bool applyOnParts = false;
        bool onlyPart = true;
        int partSetId = 0;
        if (userAccelerations.Any())
        {
          IUserObject acceleration = userAccelerations.FirstOrDefault(delegate (IUserObject o)
          {
            IBoundaryLoadDataObject objAcc = o.Properties.GetByName("Acceleration").Value as IBoundaryLoadDataObject;
            return objAcc != null && objAcc.Suppressed == false && objAcc.Id == obj.Id;
          });
          if (acceleration != null)
          {
            //Check if the acceleration is part only type;
            ISelectionInfo objectIds = acceleration.Properties.GetByName("Geometry").Value as ISelectionInfo;
            // The type of the first selected entity alone decides the case for the whole
            // selection.
            if (objectIds != null && objectIds.Ids.Any())
            {
              IGeoEntity entity = _analysis.GeoData.GeoEntityById(objectIds.Ids.First());
              if (entity.Type == GeoCellTypeEnum.GeoBody)
              {
                applyOnParts = true;
                onlyPart = true;
                // The part set is written before the body loads and the parts keyword that uses
                // partSetId.
                WriteSingleComponentForDataObject(acceleration as IUserLoad, file, ComponentType.PartComponent, out partSetId);
              }
              else
              {
                onlyPart = false;
              }
            }
          }
        }
        if (onlyPart)
        {
          // An axis is written only if its key exists and its value is non-zero. Its curve comes
          // right before its body load, and cid carries the acceleration's coordinate system id.
          if (components.ContainsKey("ComponentX") && obj.IsNullOrZero("ComponentX") == false)
          {
            KeyWords.Load.LoadBody loadBodyX = new KeyWords.Load.LoadBody
            {
              lcid = components["ComponentX"].ID,
              lciddr = loadCurveForAccelerationIdx,
              sf = 1,
              cid = cid
            };
            loadBodyX.Options.Add("X");
            file.Write(components["ComponentX"]);
            file.Write(loadBodyX);
          }

          if (components.ContainsKey("ComponentY") && obj.IsNullOrZero("ComponentY") == false)
          {
            KeyWords.Load.LoadBody loadBodyY = new KeyWords.Load.LoadBody
            {
              lcid = components["ComponentY"].ID,
              lciddr = loadCurveForAccelerationIdy,
              sf = 1,
              cid = cid
            };

            loadBodyY.Options.Add("Y");
            file.Write(components["ComponentY"]);
            file.Write(loadBodyY);
          }
          if (components.ContainsKey("ComponentZ") && obj.IsNullOrZero("ComponentZ") == false)
          {
            KeyWords.Load.LoadBody loadBodyZ = new KeyWords.Load.LoadBody
            {
              lcid = components["ComponentZ"].ID,
              lciddr = loadCurveForAccelerationIdz,
              sf = 1,
              cid = cid
            };
            loadBodyZ.Options.Add("Z");
            file.Write(components["ComponentZ"]);
            file.Write(loadBodyZ);
          }
          // This is reached only when the first entity was a body. It ties the body loads written
          // above to the part set.
          if (applyOnParts)
          {
            KeyWords.Load.LoadBodyParts partLoad = new KeyWords.Load.LoadBodyParts();
            partLoad.psid = partSetId;
            file.Write(partLoad);
          }
        }
        else
        {
          previusAccelerations.Add(obj);
        }
      }
      // The deferred accelerations are written together. An empty list writes nothing.
      pvWriteBoundaryPrescribedDisplacement2(file, previusAccelerations);
    }

    /// <summary>
    /// Returns true if any attached body has a rigid stiffness behavior. It returns false if no
    /// body is attached or none is rigid.
    /// </summary>
    private bool IsOnRigidBodies(IBoundaryLoadDataObject obj)
    {
      List<IBaseGeoBody> bodies = GetBodiesAttachedTo(obj);
      if(bodies.Count == 0)
      {
        return false;
      }

      IBaseGeoBody body = bodies.FirstOrDefault(delegate (IBaseGeoBody o)
      {
        return Access.ModelIdealizationByBody(o).StiffnessBehavior == StiffnessTypeEnum.Rigid;
      });
      if (body != null)
      {
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Maps the load's selection to bodies. For node selections it uses each node's BodyIds. For
    /// geometry, it uses the first body of each face next to an edge, the first body of each face
    /// reached through a vertex's edges, a body itself, or a face's first body. Duplicates are
    /// kept: a vertex on three edges, each with two faces, adds six entries. Any other selection
    /// type, and ids that resolve to null, add nothing.
    /// </summary>
    private List<IBaseGeoBody> GetBodiesAttachedTo(IBoundaryLoadDataObject obj)
    {
      ISelectionInfo objectIds = GetComponent(obj);

      IList<int> geoIds = objectIds.Ids;
      List<IBaseGeoBody> result = new List<IBaseGeoBody>();
      if (objectIds.SelectionType == SelectionTypeEnum.MeshNodes) //Nodes Selection
      {
        foreach (int id in geoIds)
        {
          INode node = _analysis.MeshData.NodeById(id);
          if (node != null)
          {
            IList<int> nodeBodyIds = node.BodyIds;
            List<IBaseGeoBody> geoBodies = nodeBodyIds.Select(bodyId => _analysis.GeoData.GeoEntityById(bodyId) as IGeoBody).Cast<IBaseGeoBody>().ToList();
            result.AddRange(geoBodies);
          }
        }
      }
      else if (objectIds.SelectionType == SelectionTypeEnum.GeometryEntities) //Geometry selection
      {
        foreach (int id in geoIds)
        {
          IGeoEntity geoEntity = _analysis.GeoData.GeoEntityById(id);
          if (geoEntity != null)
          {
            GeoCellTypeEnum geoCellType = geoEntity.Type;
            if (geoCellType == GeoCellTypeEnum.GeoEdge)
            {
              IGeoEdge edge = geoEntity as IGeoEdge;
              if (edge != null)
              {
                IList<IBaseGeoFace> edgeFaces = edge.Faces;
                // An edge adds one body entry per adjacent face, so an edge shared by two faces of
                // one body adds that body twice.
                result.AddRange(edgeFaces.Select((geoFace => geoFace.Bodies.First())));
              }
            }
            else if (geoCellType == GeoCellTypeEnum.GeoVertex)
            {
              IGeoVertex geoVertexEntity = geoEntity as IGeoVertex;
              var faces = new List<IBaseGeoFace>();
              if (geoVertexEntity != null)
              {
                var edges = geoVertexEntity.Edges;
                foreach (IBaseGeoEdge baseGeoEdge in edges)
                {
                  faces.AddRange(baseGeoEdge.Faces);
                }

                result.AddRange(faces.Select((geoFace => geoFace.Bodies.First())));
              }
            }
            else if (geoCellType == GeoCellTypeEnum.GeoBody)
            {
              IGeoBody geoBody = geoEntity as IGeoBody;
              result.Add(geoBody);
            }
            else if (geoCellType == GeoCellTypeEnum.GeoFace)
            {
              IGeoFace surface = geoEntity as IGeoFace;
              if (surface != null)
              {
                IBaseGeoBody geoBody = surface.Bodies.First();
                result.Add(geoBody);
              }
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Each unsuppressed force goes to the rigid body writer if any of its attached bodies is
    /// rigid, and to the flexible writer otherwise.
    /// </summary>
    private void WriteForces(StreamWriter file)
    {
      foreach (IBoundaryLoadDataObject obj in _forces)
      {
        if (obj.Suppressed) continue;
        bool onRigidBodies = IsOnRigidBodies(obj);
        if (onRigidBodies)
        {
          writeRigidBodyForces(file, obj);
        }
        else
        {
          writeFlexibleForce(file, obj);
        }
      }
    }

    private void WriteDetonations(StreamWriter file)
    {
      foreach (IBoundaryLoadDataObject obj in _detonations)
      {
        // Detonations are skipped by Active() rather than by Suppressed alone.
        if (obj.Active() == false) continue;

        IDetonation detonationObject = obj as IDetonation;
        InitialDetonation detonation = new KeyWords.Initial.InitialDetonation();
        // Objects that are not IDetonation write nothing. Coordinates and the detonation time are
        // converted to the user unit system before writing.
        if (detonationObject != null)
        {
          detonation.pid = 0; //We assume a global detonation.
          detonation.x = UnitConverter.ConvertToUserUnitSystem(detonationObject.Coordinates[0]);
          detonation.y = UnitConverter.ConvertToUserUnitSystem(detonationObject.Coordinates[1]);
          detonation.z = UnitConverter.ConvertToUserUnitSystem(detonationObject.Coordinates[2]);
          detonation.lt = UnitConverter.ConvertToUserUnitSystem(detonationObject.DetonationTime);
          file.Write(detonation);
        }
      }
    }

    /// <summary>
    /// Reduces the bodies attached to the load to one representative body per part. A body that is
    /// a master body is used as is. Otherwise the part holding the body supplies its master body,
    /// or failing that, its first unsuppressed body. The HashSet merges repeats, so two bodies of
    /// one part give one id. Bodies found in no part add nothing.
    /// </summary>
    private List<long> GetIndependentRigidBodies(IBoundaryLoadDataObject obj)
    {
      HashSet<long> geoBodyIds = new HashSet<long>();
      List<IBaseGeoBody> bodies = GetBodiesAttachedTo(obj);
      List<IGeoPart> geoParts = new List<IGeoPart>();
      var assemblies = _analysis.GeoData.Assemblies;
      // Parts from all assemblies are gathered once, so each body can be looked up in them.
      foreach (IGeoAssembly geoAssembly in assemblies)
      {
        geoParts.AddRange(geoAssembly.Parts);
      }
      foreach (IGeoBody body in bodies)
      {
        IGeoEntity geoEntityBody = body as IGeoEntity;
        if (geoEntityBody != null)
          {
          int myBodyId = geoEntityBody.Id;
          if (_masterBodies.Contains(myBodyId))
          {
            geoBodyIds.Add(myBodyId);
            continue;
          }

          // Finds the first part whose Bodies contain an entry with the same Id, stopping the scan
          // at the first match.
          IGeoPart partContainingBody = geoParts.FirstOrDefault(delegate (IGeoPart part)
          {
            bool check = false;
            foreach (var bodyId in part.Bodies)
            {
              check |= bodyId.Id == myBodyId;
              if (check)
                break;
            }

            return check;
          });
          if (partContainingBody != null)
          {
            // The master body of the part is used when one exists. Otherwise the first
            // unsuppressed body of the part is used.
            IBaseGeoBody objectBody = partContainingBody.Bodies.FirstOrDefault(o => _masterBodies.Contains(o.Id));
            IBaseGeoBody objectBodyOtherOption = partContainingBody.Bodies.FirstOrDefault(o => o.Suppressed == false);
            // The first unsuppressed body stands in only when the part has no master body. If
            // neither exists, the part adds no id.
            if (objectBody == null && objectBodyOtherOption != null)
            {
              objectBody = objectBodyOtherOption;
            }
            if (objectBody != null)
            {
              geoBodyIds.Add(((IGeoEntity)objectBody).Id);
            }
          }
        }
      }

      List<long> listOfBodiesToApplyOnBC = geoBodyIds.ToList();
      return listOfBodiesToApplyOnBC;
    }
  }
}
