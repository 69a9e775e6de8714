using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DiscreteLevelDataObjectEntityReader
    {
        public const string TypeString = "DiscreteLevelDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public DiscreteLevelDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type DiscreteLevelDataObject, got " + entityReference.Type, "entityReference");

            _entity = entityReference;
            _project = project;
                    }

        #region Value
        public object Value
        {
            get { return _project.GetProperty(_entity, "Value"); }
        }
        #endregion
        #region Index
        public int Index
        {
            get { return (int)_project.GetProperty(_entity, "Index"); }
        }
        #endregion
        #region Parameter
        public DataReference Parameter
        {
            get { return (DataReference)_project.GetProperty(_entity, "Parameter"); }
        }
        #endregion
        #region ParameterID
        public string ParameterID
        {
            get { return (string)_project.GetProperty(_entity, "ParameterID"); }
        }
        #endregion

        public static object GetValue(DataReference entity, IReadDataModel project)
        {
            return new DiscreteLevelDataObjectEntityReader(entity, project).Value;
        }

        public static void SetValue(DataReference entity, object Value, Project project)
        {
            new DiscreteLevelDataObjectEntityWriter(entity, project).Value = Value;
        }

        public static int GetIndex(DataReference entity, IReadDataModel project)
        {
            return new DiscreteLevelDataObjectEntityReader(entity, project).Index;
        }

        public static void SetIndex(DataReference entity, int Index, Project project)
        {
            new DiscreteLevelDataObjectEntityWriter(entity, project).Index = Index;
        }

        public static DataReference GetParameter(DataReference entity, IReadDataModel project)
        {
            return new DiscreteLevelDataObjectEntityReader(entity, project).Parameter;
        }

        public static void SetParameter(DataReference entity, DataReference Parameter, Project project)
        {
            new DiscreteLevelDataObjectEntityWriter(entity, project).Parameter = Parameter;
        }

        public static string GetParameterID(DataReference entity, IReadDataModel project)
        {
            return new DiscreteLevelDataObjectEntityReader(entity, project).ParameterID;
        }

        public static void SetParameterID(DataReference entity, string ParameterID, Project project)
        {
            new DiscreteLevelDataObjectEntityWriter(entity, project).ParameterID = ParameterID;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DiscreteLevelDataObjectEntityWriter : DiscreteLevelDataObjectEntityReader
    {
        private readonly Project _project;

        public DiscreteLevelDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        #region Value
        public new object Value
        {
            get { return base.Value; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("Value", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region Index
        public new int Index
        {
            get { return base.Index; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("Index", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region Parameter
        public new DataReference Parameter
        {
            get { return base.Parameter; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("Parameter", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
        #region ParameterID
        public new string ParameterID
        {
            get { return base.ParameterID; }
            set
            {
                var setValues = new Dictionary<string, object>();
                setValues.Add("ParameterID", value);
                _project.SetProperties(_entity, setValues);
            }
        }
        #endregion
    }
}
