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
    public class SimulationResultsStlZipEntityReader
    {
        public const string TypeString = "SimulationResultsStlZip";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SimulationResultsStlZipEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationResultsStlZip, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public int VersionNumber
        {
            get { return (int)_project.GetProperty(_entity, "VersionNumber"); }
        }

        public DataReference TransferFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "TransferFile"); }
        }

        public static int GetVersionNumber(DataReference entity, IReadDataModel project)
        {
            return new SimulationResultsStlZipEntityReader(entity, project).VersionNumber;
        }

        public static void SetVersionNumber(DataReference entity, int VersionNumber, Project project)
        {
            new SimulationResultsStlZipEntityWriter(entity, project).VersionNumber = VersionNumber;
        }

        public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
        {
            return new SimulationResultsStlZipEntityReader(entity, project).TransferFile;
        }

        public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
        {
            new SimulationResultsStlZipEntityWriter(entity, project).TransferFile = TransferFile;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationResultsStlZipEntityWriter : SimulationResultsStlZipEntityReader
    {
        private readonly Project _project;

        public SimulationResultsStlZipEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new int VersionNumber
        {
            get { return base.VersionNumber; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "VersionNumber", value } }); }
        }

        public new DataReference TransferFile
        {
            get { return base.TransferFile; }
            set { _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferFile", value } }); }
        }
    }
}
