using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SpaceClaimCallBackDataEntityReader
    {
        public const string TypeString = "SpaceClaimCallBackData";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SpaceClaimCallBackDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type SpaceClaimCallBackData, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;

        }
        public string Guid => (string)_project.GetProperty(_entity, "Guid");
        public static string GetGuid(DataReference entity, IReadDataModel project)
        {
            return new SpaceClaimCallBackDataEntityReader(entity, project).Guid;
        }

        public static void SetGuid(DataReference entity, string Guid, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
		    new SpaceClaimCallBackDataEntityWriter(entity, project).Guid = Guid;
        }

    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SpaceClaimCallBackDataEntityWriter : SpaceClaimCallBackDataEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public SpaceClaimCallBackDataEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project):base(entityReference, project)
        {
            _project = project;

        }
        new public string Guid
        {
            get
            {
                return base.Guid;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Guid", value);
                _project.SetProperties(_entity, properties);
            }
        }

    }
}
namespace Melmedex.DesignModeler.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TransferDataEntityReader
    {
        public const string TypeString = "TransferData";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public TransferDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type TransferData, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;

        }
        public object ConnectionKeys => _project.GetProperty(_entity, "ConnectionKeys");
        public DataReference Data => (DataReference)_project.GetProperty(_entity, "Data");
        public static object GetConnectionKeys(DataReference entity, IReadDataModel project)
        {
            return new TransferDataEntityReader(entity, project).ConnectionKeys;
        }

        public static void SetConnectionKeys(DataReference entity, object ConnectionKeys, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
		    new TransferDataEntityWriter(entity, project).ConnectionKeys = ConnectionKeys;
        }
        public static DataReference GetData(DataReference entity, IReadDataModel project)
        {
            return new TransferDataEntityReader(entity, project).Data;
        }

        public static void SetData(DataReference entity, DataReference Data, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
		    new TransferDataEntityWriter(entity, project).Data = Data;
        }

    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TransferDataEntityWriter : TransferDataEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public TransferDataEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project):base(entityReference, project)
        {
            _project = project;

        }
        new public object ConnectionKeys
        {
            get
            {
                return base.ConnectionKeys;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ConnectionKeys", value);
                _project.SetProperties(_entity, properties);
            }
        }
        new public DataReference Data
        {
            get
            {
                return base.Data;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Data", value);
                _project.SetProperties(_entity, properties);
            }
        }

    }
}
