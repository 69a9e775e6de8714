using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointsDataTransferDataObjectEntityReader
    {
        public const string TypeString = "DesignPointsDataTransferDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public DesignPointsDataTransferDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type DesignPointsDataTransferDataObject, got " + entityReference.Type, "entityReference");

            _entity = entityReference;
            _project = project;
                    }

        #region Model
        public DataReference Model
        {
            get { return (DataReference)_project.GetProperty(_entity, "Model"); }
        }
        #endregion

        public static DataReference GetModel(DataReference entity, IReadDataModel project)
        {
            return new DesignPointsDataTransferDataObjectEntityReader(entity, project).Model;
        }

        public static void SetModel(DataReference entity, DataReference Model, Project project)
        {
            new DesignPointsDataTransferDataObjectEntityWriter(entity, project).Model = Model;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointsDataTransferDataObjectEntityWriter : DesignPointsDataTransferDataObjectEntityReader
    {
        private readonly Project _project;

        public DesignPointsDataTransferDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        #region Model
        public new DataReference Model
        {
            get { return base.Model; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("Model", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
    }
}
