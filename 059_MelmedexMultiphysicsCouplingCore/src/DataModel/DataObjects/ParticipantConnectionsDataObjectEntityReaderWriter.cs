namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParticipantConnectionsDataObjectEntityReader
    {
        public const string TypeString = "ParticipantConnectionsDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public ParticipantConnectionsDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ParticipantConnectionsDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public Dictionary<DataContainerReference, DataReference> UpstreamMpcParticipantData
        {
            get { return (Dictionary<DataContainerReference, DataReference>)_project.GetProperty(_entity, "UpstreamMpcParticipantData"); }
        }

        public DataReference CouplingServiceInputFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "CouplingServiceInputFile"); }
        }

        public bool HighlightLinkedNodes
        {
            get { return (bool)_project.GetProperty(_entity, "HighlightLinkedNodes"); }
        }

        public Dictionary<string, List<string>> SetupAttributes
        {
            get { return (Dictionary<string, List<string>>)_project.GetProperty(_entity, "SetupAttributes"); }
        }

        public object RefreshResult
        {
            get { return _project.GetProperty(_entity, "RefreshResult"); }
        }

        public static Dictionary<DataContainerReference, DataReference> GetUpstreamMpcParticipantData(DataReference entity, IReadDataModel project)
        {
            return new ParticipantConnectionsDataObjectEntityReader(entity, project).UpstreamMpcParticipantData;
        }

        public static void SetUpstreamMpcParticipantData(DataReference entity, Dictionary<DataContainerReference, DataReference> UpstreamMpcParticipantData, Project project)
        {
            new ParticipantConnectionsDataObjectEntityWriter(entity, project).UpstreamMpcParticipantData = UpstreamMpcParticipantData;
        }

        public static DataReference GetCouplingServiceInputFile(DataReference entity, IReadDataModel project)
        {
            return new ParticipantConnectionsDataObjectEntityReader(entity, project).CouplingServiceInputFile;
        }

        public static void SetCouplingServiceInputFile(DataReference entity, DataReference CouplingServiceInputFile, Project project)
        {
            new ParticipantConnectionsDataObjectEntityWriter(entity, project).CouplingServiceInputFile = CouplingServiceInputFile;
        }

        public static bool GetHighlightLinkedNodes(DataReference entity, IReadDataModel project)
        {
            return new ParticipantConnectionsDataObjectEntityReader(entity, project).HighlightLinkedNodes;
        }

        public static void SetHighlightLinkedNodes(DataReference entity, bool HighlightLinkedNodes, Project project)
        {
            new ParticipantConnectionsDataObjectEntityWriter(entity, project).HighlightLinkedNodes = HighlightLinkedNodes;
        }

        public static Dictionary<string, List<string>> GetSetupAttributes(DataReference entity, IReadDataModel project)
        {
            return new ParticipantConnectionsDataObjectEntityReader(entity, project).SetupAttributes;
        }

        public static void SetSetupAttributes(DataReference entity, Dictionary<string, List<string>> SetupAttributes, Project project)
        {
            new ParticipantConnectionsDataObjectEntityWriter(entity, project).SetupAttributes = SetupAttributes;
        }

        public static object GetRefreshResult(DataReference entity, IReadDataModel project)
        {
            return new ParticipantConnectionsDataObjectEntityReader(entity, project).RefreshResult;
        }

        public static void SetRefreshResult(DataReference entity, object RefreshResult, Project project)
        {
            new ParticipantConnectionsDataObjectEntityWriter(entity, project).RefreshResult = RefreshResult;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParticipantConnectionsDataObjectEntityWriter : ParticipantConnectionsDataObjectEntityReader
    {
        private readonly Project _project;

        public ParticipantConnectionsDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new Dictionary<DataContainerReference, DataReference> UpstreamMpcParticipantData
        {
            get { return base.UpstreamMpcParticipantData; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("UpstreamMpcParticipantData", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new DataReference CouplingServiceInputFile
        {
            get { return base.CouplingServiceInputFile; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("CouplingServiceInputFile", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new bool HighlightLinkedNodes
        {
            get { return base.HighlightLinkedNodes; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("HighlightLinkedNodes", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new Dictionary<string, List<string>> SetupAttributes
        {
            get { return base.SetupAttributes; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("SetupAttributes", value);
                _project.SetProperties(_entity, e);
            }
        }

        public new object RefreshResult
        {
            get { return base.RefreshResult; }
            set
            {
                var e = new Dictionary<string, object>();
                e.Add("RefreshResult", value);
                _project.SetProperties(_entity, e);
            }
        }
    }
}
