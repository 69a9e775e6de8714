using System;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEMCFD {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationGeneratedMeshEntityReader {
        public const string TypeString = "SimulationGeneratedMesh";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public SimulationGeneratedMeshEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException(String.Concat("Expected entity of type SimulationGeneratedMesh, got ", entityReference.Type), "entityReference");

            _entity = entityReference;
            _project = project;
        }

        public Melmedex.Core.DataModel.DataReference TransferFile {
            get { return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "TransferFile"); }
        }

        public object Connections {
            get { return _project.GetProperty(_entity, "Connections"); }
        }

        /// <summary>
        /// Get the value of the TransferFile property
        /// </summary>
        /// <param name="entity">Entity to read property for</param>
        /// <param name="project">Project containing the entity</param>
        public static Melmedex.Core.DataModel.DataReference GetTransferFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SimulationGeneratedMeshEntityReader(entity, project).TransferFile;
        }

        /// <summary>
        /// Set the value of the TransferFile property
        /// </summary>
        /// <param name="entity">Entity to write property to</param>
        /// <param name="TransferFile">Value to write</param>
        /// <param name="project">Project containing the entity</param>
        public static void SetTransferFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference TransferFile, Project project)
        {
            new SimulationGeneratedMeshEntityWriter(entity, project).TransferFile = TransferFile;
        }

        /// <summary>
        /// Get the value of the Connections property
        /// </summary>
        /// <param name="entity">Entity to read property for</param>
        /// <param name="project">Project containing the entity</param>
        public static object GetConnections(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new SimulationGeneratedMeshEntityReader(entity, project).Connections;
        }

        /// <summary>
        /// Set the value of the Connections property
        /// </summary>
        /// <param name="entity">Entity to write property to</param>
        /// <param name="Connections">Value to write</param>
        /// <param name="project">Project containing the entity</param>
        public static void SetConnections(Melmedex.Core.DataModel.DataReference entity, object Connections, Project project)
        {
            new SimulationGeneratedMeshEntityWriter(entity, project).Connections = Connections;
        }

    }
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationGeneratedMeshEntityWriter:SimulationGeneratedMeshEntityReader {
        protected readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public SimulationGeneratedMeshEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project):base(entityReference, project)
        {
            _project = project;
        }

        public new Melmedex.Core.DataModel.DataReference TransferFile {
            get { return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "TransferFile"); }
            set { _project.SetProperty(_entity, "TransferFile", value); }
        }

        public new object Connections {
            get { return _project.GetProperty(_entity, "Connections"); }
            set { _project.SetProperty(_entity, "Connections", value); }
        }

    }
}
