#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

#endregion

namespace Melmedex.Simulation.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSetupFileEntityReader
    {
        public const string TypeString = "SimulationSetupFile";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SimulationSetupFileEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationSetupFile, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public DataReference TransferFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "TransferFile"); }
        }

        public DataReferenceSet AuxiliaryFiles
        {
            get { return (DataReferenceSet)_project.GetProperty(_entity, "AuxiliaryFiles"); }
        }

        public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
        {
            return new SimulationSetupFileEntityReader(entity, project).TransferFile;
        }

        public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
        {
            new SimulationSetupFileEntityWriter(entity, project).TransferFile = TransferFile;
        }

        public static DataReferenceSet GetAuxiliaryFiles(DataReference entity, IReadDataModel project)
        {
            return new SimulationSetupFileEntityReader(entity, project).AuxiliaryFiles;
        }

        public static void SetAuxiliaryFiles(DataReference entity, DataReferenceSet AuxiliaryFiles, Project project)
        {
            new SimulationSetupFileEntityWriter(entity, project).AuxiliaryFiles = AuxiliaryFiles;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSetupFileEntityWriter : SimulationSetupFileEntityReader
    {
        private readonly Project _project;

        public SimulationSetupFileEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference TransferFile
        {
            get { return base.TransferFile; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferFile", value } }); }
        }

        public new DataReferenceSet AuxiliaryFiles
        {
            get { return base.AuxiliaryFiles; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "AuxiliaryFiles", value } }); }
        }
    }
}
