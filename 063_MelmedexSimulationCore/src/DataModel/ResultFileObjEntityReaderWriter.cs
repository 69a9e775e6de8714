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
    public class ResultFileObjEntityReader
    {
        public const string TypeString = "SimulationResultFile";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ResultFileObjEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationResultFile, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public DataReference TransferFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "TransferFile"); }
        }

        public Dictionary<string, List<DataReference>> AcpRenumberingInformation
        {
            get { return (Dictionary<string, List<DataReference>>)_project.GetProperty(_entity, "AcpRenumberingInformation"); }
        }

        public DataReferenceSet AuxiliaryFiles
        {
            get { return (DataReferenceSet)_project.GetProperty(_entity, "AuxiliaryFiles"); }
        }

        public bool HasNodeMerge
        {
            get { return (bool)_project.GetProperty(_entity, "HasNodeMerge"); }
        }

        public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
        {
            return new ResultFileObjEntityReader(entity, project).TransferFile;
        }

        public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
        {
            new ResultFileObjEntityWriter(entity, project).TransferFile = TransferFile;
        }

        public static Dictionary<string, List<DataReference>> GetAcpRenumberingInformation(DataReference entity, IReadDataModel project)
        {
            return new ResultFileObjEntityReader(entity, project).AcpRenumberingInformation;
        }

        public static void SetAcpRenumberingInformation(DataReference entity, Dictionary<string, List<DataReference>> AcpRenumberingInformation, Project project)
        {
            new ResultFileObjEntityWriter(entity, project).AcpRenumberingInformation = AcpRenumberingInformation;
        }

        public static DataReferenceSet GetAuxiliaryFiles(DataReference entity, IReadDataModel project)
        {
            return new ResultFileObjEntityReader(entity, project).AuxiliaryFiles;
        }

        public static void SetAuxiliaryFiles(DataReference entity, DataReferenceSet AuxiliaryFiles, Project project)
        {
            new ResultFileObjEntityWriter(entity, project).AuxiliaryFiles = AuxiliaryFiles;
        }

        public static bool GetHasNodeMerge(DataReference entity, IReadDataModel project)
        {
            return new ResultFileObjEntityReader(entity, project).HasNodeMerge;
        }

        public static void SetHasNodeMerge(DataReference entity, bool HasNodeMerge, Project project)
        {
            new ResultFileObjEntityWriter(entity, project).HasNodeMerge = HasNodeMerge;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResultFileObjEntityWriter : ResultFileObjEntityReader
    {
        private readonly Project _project;

        public ResultFileObjEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference TransferFile
        {
            get { return base.TransferFile; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferFile", value } }); }
        }

        public new Dictionary<string, List<DataReference>> AcpRenumberingInformation
        {
            get { return base.AcpRenumberingInformation; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "AcpRenumberingInformation", value } }); }
        }

        public new DataReferenceSet AuxiliaryFiles
        {
            get { return base.AuxiliaryFiles; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "AuxiliaryFiles", value } }); }
        }

        public new bool HasNodeMerge
        {
            get { return base.HasNodeMerge; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "HasNodeMerge", value } }); }
        }
    }
}
