using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class OptimizationCriterionDataObjectEntityWriter : OptimizationCriterionDataObjectEntityReader
    {
        
        private readonly Project _project;
        
        public OptimizationCriterionDataObjectEntityWriter( DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        public new string ID 
        {
            get
            {
                return base.ID;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ID", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object Parameter 
        {
            get
            {
                return base.Parameter;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Parameter", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new string QuantityName 
        {
            get
            {
                return base.QuantityName;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("QuantityName", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new string Units 
        {
            get
            {
                return base.Units;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Units", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new string DataUnits 
        {
            get
            {
                return base.DataUnits;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("DataUnits", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object Objective 
        {
            get
            {
                return base.Objective;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Objective", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ObjectiveType 
        {
            get
            {
                return base.ObjectiveType;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ObjectiveType", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ConstraintType 
        {
            get
            {
                return base.ConstraintType;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ConstraintType", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double LowerBound 
        {
            get
            {
                return base.LowerBound;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("LowerBound", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double UpperBound 
        {
            get
            {
                return base.UpperBound;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("UpperBound", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object AllowedValues 
        {
            get
            {
                return base.AllowedValues;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("AllowedValues", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double GridInterval 
        {
            get
            {
                return base.GridInterval;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("GridInterval", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double StartingValue 
        {
            get
            {
                return base.StartingValue;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("StartingValue", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new bool Target 
        {
            get
            {
                return base.Target;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Target", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double ObjectiveTargetValue 
        {
            get
            {
                return base.ObjectiveTargetValue;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ObjectiveTargetValue", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double ConstraintFirstValue 
        {
            get
            {
                return base.ConstraintFirstValue;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ConstraintFirstValue", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new double ConstraintSecondValue 
        {
            get
            {
                return base.ConstraintSecondValue;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ConstraintSecondValue", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object DesiredValue 
        {
            get
            {
                return base.DesiredValue;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("DesiredValue", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object Importance 
        {
            get
            {
                return base.Importance;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("Importance", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ObjectiveImportance 
        {
            get
            {
                return base.ObjectiveImportance;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ObjectiveImportance", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ConstraintImportance 
        {
            get
            {
                return base.ConstraintImportance;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ConstraintImportance", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ConstraintHandling 
        {
            get
            {
                return base.ConstraintHandling;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ConstraintHandling", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new bool TradeOff 
        {
            get
            {
                return base.TradeOff;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("TradeOff", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object CreationTimeStamp 
        {
            get
            {
                return base.CreationTimeStamp;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("CreationTimeStamp", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new DataReference HistoryChart 
        {
            get
            {
                return base.HistoryChart;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("HistoryChart", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new List<DataReference> CustomObjectiveDefinitionList 
        {
            get
            {
                return base.CustomObjectiveDefinitionList;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("CustomObjectiveDefinitionList", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new List<DataReference> CustomConstraintDefinitionList 
        {
            get
            {
                return base.CustomConstraintDefinitionList;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("CustomConstraintDefinitionList", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
