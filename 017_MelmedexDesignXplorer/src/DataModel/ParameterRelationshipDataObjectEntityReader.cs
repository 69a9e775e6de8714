using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterRelationshipDataObjectEntityReader
    {
        public const string TypeString = "ParameterRelationshipDataObject";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ParameterRelationshipDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type ParameterRelationshipDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }


        public string LeftExpression { get => (string)_project.GetProperty(_entity, "LeftExpression"); }


        public string LeftExpressionValue { get => (string)_project.GetProperty(_entity, "LeftExpressionValue"); }


        public string LeftExpressionUnitName { get => (string)_project.GetProperty(_entity, "LeftExpressionUnitName"); }


        public string LeftExpressionQuantityName { get => (string)_project.GetProperty(_entity, "LeftExpressionQuantityName"); }


        public string RightExpression { get => (string)_project.GetProperty(_entity, "RightExpression"); }


        public string RightExpressionValue { get => (string)_project.GetProperty(_entity, "RightExpressionValue"); }


        public string RightExpressionUnitName { get => (string)_project.GetProperty(_entity, "RightExpressionUnitName"); }


        public string RightExpressionQuantityName { get => (string)_project.GetProperty(_entity, "RightExpressionQuantityName"); }


        public object RelationshipType { get => _project.GetProperty(_entity, "RelationshipType"); }


        public bool Enabled { get => (bool)_project.GetProperty(_entity, "Enabled"); }


        public string ErrorMessage { get => (string)_project.GetProperty(_entity, "ErrorMessage"); }


        public bool IsFeasible { get => (bool)_project.GetProperty(_entity, "IsFeasible"); }


        public DataReference Model { get => (DataReference)_project.GetProperty(_entity, "Model"); }


        public DataReference Chart { get => (DataReference)_project.GetProperty(_entity, "Chart"); }


        public bool HasConstantLeftExpression { get => (bool)_project.GetProperty(_entity, "HasConstantLeftExpression"); }


        public bool HasConstantRightExpression { get => (bool)_project.GetProperty(_entity, "HasConstantRightExpression"); }


        public static string GetLeftExpression(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).LeftExpression;
        }

        public static void SetLeftExpression(DataReference entity, string LeftExpression, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).LeftExpression = LeftExpression;
            return;
        }
        public static string GetLeftExpressionValue(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).LeftExpressionValue;
        }

        public static void SetLeftExpressionValue(DataReference entity, string LeftExpressionValue, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).LeftExpressionValue = LeftExpressionValue;
            return;
        }
        public static string GetLeftExpressionUnitName(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).LeftExpressionUnitName;
        }

        public static void SetLeftExpressionUnitName(DataReference entity, string LeftExpressionUnitName, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).LeftExpressionUnitName = LeftExpressionUnitName;
            return;
        }
        public static string GetLeftExpressionQuantityName(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).LeftExpressionQuantityName;
        }

        public static void SetLeftExpressionQuantityName(DataReference entity, string LeftExpressionQuantityName, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).LeftExpressionQuantityName = LeftExpressionQuantityName;
            return;
        }
        public static string GetRightExpression(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).RightExpression;
        }

        public static void SetRightExpression(DataReference entity, string RightExpression, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).RightExpression = RightExpression;
            return;
        }
        public static string GetRightExpressionValue(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).RightExpressionValue;
        }

        public static void SetRightExpressionValue(DataReference entity, string RightExpressionValue, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).RightExpressionValue = RightExpressionValue;
            return;
        }
        public static string GetRightExpressionUnitName(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).RightExpressionUnitName;
        }

        public static void SetRightExpressionUnitName(DataReference entity, string RightExpressionUnitName, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).RightExpressionUnitName = RightExpressionUnitName;
            return;
        }
        public static string GetRightExpressionQuantityName(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).RightExpressionQuantityName;
        }

        public static void SetRightExpressionQuantityName(DataReference entity, string RightExpressionQuantityName, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).RightExpressionQuantityName = RightExpressionQuantityName;
            return;
        }
        public static object GetRelationshipType(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).RelationshipType;
        }

        public static void SetRelationshipType(DataReference entity, object RelationshipType, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).RelationshipType = RelationshipType;
            return;
        }
        public static bool GetEnabled(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).Enabled;
        }

        public static void SetEnabled(DataReference entity, bool Enabled, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).Enabled = Enabled;
            return;
        }
        public static string GetErrorMessage(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).ErrorMessage;
        }

        public static void SetErrorMessage(DataReference entity, string ErrorMessage, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).ErrorMessage = ErrorMessage;
            return;
        }
        public static bool GetIsFeasible(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).IsFeasible;
        }

        public static void SetIsFeasible(DataReference entity, bool IsFeasible, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).IsFeasible = IsFeasible;
            return;
        }
        public static DataReference GetModel(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).Model;
        }

        public static void SetModel(DataReference entity, DataReference Model, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).Model = Model;
            return;
        }
        public static DataReference GetChart(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).Chart;
        }

        public static void SetChart(DataReference entity, DataReference Chart, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).Chart = Chart;
            return;
        }
        public static bool GetHasConstantLeftExpression(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).HasConstantLeftExpression;
        }

        public static void SetHasConstantLeftExpression(DataReference entity, bool HasConstantLeftExpression, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).HasConstantLeftExpression = HasConstantLeftExpression;
            return;
        }
        public static bool GetHasConstantRightExpression(DataReference entity, IReadDataModel project)
        {
            return new ParameterRelationshipDataObjectEntityReader(entity, project).HasConstantRightExpression;
        }

        public static void SetHasConstantRightExpression(DataReference entity, bool HasConstantRightExpression, Project project)
        {
            new ParameterRelationshipDataObjectEntityWriter(entity, project).HasConstantRightExpression = HasConstantRightExpression;
            return;
        }
    }
}
