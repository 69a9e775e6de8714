/*
 * Acts as a hidden data entity that opens transfer connections on the MeshObject and SetupObject
 * siblings in its container and copies their results into its own output references.
 * AcquireDataConnection stores the pair of sibling keys under a fresh key. RetrieveData and
 * ReleaseDataConnection look that pair up again to fetch from, or release, the same sibling
 * connections. RetrieveData also gathers composite section and engineering data references from a
 * ModelObject. The connection map is saved and restored as pipe-joined strings, and Clean, Delete,
 * Reset and the post-resume step are passed on to the mesh and setup siblings.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.FEModeler.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

#endregion

namespace Melmedex.FEModeler.Core.DataModel
{
    [DataEntity("Geometry", Exposure = ExposureLevel.Hidden)]
    public class GeometryObject : DataObject, IFEMDataObject, ITransferData
    {
        /// <summary>
        /// Written as "Version" with the persisted data; ProcessAugmentedPersistedData reads the
        /// connection map back only when the stored version is at least this value.
        /// </summary>
        private static int R12011 = 1;
        private static int CurrentVersion = R12011;
        //Map containing the connection key as key and the mesh and setup transfer connections as value
        private Dictionary<Guid, Pair<Guid, Guid>> m_Connections;
        /// <summary>
        /// Overwritten by RetrieveData with the MeshObject's result for the ACMO file connection.
        /// </summary>
        Melmedex.Core.DataModel.DataReference acmoFile;
        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Hidden, Access = SpecAccess.ReadOnly)]
        public Melmedex.Core.DataModel.DataReference ACMOFile
        {
            get { return acmoFile; }
            set { acmoFile = value; }
        }
        /// <summary>
        /// Overwritten by RetrieveData with the SetupObject's result for the faceted geometry
        /// connection.
        /// </summary>
        Melmedex.Core.DataModel.DataReference facetedGeometry;
        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Hidden, Access = SpecAccess.ReadOnly)]
        public Melmedex.Core.DataModel.DataReference FacetedGeometry
        {
            get { return facetedGeometry; }
            set { facetedGeometry = value; }
        }
        /// <summary>
        /// Cleared and refilled by RetrieveData from every list in the ModelObject's
        /// CompositeDataFiles.
        /// </summary>
        List<Melmedex.Core.DataModel.DataReference> compositeSections;
        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.External, Access = SpecAccess.ReadOnly)]
        public List<Melmedex.Core.DataModel.DataReference> CompositeSections
        {
            get { return compositeSections; }
            set { compositeSections = value; }
        }
        /// <summary>
        /// Cleared and refilled by RetrieveData from every list in the ModelObject's
        /// EngineeringDataFiles.
        /// </summary>
        List<Melmedex.Core.DataModel.DataReference> engineeringData;
        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.External, Access = SpecAccess.ReadOnly)]
        public List<Melmedex.Core.DataModel.DataReference> EngineeringData
        {
            get { return engineeringData; }
            set { engineeringData = value; }
        }
        /// <summary>
        /// The map and lists start empty, so RetrieveData's Clear/AddRange and the persistence loop
        /// can use them without null checks.
        /// </summary>
        public GeometryObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            m_Connections = new Dictionary<Guid, Pair<Guid, Guid>>();
            compositeSections = new List<Melmedex.Core.DataModel.DataReference>();
            engineeringData = new List<Melmedex.Core.DataModel.DataReference>();
        }
        public Guid AcquireDataConnection(Melmedex.Core.Commands.IFullContext context, Melmedex.Addins.Infrastructure.Interfaces.ITransferDataArgs args)
        {
            // Only the type check and the Unknown check use the argument. Both the mesh and the
            // setup connections are opened whatever geometry type is requested.
            if (args is FEMGeometryTransferDataArgs == false)
                throw new System.ArgumentException("The given DataTransferArgs must be of type FEMGeometryTransferDataArgs", "args");
            FEMGeometryTransferDataArgs geometryArgs = (args as FEMGeometryTransferDataArgs);
            if (geometryArgs.FEMDataType == FEMGeometryTransferDataType.Unknown)
                throw new InvalidOperationException("The given transfer type is unknown.");
            // A slot keeps the pair's initial value if the container holds no sibling of that
            // kind.
            Pair<Guid, Guid> keyPair = new Pair<Guid, Guid>();
            IEnumerable<DataObject> doIter = Container.GetAllDataObjects();
            foreach (DataObject obj in doIter)
            {
                // The mesh is asked for its ACMO file and the setup for its faceted geometry,
                // which match the two fields that RetrieveData fills.
                if (obj is MeshObject)
                {
                    FEMMeshTransferDataArgs meshArgs = new FEMMeshTransferDataArgs();
                    meshArgs.FEMDataType = FEMMeshTransferDataType.ACMOFile;
                    ITransferData transferObj = (obj as ITransferData);
                    // If the container holds several MeshObjects, each call overwrites First, so
                    // only the key from the last one is kept. The same applies to SetupObjects and
                    // Second.
                    keyPair.First = transferObj.AcquireDataConnection(context, meshArgs);
                }
                else if (obj is SetupObject)
                {
                    FEMSetupTransferDataArgs setupArgs = new FEMSetupTransferDataArgs();
                    setupArgs.FEMDataType = FEMSetupTransferDataType.FacetedGeometry;
                    ITransferData setupObj = (obj as ITransferData);
                    keyPair.Second = setupObj.AcquireDataConnection(context, setupArgs);
                }
            }
            {
                // The caller must keep this key for RetrieveData and ReleaseDataConnection. A
                // fresh Guid avoids clashes with existing entries.
                Guid key = Guid.NewGuid();
                m_Connections.Add(key, keyPair);
                return key;
            }
        }
        /// <summary>
        /// An unknown key returns null and leaves every field as it was. Otherwise the siblings'
        /// results are stored in this object's properties, and a reference to this object is
        /// returned rather than the fetched data.
        /// </summary>
        public Melmedex.Core.DataModel.DataReference RetrieveData(Melmedex.Core.Commands.IFullContext context, Guid connectionKey)
        {
            if (m_Connections.ContainsKey(connectionKey))
            {
                Pair<Guid, Guid> keyPair = m_Connections[connectionKey];
                IEnumerable<DataObject> doIter = Container.GetAllDataObjects();
                foreach (DataObject obj in doIter)
                {
                    if (obj is MeshObject)
                    {
                        ITransferData transferObj = (obj as ITransferData);
                        acmoFile=transferObj.RetrieveData(context, keyPair.First);
                    }
                    else if (obj is SetupObject)
                    {
                        ITransferData setupObj = (obj as ITransferData);
                        facetedGeometry=setupObj.RetrieveData(context, keyPair.Second);
                    }
                    else if (obj is ModelObject)
                    {
                        ModelObject modelObj = DataModelHelper.TryBind<ModelObject>(context, obj.GetDataReference());
                        // Clearing before refilling keeps repeated retrievals from piling up
                        // duplicates. With several ModelObjects, the lists end up holding only the
                        // last one's references.
                        CompositeSections.Clear();
                        // Flattens the lists under every dictionary key into one list, in the
                        // dictionary's enumeration order.
                        foreach (List<DataReference> dataRefList in modelObj.CompositeDataFiles.Values)
                        {
                            CompositeSections.AddRange(dataRefList);
                        }
                        EngineeringData.Clear();
                        foreach (List<DataReference> dataRefList in modelObj.EngineeringDataFiles.Values)
                        {
                            EngineeringData.AddRange(dataRefList);
                        }
                    }
                }
                return GetDataReference();
            }
            return null;
        }
        /// <summary>
        /// An unknown key is ignored. Both sibling connections are released before the entry is
        /// removed, so the stored pair is still available during the loop.
        /// </summary>
        public void ReleaseDataConnection(Melmedex.Core.Commands.IFullContext context, Guid connectionKey)
        {
            if (m_Connections.ContainsKey(connectionKey))
            {
                Pair<Guid, Guid> keyPair = m_Connections[connectionKey];
                IEnumerable<DataObject> doIter = Container.GetAllDataObjects();
                foreach (DataObject obj in doIter)
                {
                    if (obj is MeshObject)
                    {
                        ITransferData transferObj = (obj as ITransferData);
                        transferObj.ReleaseDataConnection(context, keyPair.First);
                    }
                    else if (obj is SetupObject)
                    {
                        ITransferData setupObj = (obj as ITransferData);
                        setupObj.ReleaseDataConnection(context, keyPair.Second);
                    }
                }
                m_Connections.Remove(connectionKey);
            }
        }
        /// <summary>
        /// Each connection is stored as "key|meshKey|setupKey" under the names "No0", "No1" and so
        /// on. For example, two open connections give the entries No0 and No1.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, Melmedex.Core.Commands.IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);
            dataPairs.Add("Version", CurrentVersion);
            Dictionary<string, object> connectionInfoDict = new Dictionary<string, object>();
            dataPairs.Add("m_Connections", connectionInfoDict);
            int ctr = 0;
            foreach (KeyValuePair<Guid, Pair<Guid, Guid>> keyVal in m_Connections)
            {
                // Guid.ToString() uses hyphens and hex digits and never '|', so splitting on '|'
                // when loading gives exactly three parts.
                string connectionKeyStr = keyVal.Key.ToString() + "|" + keyVal.Value.First.ToString() + "|" + keyVal.Value.Second.ToString();
                connectionInfoDict.Add("No" + ctr.ToString(), connectionKeyStr);
                ctr++;
            }
        }
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, Melmedex.Core.Commands.IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            // Data saved without a "Version" entry leaves the connection map empty.
            if (dataPairs.ContainsKey("Version") == false)
                return;
            int version = (int)dataPairs["Version"];
            if (version >= R12011)
            {
                // Entries are added to the map built by the constructor. A key that is already
                // present makes Dictionary.Add throw.
                Dictionary<string, object> connectionInfoDict = (Dictionary<string, object>)dataPairs["m_Connections"];
                foreach (KeyValuePair<string, object> keyVal in connectionInfoDict)
                {
                    string[] parts = (keyVal.Value as string).Split('|');
                    m_Connections.Add(new Guid(parts[0]), new Pair<Guid, Guid>(new Guid(parts[1]), new Guid(parts[2])));
                }
            }
        }
        /// <summary>
        /// Passes the call to every MeshObject and SetupObject in the container. The connection map
        /// and output references are left unchanged.
        /// </summary>
        public void Clean(Melmedex.Core.Commands.IProtectedContext context)
        {
            IEnumerable<DataObject> doIter = Container.GetAllDataObjects();
            foreach (DataObject obj in doIter)
            {
                if (obj is MeshObject || obj is SetupObject)
                {
                    IFEMDataObject femObject = (obj as IFEMDataObject);
                    femObject.Clean(context);
                }
            }
        }

        /// <summary>
        /// Passes deletion to every MeshObject and SetupObject sibling. This object's own map and
        /// references are not touched.
        /// </summary>
        public void Delete(Melmedex.Core.Commands.IFullContext context)
        {
            IEnumerable<DataObject> doIter = Container.GetAllDataObjects();
            foreach (DataObject obj in doIter)
            {
                if (obj is MeshObject || obj is SetupObject)
                {
                    IFEMDataObject femObject = (obj as IFEMDataObject);
                    femObject.Delete(context);
                }
            }
        }

        /// <summary>
        /// Runs the post-resume step on every MeshObject and SetupObject sibling after a resume.
        /// </summary>
        public void PerformPostResumeStep(Melmedex.Core.Persistence.PersistenceContext context)
        {
            IEnumerable<DataObject> doIter = Container.GetAllDataObjects();
            foreach (DataObject obj in doIter)
            {
                if (obj is MeshObject || obj is SetupObject)
                {
                    IFEMDataObject femObject = (obj as IFEMDataObject);
                    femObject.PerformPostResumeStep(context);
                }
            }
        }

        /// <summary>
        /// Passes the reset to every MeshObject and SetupObject sibling, leaving this object's
        /// state as it is.
        /// </summary>
        public void Reset(Melmedex.Core.Commands.IProtectedContext context)
        {
            IEnumerable<DataObject> doIter = Container.GetAllDataObjects();
            foreach (DataObject obj in doIter)
            {
                if (obj is MeshObject || obj is SetupObject)
                {
                    IFEMDataObject femObject = (obj as IFEMDataObject);
                    femObject.Reset(context);
                }
            }
        }
    }
}
