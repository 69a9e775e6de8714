using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.CodeGeneration;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReducedOrderModelDataObjectEntityReader
    {
        public const string TypeString = "ReducedOrderModelDataObject";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public ReducedOrderModelDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ReducedOrderModelDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public object FittingType
        {
            get
            {
                return _project.GetProperty(_entity, "FittingType");
            }
        }

        public DataReference FileReference
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "FileReference");
            }
        }



        public static object GetFittingType(DataReference entity, IReadDataModel project)
        {
            return new ReducedOrderModelDataObjectEntityReader(entity, project).FittingType;
        }

        public static void SetFittingType(DataReference entity, object FittingType, Project project)
        {
            new ReducedOrderModelDataObjectEntityWriter(entity, project).FittingType = FittingType;
        }

        public static DataReference GetFileReference(DataReference entity, IReadDataModel project)
        {
            return new ReducedOrderModelDataObjectEntityReader(entity, project).FileReference;
        }

        public static void SetFileReference(DataReference entity, DataReference FileReference, Project project)
        {
            new ReducedOrderModelDataObjectEntityWriter(entity, project).FileReference = FileReference;
        }

    }

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReducedOrderModelDataObjectEntityWriter : ReducedOrderModelDataObjectEntityReader
    {
        private readonly Project _project;
        public ReducedOrderModelDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        public new object FittingType
        {
            get => base.FittingType;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "FittingType", value } });
            }
        }

        public new DataReference FileReference
        {
            get => base.FileReference;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "FileReference", value } });
            }
        }

    }
}
