/*
 * Migrates a stored project while it is walked node by node through Visit and EndVisit, keeping
 * per-storage state in three fields. A "Storage" node resets that state, registers a
 * data-reference identifier change and raises a static upgrade request. An Addin node for
 * Melmedex.Simulation.Core.Addin can clear that request again. A version 1.0 container named
 * Model, Mesh or Imported Mesh that holds a MeshingMeshDataObject gets its container-type
 * rewritten and becomes the current mesh container. Objects under its ParameterAdapter get their
 * class-type rewritten. EndVisit clears the current container, and at the end of "Containers" it
 * copies the recorded types into container-map.
 */
using System;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core
{
    public class MeshingMigrationHandler : MigrationHandlerBase
    {
        public MeshingMigrationHandler(string name, PersistenceScope scope, Version version, Version fwversion) : this(name, null, scope, version, fwversion)
        {
        }

        public MeshingMigrationHandler(string name, string description, PersistenceScope scope, Version version, Version fwversion) : base(name, description, scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        /// <summary>
        /// Maps each rewritten container's sub-name to its new container-type. Dictionary.Add
        /// throws if the same sub-name is rewritten twice before the next Storage reset.
        /// </summary>
        private Dictionary<string, string> _containerNameToTypeMap = new Dictionary<string, string>();
        /// <summary>
        /// Set only after a container's type was rewritten. Later Object nodes are patched only
        /// while it is true, and EndVisit of a Container clears it.
        /// </summary>
        private bool _bMeshContainer = false;
        private string _MeshContainerName = "";

        public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
        {
            if (obj.Name == "Storage")
            {
                ClearInternalData();
                // Hands the migration manager an old and a new identifier for its data-reference
                // cache. Both name FileTypesContainer and FileType, with the last part
                // MechanicalFileType and MeshFileType respectively.
                MigrationManager.ChangeDataIdentifierForDataReferenceCache(new Melmedex.Core.DataModel.DataIdentifier("FileTypesContainer", "FileType", "MechanicalFileType"), new Melmedex.Core.DataModel.DataIdentifier("FileTypesContainer", "FileType", "MeshFileType"));
                // NOTE: This would force mechanical to go through full upgrade of analysis system in SchematicUpgradeServiceBase.  this servers no point when
                // actively loading the archive.  It would only have to happen on open of P.S.C when running actively.  This is also an important consideration for performance.
                // By using a static this allows the value to be set and the next time mechanical runs through updating link defs it will do the full update of analysis systems
                // as well. The value is reset within Mechanical to false after updating it.
                Addin.StaticHelper.ShouldCauseMechanicalToUpgradeMechanicalSystemLinking = true;
                // Storage, Containers and Addins nodes return true without going through
                // base.Visit.
                return true;
            }
            else if (obj.Name == "Containers")
            {
                return true;
            }
            else if (obj.Name == "Addins")
            {
                return true;
            }
            else if (obj.Name == "Addin" && obj.SubName == "Melmedex.Simulation.Core.Addin")
            {
                // The flag is deleted whenever it can be read. A true value cancels the upgrade
                // request that the Storage node set, so this depends on Storage being visited
                // first.
                MethodResult<bool> result = obj.TryReadBoolean("UseNewMechanicalDataTransfer");
                if (result.Success)
                {
                    obj.DeleteValue("UseNewMechanicalDataTransfer");
                    if (result.ResultObject)
                    {
                        Addin.StaticHelper.ShouldCauseMechanicalToUpgradeMechanicalSystemLinking = false;
                    }
                }
            }
            else if (obj.Name == "Container")
            {
                string strSubName = obj.SubName;
                bool bMeshObject = false;
                // SimulationModel Container can still contain SimulationObjectModel based MeshingMeshDataObject (problem reported in ECC-14125)
                // In this case we don't have to migrate since the SimulationObjectModel serialization has not changed.
                if (strSubName.StartsWith("Model") || strSubName.StartsWith("Mesh") || strSubName.StartsWith("Imported Mesh"))
                {
                    // Version's == compares values, so only containers stored exactly as 1.0 are
                    // considered.
                    if (obj.Version == new System.Version(1, 0) )
                    {
                        IStorageObjectReader SubObj = obj;
                        // Only direct child objects are scanned, and the first
                        // MeshingMeshDataObject found is enough.
                        foreach (IStorageObjectReader SubEntireObject in SubObj.Objects)
                        {
                            if (SubEntireObject.Name == "Object" && SubEntireObject.SubName.EndsWith("MeshingMesh:MeshingMeshDataObject"))
                            {
                                bMeshObject = true;
                                break;
                            }
                        }
                        if (bMeshObject)
                        {
                            // OLD: container-type="Melmedex.Simulation.Core.Addin:SimulationModel"
                            // New: container-type="Melmedex.Meshing.Core:SimulationModel"
                            MethodResult<string> result = obj.TryReadString("container-type");
                            // Only the exact old type string is replaced. A container already
                            // holding the new value is skipped and not recorded, so a repeated
                            // pass changes nothing.
                            if (result.Success && result.ResultObject == "Melmedex.Simulation.Core.Addin:SimulationModel")
                            {
                                string strNewValue = "Melmedex.Meshing.Core.Addin:SimulationModel";
                                obj.WriteString("container-type", strNewValue);
                                _containerNameToTypeMap.Add(strSubName, strNewValue);
                                _bMeshContainer = true;
                                _MeshContainerName = strSubName;
                            }
                        }
                    }
                }

                // Containers return true here without base.Visit, whether or not they were
                // rewritten.
                return true;
            }
            // Replace the link
            // <Object type="EntireObject" sub-type="/Model1/ParameterAdapter/Parameter1, ParameterAdapter:DynamicParameterObject" full-key="...">
            // <Object TYPE: class-type="Melmedex.Simulation.Core.DataModel.Parameters.DynamicParameterObject, Melviren.Simulation.Core"                  
            // replace with class-type="Melmedex.Meshing.Core.DataModel.Parameters.DynamicParameterObject, Melviren.Meshing.Core" 

            else if (_bMeshContainer && obj.Name == "Object" )
            {
                string strSubName = obj.SubName;
                // For example, a container named Model1 gives "/Model1/ParameterAdapter", which
                // prefixes a sub-type such as "/Model1/ParameterAdapter/Parameter1,
                // ParameterAdapter:DynamicParameterObject".
                string strModelContainerName = "/" + _MeshContainerName + "/ParameterAdapter";
                if (strSubName.StartsWith(strModelContainerName) && obj.Version == new System.Version(1, 0))
                {
                    MethodResult<string> result = obj.TryReadString("class-type");
                    if (result.Success && result.ResultObject == "Melmedex.Simulation.Core.DataModel.Parameters.DynamicParameterObject, Melviren.Simulation.Core")
                    {
                        string strNewValue = "Melmedex.Meshing.Core.DataModel.Parameters.DynamicParameterObject, Melviren.Meshing.Core";
                        obj.WriteString("class-type", strNewValue);
                    }
                }
            }
            // Reached by the Addin branch, by Object nodes and by any other node name.
            return base.Visit(obj, context);
        }

        public override void EndVisit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
        {
            // The close of any Container resets the current mesh container once the flag is set.
            if (obj.Name == "Container" && _bMeshContainer)
            {
                _bMeshContainer = false;
                _MeshContainerName = "";
            }
            if (obj.Name == "Containers")
            {
                // If no container was rewritten, container-map is left as stored.
                if (_containerNameToTypeMap.Count == 0)
                    return;
                MethodResult<string> result = obj.TryReadString("container-map");
                if (result.Success)
                {
                    // Each recorded sub-name overwrites or adds its entry. If container-map cannot
                    // be read, nothing is written.
                    IDictionary containerMap = (IDictionary)ProjectPersistDataHelper.ConvertStringToDictionary(result.ResultObject);
                    foreach (KeyValuePair<string, string> pair in _containerNameToTypeMap)
                    {
                        containerMap[pair.Key] = pair.Value;
                    }
                    string newValue = ProjectPersistDataHelper.ConvertDictionaryToString(containerMap);
                    obj.WriteString("container-map", newValue);
                }
            }
        }

        /// <summary>
        /// Called at each Storage node so that containers recorded for an earlier storage are not
        /// merged into the next one's container-map.
        /// </summary>
        void ClearInternalData()
        {
            _containerNameToTypeMap.Clear();
            _bMeshContainer = false;
            _MeshContainerName = "";
        }
    }
}
