/*
 * Rewrites persisted project storage so that version 1.0 model or mesh containers holding a
 * meshing mesh object are retyped from the simulation model container type to the meshing model
 * container type. Visit and EndVisit are called as the storage tree is walked. Visit on Storage
 * resets state; on a qualifying Container it rewrites the type, records the name and new type and
 * sets a flag; on each Object seen while that flag is set it retypes version 1.0 ParameterAdapter
 * dynamic parameter objects. EndVisit on Container clears the flag, and EndVisit on Containers
 * merges the recorded retypings into the container-map string, so the map agrees with each
 * container's own type.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// This migration handler helps to migrate the simualtionmodel to meshing simulation model
    /// So that the meshing property validations can be moved from validators in process layer
    /// to inside of meshing model.
    /// </summary>
    public class MeshingMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// MeshingMigrationHandler
        /// </summary>
        /// <param name="name"></param>
        /// <param name="scope"></param>
        /// <param name="version"></param>
        /// <param name="fwversion"></param>
        public MeshingMigrationHandler(string name, PersistenceScope scope, System.Version version, System.Version fwversion)
            :this (name,null,scope,version,fwversion)
        {
        }
        /// <summary>
        /// MeshingMigrationHandler
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="scope"></param>
        /// <param name="version"></param>
        /// <param name="fwversion"></param>
        public MeshingMigrationHandler(string name, string description, PersistenceScope scope, System.Version version, System.Version fwversion)
            :base(name,description,scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        /// <summary>
        /// Container subname mapped to its new container type for each container retyped in this
        /// pass, merged into the container-map at the Containers end visit. It is cleared only when
        /// a Storage node is visited, and Add throws if the same subname is retyped twice before
        /// that.
        /// </summary>
        private Dictionary<string, string> _containerNameToTypeMap = new Dictionary<string, string>();
        /// <summary>
        /// Set while inside a container that was just retyped; Object visits check it, and the
        /// Container end visit clears it.
        /// </summary>
        private bool _bMeshContainer = false;
        /// <summary>
        /// Subname of the retyped container, used to build the "/&lt;name&gt;/ParameterAdapter"
        /// prefix that object subnames are matched against.
        /// </summary>
        private string _MeshContainerName = "";

        /// <summary>
        /// Visitor pattern implementation for visiting the meshing datamodel.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
        {
            switch(obj.Name)
            {
                case "Storage":
                    {
                        // A Storage node starts a new pass, so retypings and flags left from an
                        // earlier walk are dropped before any container is seen.
                        ClearInternalData();
                        return true;
                    }
                case "Containers":
                    {
                        return true;
                    }
                case "Container":
                    {
                        string subname = ((IStorageObjectReader)obj).SubName;

                        // Only containers whose subname begins with Model, Mesh or Imported Mesh
                        // are candidates; any other container is still visited (true is returned)
                        // but left unchanged.
                        if(subname.StartsWith("Model") || subname.StartsWith("Mesh") || subname.StartsWith("Imported Mesh"))
                        {
                            // Only version 1.0 containers are inspected; a container of any other
                            // version keeps its type and its objects are not touched.
                            if(obj.Version ==new Version(1,0))
                            {
                                // This is 191 project file
                                // Need to verify whehter it is mesh container
                                // Check whether it has object with name ends with "MeshingMesh":"MeshingMeshDataObject"
                                // if present, mark this container as mesh container
                                bool isMeshContainer = false;
                                var container = obj as IStorageObjectReader;
                                // A container counts as a mesh container if any child Object's
                                // subname ends with the meshing mesh data object suffix; the scan
                                // stops at the first match.
                                foreach (IStorageObjectReader child in container.Objects)
                                {
                                    if(child.Name=="Object" && child.SubName.EndsWith("MeshingMesh:MeshingMeshDataObject"))
                                    {
                                        isMeshContainer = true;
                                        break;
                                    }
                                }

                                if(isMeshContainer)
                                {
                                    MethodResult<string> typeResult = obj.TryReadString("container-type");
                                    // The type is rewritten only when it is exactly the simulation
                                    // model type; otherwise the flag stays false, nothing is
                                    // recorded and the container's objects are left alone.
                                    if(typeResult.Success && typeResult.ResultObject == "Melmedex.Simulation.Core.Addin:SimulationModel")
                                    {
                                        // update this container type to meshing model
                                        obj.WriteString("container-type", "Melmedex.Meshing.Core.Addin:SimulationModel");
                                        // Recorded so the Containers end visit can write the same
                                        // new type into the container-map.
                                        _containerNameToTypeMap.Add(subname, "Melmedex.Meshing.Core.Addin:SimulationModel");
                                        _bMeshContainer = true;
                                        _MeshContainerName = subname;
                                    }
                                }
                                
                            }
                        }
                        return true;
                    }
                case "Object":
                    {
                        if(_bMeshContainer)
                        {
                            string objectSubname = ((IStorageObjectReader)obj).SubName;
                            // For example a container named "Model" gives the prefix
                            // "/Model/ParameterAdapter", so only objects under that container's
                            // parameter adapter match.
                            string meshParameterName = "/" + _MeshContainerName + "/ParameterAdapter";
                            if (objectSubname.StartsWith(meshParameterName) && obj.Version == new Version(1, 0))
                            {
                                // Model container parameter migration 
                                var objClassTypeResult = obj.TryReadString("class-type");
                                // Only this exact assembly-qualified class-type string is
                                // replaced; other class types under the adapter are left as they
                                // are.
                                if (objClassTypeResult.Success && objClassTypeResult.ResultObject == "Melmedex.Simulation.Core.DataModel.Parameters.DynamicParameterObject, Melviren.Simulation.Core")
                                {
                                    // spereate container don't export dynamic parameter type
                                    string pammName = "Melmedex.Meshing.Core.DataModel.Parameters.DynamicParameterObject, Melviren.Meshing.Core";
                                    obj.WriteString("class-type", pammName);
                                }
                            }
                        }
                        // The base visit runs for every object, changed or not.
                        return base.Visit(obj, context);
                    }
                default:
                    {
                        return base.Visit(obj, context);
                    }

            }

        }

        /// <summary>
        /// EndVisit override to update the mesh container type
        /// in the Containers map
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="context"></param>
        public override void EndVisit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
        {
            switch (obj.Name)
            {
                case "Container":
                    {
                        if(_bMeshContainer)
                        {
                            // Clearing here keeps objects of later containers from being matched
                            // against this container's prefix.
                            _bMeshContainer = false;
                            _MeshContainerName = "";
                        }
                        break;
                    }
                case "Containers":
                    {
                        // Nothing was retyped, so the container-map is left untouched.
                        if(_containerNameToTypeMap.Count == 0)
                        {
                            return;
                        }
                        var existingMap = obj.TryReadString("container-map");
                        // If no container-map can be read, the recorded retypings are not written
                        // anywhere.
                        if (existingMap.Success)
                        {
                            var convertedMap = Melmedex.Core.Persistence.Migration.ProjectPersistDataHelper.ConvertStringToDictionary(existingMap.ResultObject);
                            foreach (var kvp in _containerNameToTypeMap)
                            {
                                // The indexer overwrites an existing entry or adds a missing one,
                                // so a map entry "Model" holding the simulation model type ends up
                                // holding the meshing model type.
                                convertedMap[kvp.Key] = kvp.Value;
                            }
                            var updatedMap = Melmedex.Core.Persistence.Migration.ProjectPersistDataHelper.ConvertDictionaryToString(convertedMap);
                            obj.WriteString("container-map", updatedMap);
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets all three fields; called when a Storage node is visited.
        /// </summary>
        private void ClearInternalData()
        {
            _containerNameToTypeMap.Clear();
            _bMeshContainer = false;
            _MeshContainerName = "";
        }
    }
}
