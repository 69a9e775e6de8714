/*
 * Keeps a registry of loaded meshes keyed by integer ids that it hands out itself. Each mesh is
 * wrapped in a MeshDataContainer that also records its source path. LoadMeshFromFile reads a mesh
 * through the application API and registers it through AddEntry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.DesignXplorer.RomViewer.DataModel;

namespace Melmedex.DesignXplorer.RomViewer.Mesh
{
    public class MeshManager
    {
        private readonly DataModelController _dataModelController;
        private readonly Dictionary<int, MeshDataContainer> _meshesById;
        /// <summary>
        /// Next id to hand out. It starts at 1, so the first mesh gets id 1 and the counter then
        /// moves to 2; ids are not reused.
        /// </summary>
        private int _maxId = 1;

        public MeshManager(DataModelController dataModelController)
        {
            _dataModelController = dataModelController;
            _meshesById = new Dictionary<int, MeshDataContainer>();
        }
        private ICustomAppExtAPI Api { get { return _dataModelController.Api; } }

        /// <summary>
        /// Returns null for an id that was never registered, since TryGetValue leaves the out value
        /// at its default.
        /// </summary>
        public MeshDataContainer GetMeshById(int id)
        {
            MeshDataContainer mesh;
            _meshesById.TryGetValue(id, out mesh);
            return mesh;
        }

        public MeshDataContainer AddEntry(IMeshData mesh, string path)
        {
            var result = new MeshDataContainer(GetNewId(), mesh, path);
            _meshesById[result.Id] = result;
            return result;
        }

        public MeshDataContainer LoadMeshFromFile(string path)
        {
            IMeshData mesh;
            try
            {
                // A COMException from the loader is replaced by a general Exception with a
                // user-facing message, so callers see Exception for this failure.
                mesh = Api.Tools.GetMeshDataFromFile(path, "component");
            }
            catch (COMException)
            {
                throw new Exception("Unable to load mesh, please ensure the .cas file is using only ASCII.");
            }
            return AddEntry(mesh, path);
        }

        private int GetNewId()
        {
            return _maxId++;
        }
    }
}
