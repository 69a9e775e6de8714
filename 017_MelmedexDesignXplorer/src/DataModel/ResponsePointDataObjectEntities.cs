using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.CodeGeneration;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResponsePointDataObjectEntityReader
    {
        public const string TypeString = "ResponsePointDataObject";

        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public ResponsePointDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ResponsePointDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public Dictionary<DataReference, Object> Expressions
        {
            get
            {
                return (Dictionary<DataReference, Object>)_project.GetProperty(_entity, "Expressions");
            }
        }

        public string Note
        {
            get
            {
                return (string)_project.GetProperty(_entity, "Note");
            }
        }

        public bool IsUpToDate
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "IsUpToDate");
            }
        }

        public string DXContextName
        {
            get
            {
                return (string)_project.GetProperty(_entity, "DXContextName");
            }
        }



        public static Dictionary<DataReference, Object> GetExpressions(DataReference entity, IReadDataModel project)
        {
            return new ResponsePointDataObjectEntityReader(entity, project).Expressions;
        }

        public static void SetExpressions(DataReference entity, Dictionary<DataReference, Object> Expressions, Project project)
        {
            new ResponsePointDataObjectEntityWriter(entity, project).Expressions = Expressions;
        }

        public static string GetNote(DataReference entity, IReadDataModel project)
        {
            return new ResponsePointDataObjectEntityReader(entity, project).Note;
        }

        public static void SetNote(DataReference entity, string Note, Project project)
        {
            new ResponsePointDataObjectEntityWriter(entity, project).Note = Note;
        }

        public static bool GetIsUpToDate(DataReference entity, IReadDataModel project)
        {
            return new ResponsePointDataObjectEntityReader(entity, project).IsUpToDate;
        }

        public static void SetIsUpToDate(DataReference entity, bool IsUpToDate, Project project)
        {
            new ResponsePointDataObjectEntityWriter(entity, project).IsUpToDate = IsUpToDate;
        }

        public static string GetDXContextName(DataReference entity, IReadDataModel project)
        {
            return new ResponsePointDataObjectEntityReader(entity, project).DXContextName;
        }

        public static void SetDXContextName(DataReference entity, string DXContextName, Project project)
        {
            new ResponsePointDataObjectEntityWriter(entity, project).DXContextName = DXContextName;
        }

    }

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResponsePointDataObjectEntityWriter : ResponsePointDataObjectEntityReader
    {
        private readonly Project _project;
        public ResponsePointDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        public new Dictionary<DataReference, Object> Expressions
        {
            get => base.Expressions;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "Expressions", value } });
            }
        }

        public new string Note
        {
            get => base.Note;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "Note", value } });
            }
        }

        public new bool IsUpToDate
        {
            get => base.IsUpToDate;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "IsUpToDate", value } });
            }
        }

        public new string DXContextName
        {
            get => base.DXContextName;
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>() { { "DXContextName", value } });
            }
        }

    }
}
