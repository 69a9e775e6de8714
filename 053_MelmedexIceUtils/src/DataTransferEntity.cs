using System;
using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IceUtils {
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferEntityReader {
        public const string TypeString = "DataTransfer";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        public DataTransferEntityReader(DataReference entityReference, IReadDataModel project) {
            if (entityReference.Type != TypeString) {
                throw new ArgumentException("Expected entity of type DataTransfer, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public object Guids {
            get {
                return _project.GetProperty(_entity, DataTransferEntityProperties.Guids);
            }
        }
        public DataReference Data {
            get {
                return (DataReference)_project.GetProperty(_entity, DataTransferEntityProperties.Data);
            }
        }
        public static object GetGuids(DataReference entity, IReadDataModel project) {
            return new DataTransferEntityReader(entity, project).Guids;
        }
        public static void SetGuids(DataReference entity, object Guids, Project project) {
            new DataTransferEntityWriter(entity, project).Guids = Guids;
        }
        public static DataReference GetData(DataReference entity, IReadDataModel project) {
            return new DataTransferEntityReader(entity, project).Data;
        }
        public static void SetData(DataReference entity, DataReference Data, Project project) {
            new DataTransferEntityWriter(entity, project).Data = Data;
        }
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferEntityWriter : DataTransferEntityReader {
        private readonly Project _project;
        public DataTransferEntityWriter(DataReference entityReference, Project project) : base(entityReference, project) {
            _project = project;
        }
        public new object Guids {
            get {
                return base.Guids;
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>{ 
        {DataTransferEntityProperties.Guids, value} });
            }
        }
        public new DataReference Data {
            get {
                return base.Data;
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>{ 
        {DataTransferEntityProperties.Data, value} });
            }
        }
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DataTransferEntityProperties {
        public const string Guids = "Guids";
        public const string Data = "Data";
    }
}
