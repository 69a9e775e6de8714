using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenericTransferEntityReader
    {
        public const string TypeString = "GeneralTransfer";

        #region Reader


        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public GenericTransferEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(String.Format("Expected entity of type {0}, got {1}", TypeString, entityReference.Type), "entityReference");
            }
            
            this._entity = entityReference;
            this._project = project;
        }

        public System.Collections.Generic.Dictionary<System.String, System.Object> TransferData
        {
            get
            {
                return (System.Collections.Generic.Dictionary<System.String, System.Object>)_project.GetProperty(_entity, "TransferData");
            }
        }
        public object Guids
        {
            get
            {
                return _project.GetProperty(_entity, "Guids");
            }
        }

        public static System.Collections.Generic.Dictionary<System.String, System.Object> GetTransferData(DataReference entity, IReadDataModel project)
        {
            return new GenericTransferEntityReader(entity, project).TransferData;
        }
        public static void SetTransferData(DataReference entity, System.Collections.Generic.Dictionary<System.String, System.Object> TransferData, Project project)
        {
            new GenericTransferEntityWriter(entity, project).TransferData = TransferData;
        }
        public static object GetGuids(DataReference entity, IReadDataModel project)
        {
            return new GenericTransferEntityReader(entity, project).Guids;
        }
        public static void SetGuids(DataReference entity, object Guids, Project project)
        {
            new GenericTransferEntityWriter(entity, project).Guids = Guids;
        }

        #endregion

    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GenericTransferEntityWriter : GenericTransferEntityReader
    {

        #region Writer
        private readonly Project _project;

        public GenericTransferEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new System.Collections.Generic.Dictionary<System.String, System.Object> TransferData
        {
            get
            {
                return base.TransferData;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("TransferData", value);
                _project.SetProperties(_entity, dictionary);
            }
        }
        public new object Guids
        {
            get
            {
                return base.Guids;
            }
            set
            {
                IDictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary.Add("Guids", value);
                _project.SetProperties(_entity, dictionary);
            }
        }

        #endregion Writer
    }
}
