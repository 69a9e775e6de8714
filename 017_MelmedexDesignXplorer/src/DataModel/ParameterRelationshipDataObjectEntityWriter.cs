using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using System.CodeDom.Compiler;


namespace Melmedex.DesignXplorer.DataModel
{
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterRelationshipDataObjectEntityWriter : ParameterRelationshipDataObjectEntityReader
    {
        private readonly Project _project;
        public ParameterRelationshipDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }


        public new string LeftExpression
        {
            get => base.LeftExpression;
            set
            {

                var properties = new Dictionary<string, object> { { @"LeftExpression", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string LeftExpressionValue
        {
            get => base.LeftExpressionValue;
            set
            {

                var properties = new Dictionary<string, object> { { @"LeftExpressionValue", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string LeftExpressionUnitName
        {
            get => base.LeftExpressionUnitName;
            set
            {

                var properties = new Dictionary<string, object> { { @"LeftExpressionUnitName", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string LeftExpressionQuantityName
        {
            get => base.LeftExpressionQuantityName;
            set
            {

                var properties = new Dictionary<string, object> { { @"LeftExpressionQuantityName", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string RightExpression
        {
            get => base.RightExpression;
            set
            {

                var properties = new Dictionary<string, object> { { @"RightExpression", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string RightExpressionValue
        {
            get => base.RightExpressionValue;
            set
            {

                var properties = new Dictionary<string, object> { { @"RightExpressionValue", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string RightExpressionUnitName
        {
            get => base.RightExpressionUnitName;
            set
            {

                var properties = new Dictionary<string, object> { { @"RightExpressionUnitName", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string RightExpressionQuantityName
        {
            get => base.RightExpressionQuantityName;
            set
            {

                var properties = new Dictionary<string, object> { { @"RightExpressionQuantityName", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new object RelationshipType
        {
            get => base.RelationshipType;
            set
            {

                var properties = new Dictionary<string, object> { { @"RelationshipType", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new bool Enabled
        {
            get => base.Enabled;
            set
            {

                var properties = new Dictionary<string, object> { { @"Enabled", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new string ErrorMessage
        {
            get => base.ErrorMessage;
            set
            {

                var properties = new Dictionary<string, object> { { @"ErrorMessage", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new bool IsFeasible
        {
            get => base.IsFeasible;
            set
            {

                var properties = new Dictionary<string, object> { { @"IsFeasible", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new DataReference Model
        {
            get => base.Model;
            set
            {

                var properties = new Dictionary<string, object> { { @"Model", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new DataReference Chart
        {
            get => base.Chart;
            set
            {

                var properties = new Dictionary<string, object> { { @"Chart", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new bool HasConstantLeftExpression
        {
            get => base.HasConstantLeftExpression;
            set
            {

                var properties = new Dictionary<string, object> { { @"HasConstantLeftExpression", value } };
                _project.SetProperties(_entity, properties);
            }
        }


        public new bool HasConstantRightExpression
        {
            get => base.HasConstantRightExpression;
            set
            {

                var properties = new Dictionary<string, object> { { @"HasConstantRightExpression", value } };
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
