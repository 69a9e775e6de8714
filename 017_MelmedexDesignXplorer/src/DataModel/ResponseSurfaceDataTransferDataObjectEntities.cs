using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.CodeGeneration;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResponseSurfaceDataTransferDataObjectEntityReader
    {
        public const string TypeString = "ResponseSurfaceDataTransferDataObject";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public ResponseSurfaceDataTransferDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ResponseSurfaceDataTransferDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public DataReference ResponseSurface
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "ResponseSurface");
            }
        }

        public DataReference ParametricContext
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "ParametricContext");
            }
        }



        public static DataReference GetResponseSurface(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceDataTransferDataObjectEntityReader(entity, project).ResponseSurface;
        }

        public static void SetResponseSurface(DataReference entity, DataReference ResponseSurface, Project project)
        {
            new ResponseSurfaceDataTransferDataObjectEntityWriter(entity, project).ResponseSurface = ResponseSurface;
        }

        public static DataReference GetParametricContext(DataReference entity, IReadDataModel project)
        {
            return new ResponseSurfaceDataTransferDataObjectEntityReader(entity, project).ParametricContext;
        }

        public static void SetParametricContext(DataReference entity, DataReference ParametricContext, Project project)
        {
            new ResponseSurfaceDataTransferDataObjectEntityWriter(entity, project).ParametricContext = ParametricContext;
        }

    }

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResponseSurfaceDataTransferDataObjectEntityWriter : ResponseSurfaceDataTransferDataObjectEntityReader
    {
        private readonly Project _project;
        public ResponseSurfaceDataTransferDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        public new DataReference ResponseSurface
        {
            get => base.ResponseSurface;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "ResponseSurface", value } });
            }
        }

        public new DataReference ParametricContext
        {
            get => base.ParametricContext;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "ParametricContext", value } });
            }
        }

    }
}
