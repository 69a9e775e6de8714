// Stand-in of the outside model-assembly library Melviren.ModelConverter.RemoteLib, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melviren.ModelConverter.RemoteLib.AddinWorkflow
{
    /// <summary>
    /// The steps of an add-in's model assembly, run in order by Assemble: open the connection, transfer the
    /// upstream files, build the file options, and assemble when the sources changed.
    /// </summary>
    public abstract class AssemblyBase
    {
        private readonly IAssemblyOptionsProvider assemblyOptionsProvider;
        private readonly IMeshToGeometryOptionsProvider meshToGeometryOptionsProvider;

        protected AssemblyBase(IAssemblyOptionsProvider assemblyOptionsProvider, IMeshToGeometryOptionsProvider meshToGeometryOptionsProvider)
        {
            this.assemblyOptionsProvider = assemblyOptionsProvider;
            this.meshToGeometryOptionsProvider = meshToGeometryOptionsProvider;
        }

        /// <summary>The options of the conversion of mesh files into geometry, as the add-in gave them.</summary>
        protected IMeshToGeometryOptionsProvider _meshToGeometryOptionsProvider { get { return meshToGeometryOptionsProvider; } }

        public AssemblyOutput Assemble(IFullContext context)
        {
            OpenConnection(context);
            bool sourcesModified = TransferModelFiles(context);
            ModelAssemblyFileOptions options = GenerateAssemblyFileOptions(context);
            if (meshToGeometryOptionsProvider != null)
            {
                bool meshSourcesModified = TransferMeshToGeometryFiles(context);
                MeshFileOptions meshFileOptions = GenerateMeshToGeometryFileOptions(context);
                if (ShouldConvert(context, meshSourcesModified, meshFileOptions))
                    options = Convert(context, meshFileOptions, meshToGeometryOptionsProvider);
            }
            bool assembleGeometry, assembleMesh;
            if (!ShouldAssemble(context, sourcesModified, options, out assembleGeometry, out assembleMesh))
                return new AssemblyOutput { Success = false, ModelAssemblyFileOptions = options };
            return Assemble(context, options, assemblyOptionsProvider);
        }

        protected abstract void OpenConnection(IFullContext context);
        protected abstract bool TransferModelFiles(IFullContext context);
        protected abstract ModelAssemblyFileOptions GenerateAssemblyFileOptions(IFullContext context);
        protected abstract bool ShouldAssemble(IFullContext context, bool sourcesModified, ModelAssemblyFileOptions modelAssemblyFileOptions,
            out bool bAssembleGeometry, out bool bAssembleMesh);
        protected abstract MeshFileOptions GenerateMeshToGeometryFileOptions(IFullContext context);

        /// <summary>Brings the upstream mesh files to be converted; true when they changed.</summary>
        protected virtual bool TransferMeshToGeometryFiles(IFullContext context)
        {
            return false;
        }

        /// <summary>Whether the mesh files are converted in this assembly (by default, always).</summary>
        protected virtual bool ShouldConvert(IFullContext context, bool sourcesModified, MeshFileOptions meshToGeometryFileOptions)
        {
            return true;
        }
        protected abstract ModelAssemblyFileOptions Convert(IFullContext context, MeshFileOptions meshToGeometryFileOptions,
            IMeshToGeometryOptionsProvider assemblyOptionProviderProvider);
        protected abstract AssemblyOutput Assemble(IFullContext context, ModelAssemblyFileOptions modelAssemblyFileOptions,
            IAssemblyOptionsProvider assemblyOptionProvider);
    }

    public interface IAssemblyOptionsProvider
    {
        string TargetUnitSystem { get; }
        bool Preview { get; }
        bool GroupObjectsBySource { get; }
        string OutputPmdbFilePath { get; }
        string OutputMeshFilePath { get; }
        bool AssembleGeometry { get; }
        bool AssembleMesh { get; }
    }

    public interface IMeshToGeometryOptionsProvider
    {
        string TargetUnitSystem { get; }
        bool CreateGeometry { get; }
        double ToleranceAngle { get; }
        double VertexInsertionAngle { get; }
        bool CreateGeometryFaceComponents { get; }
        bool CreateGeometryEdgeComponents { get; }
        bool CreateGeometryVertexComponents { get; }
        string NodalComponentKey { get; }
        bool ProcessLineBodies { get; }
        int AnalysisType { get; }
    }

    [Serializable]
    public class MeshFileOptions
    {
        public List<MeshFileOption> MeshFileOptionList { get; set; } = new List<MeshFileOption>();
    }

    public class AssemblyOutput
    {
        public bool Success { get; set; }
        public ModelAssemblyOutput ModelAssemblyOutput { get; set; }
        public ModelAssemblyFileOptions ModelAssemblyFileOptions { get; set; }
        public AssemblyOptions AssemblyOptions { get; set; }
    }
}
