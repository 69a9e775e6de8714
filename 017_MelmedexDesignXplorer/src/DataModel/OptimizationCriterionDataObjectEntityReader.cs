namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Generated wrapper class for entity <see cref="Melmedex.DesignXplorer.DataModel.OptimizationCriterionDataObject"/>
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class OptimizationCriterionDataObjectEntityReader
    {
        /// <summary>
        /// Entity name: OptimizationCriterionDataObject
        /// </summary>
        public const string TypeString = "OptimizationCriterionDataObject";
        
        /// <summary>
        /// Reference to the generic data node/container that represents the entity
        /// </summary>
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        public OptimizationCriterionDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type OptimizationCriterionDataObject, got " + entityReference.Type, "entityReference");
            }
            
            _entity = entityReference;            
            _project = project;
        }
        
        /// <summary>
        /// Gets ID
        /// </summary>
        public string ID
        {
            get
            {
                return (string)_project.GetProperty(_entity, "ID");
            }
        }
        
        /// <summary>
        /// Gets Parameter
        /// </summary>
        public object Parameter
        {
            get
            {
                return (object)_project.GetProperty(_entity, "Parameter");
            }
        }
        
        /// <summary>
        /// Gets QuantityName
        /// </summary>
        public string QuantityName
        {
            get
            {
                return (string)_project.GetProperty(_entity, "QuantityName");
            }
        }
        
        /// <summary>
        /// Gets Units
        /// </summary>
        public string Units
        {
            get
            {
                return (string)_project.GetProperty(_entity, "Units");
            }
        }
        
        /// <summary>
        /// Gets DataUnits
        /// </summary>
        public string DataUnits
        {
            get
            {
                return (string)_project.GetProperty(_entity, "DataUnits");
            }
        }
        
        /// <summary>
        /// Gets Objective
        /// </summary>
        public object Objective
        {
            get
            {
                return (object)_project.GetProperty(_entity, "Objective");
            }
        }
        
        /// <summary>
        /// Gets ObjectiveType
        /// </summary>
        public object ObjectiveType
        {
            get
            {
                return (object)_project.GetProperty(_entity, "ObjectiveType");
            }
        }
        
        /// <summary>
        /// Gets ConstraintType
        /// </summary>
        public object ConstraintType
        {
            get
            {
                return (object)_project.GetProperty(_entity, "ConstraintType");
            }
        }
        
        /// <summary>
        /// Gets LowerBound
        /// </summary>
        public double LowerBound
        {
            get
            {
                return (double)_project.GetProperty(_entity, "LowerBound");
            }
        }
        
        /// <summary>
        /// Gets UpperBound
        /// </summary>
        public double UpperBound
        {
            get
            {
                return (double)_project.GetProperty(_entity, "UpperBound");
            }
        }
        
        /// <summary>
        /// Gets AllowedValues
        /// </summary>
        public object AllowedValues
        {
            get
            {
                return (object)_project.GetProperty(_entity, "AllowedValues");
            }
        }
        
        /// <summary>
        /// Gets GridInterval
        /// </summary>
        public double GridInterval
        {
            get
            {
                return (double)_project.GetProperty(_entity, "GridInterval");
            }
        }
        
        /// <summary>
        /// Gets StartingValue
        /// </summary>
        public double StartingValue
        {
            get
            {
                return (double)_project.GetProperty(_entity, "StartingValue");
            }
        }
        
        /// <summary>
        /// Gets Target
        /// </summary>
        public bool Target
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "Target");
            }
        }
        
        /// <summary>
        /// Gets ObjectiveTargetValue
        /// </summary>
        public double ObjectiveTargetValue
        {
            get
            {
                return (double)_project.GetProperty(_entity, "ObjectiveTargetValue");
            }
        }
        
        /// <summary>
        /// Gets ConstraintFirstValue
        /// </summary>
        public double ConstraintFirstValue
        {
            get
            {
                return (double)_project.GetProperty(_entity, "ConstraintFirstValue");
            }
        }
        
        /// <summary>
        /// Gets ConstraintSecondValue
        /// </summary>
        public double ConstraintSecondValue
        {
            get
            {
                return (double)_project.GetProperty(_entity, "ConstraintSecondValue");
            }
        }
        
        /// <summary>
        /// Gets DesiredValue
        /// </summary>
        public object DesiredValue
        {
            get
            {
                return (object)_project.GetProperty(_entity, "DesiredValue");
            }
        }
        
        /// <summary>
        /// Gets Importance
        /// </summary>
        public object Importance
        {
            get
            {
                return (object)_project.GetProperty(_entity, "Importance");
            }
        }
        
        /// <summary>
        /// Gets ObjectiveImportance
        /// </summary>
        public object ObjectiveImportance
        {
            get
            {
                return (object)_project.GetProperty(_entity, "ObjectiveImportance");
            }
        }
        
        /// <summary>
        /// Gets ConstraintImportance
        /// </summary>
        public object ConstraintImportance
        {
            get
            {
                return (object)_project.GetProperty(_entity, "ConstraintImportance");
            }
        }
        
        /// <summary>
        /// Gets ConstraintHandling
        /// </summary>
        public object ConstraintHandling
        {
            get
            {
                return (object)_project.GetProperty(_entity, "ConstraintHandling");
            }
        }
        
        /// <summary>
        /// Gets TradeOff
        /// </summary>
        public bool TradeOff
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "TradeOff");
            }
        }
        
        /// <summary>
        /// Gets CreationTimeStamp
        /// </summary>
        public object CreationTimeStamp
        {
            get
            {
                return (object)_project.GetProperty(_entity, "CreationTimeStamp");
            }
        }
        
        /// <summary>
        /// Gets HistoryChart
        /// </summary>
        public Melmedex.Core.DataModel.DataReference HistoryChart
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "HistoryChart");
            }
        }
        
        /// <summary>
        /// Gets CustomObjectiveDefinitionList
        /// </summary>
        public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> CustomObjectiveDefinitionList
        {
            get
            {
                return (System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "CustomObjectiveDefinitionList");
            }
        }
        
        /// <summary>
        /// Gets CustomConstraintDefinitionList
        /// </summary>
        public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> CustomConstraintDefinitionList
        {
            get
            {
                return (System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(_entity, "CustomConstraintDefinitionList");
            }
        }
        
        /// <summary>
        /// Gets ID
        /// </summary>
        public static string GetID(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ID;
        }
        
        /// <summary>
        /// Sets ID
        /// </summary>
        public static void SetID(Melmedex.Core.DataModel.DataReference entity, string ID, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ID = ID;
        }
        
        /// <summary>
        /// Gets Parameter
        /// </summary>
        public static object GetParameter(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.Parameter;
        }
        
        /// <summary>
        /// Sets Parameter
        /// </summary>
        public static void SetParameter(Melmedex.Core.DataModel.DataReference entity, object Parameter, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.Parameter = Parameter;
        }
        
        /// <summary>
        /// Gets QuantityName
        /// </summary>
        public static string GetQuantityName(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.QuantityName;
        }
        
        /// <summary>
        /// Sets QuantityName
        /// </summary>
        public static void SetQuantityName(Melmedex.Core.DataModel.DataReference entity, string QuantityName, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.QuantityName = QuantityName;
        }
        
        /// <summary>
        /// Gets Units
        /// </summary>
        public static string GetUnits(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.Units;
        }
        
        /// <summary>
        /// Sets Units
        /// </summary>
        public static void SetUnits(Melmedex.Core.DataModel.DataReference entity, string Units, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.Units = Units;
        }
        
        /// <summary>
        /// Gets DataUnits
        /// </summary>
        public static string GetDataUnits(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.DataUnits;
        }
        
        /// <summary>
        /// Sets DataUnits
        /// </summary>
        public static void SetDataUnits(Melmedex.Core.DataModel.DataReference entity, string DataUnits, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.DataUnits = DataUnits;
        }
        
        /// <summary>
        /// Gets Objective
        /// </summary>
        public static object GetObjective(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.Objective;
        }
        
        /// <summary>
        /// Sets Objective
        /// </summary>
        public static void SetObjective(Melmedex.Core.DataModel.DataReference entity, object Objective, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.Objective = Objective;
        }
        
        /// <summary>
        /// Gets ObjectiveType
        /// </summary>
        public static object GetObjectiveType(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ObjectiveType;
        }
        
        /// <summary>
        /// Sets ObjectiveType
        /// </summary>
        public static void SetObjectiveType(Melmedex.Core.DataModel.DataReference entity, object ObjectiveType, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ObjectiveType = ObjectiveType;
        }
        
        /// <summary>
        /// Gets ConstraintType
        /// </summary>
        public static object GetConstraintType(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ConstraintType;
        }
        
        /// <summary>
        /// Sets ConstraintType
        /// </summary>
        public static void SetConstraintType(Melmedex.Core.DataModel.DataReference entity, object ConstraintType, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ConstraintType = ConstraintType;
        }

        /// <summary>
        /// Gets LowerBound
        /// </summary>
        public static double GetLowerBound(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.LowerBound;
        }

        /// <summary>
        /// Sets LowerBound
        /// </summary>
        public static void SetLowerBound(Melmedex.Core.DataModel.DataReference entity, double LowerBound, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.LowerBound = LowerBound;
        }

        /// <summary>
        /// Gets UpperBound
        /// </summary>
        public static double GetUpperBound(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.UpperBound;
        }

        /// <summary>
        /// Sets UpperBound
        /// </summary>
        public static void SetUpperBound(Melmedex.Core.DataModel.DataReference entity, double UpperBound, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.UpperBound = UpperBound;
        }
        
        /// <summary>
        /// Gets AllowedValues
        /// </summary>
        public static object GetAllowedValues(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.AllowedValues;
        }
        
        /// <summary>
        /// Sets AllowedValues
        /// </summary>
        public static void SetAllowedValues(Melmedex.Core.DataModel.DataReference entity, object AllowedValues, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.AllowedValues = AllowedValues;
        }

        /// <summary>
        /// Gets GridInterval
        /// </summary>
        public static double GetGridInterval(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.GridInterval;
        }

        /// <summary>
        /// Sets GridInterval
        /// </summary>
        public static void SetGridInterval(Melmedex.Core.DataModel.DataReference entity, double GridInterval, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.GridInterval = GridInterval;
        }

        /// <summary>
        /// Gets StartingValue
        /// </summary>
        public static double GetStartingValue(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.StartingValue;
        }

        /// <summary>
        /// Sets StartingValue
        /// </summary>
        public static void SetStartingValue(Melmedex.Core.DataModel.DataReference entity, double StartingValue, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.StartingValue = StartingValue;
        }

        /// <summary>
        /// Gets Target
        /// </summary>
        public static bool GetTarget(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.Target;
        }

        /// <summary>
        /// Sets Target
        /// </summary>
        public static void SetTarget(Melmedex.Core.DataModel.DataReference entity, bool Target, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.Target = Target;
        }

        /// <summary>
        /// Gets ObjectiveTargetValue
        /// </summary>
        public static double GetObjectiveTargetValue(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ObjectiveTargetValue;
        }

        /// <summary>
        /// Sets ObjectiveTargetValue
        /// </summary>
        public static void SetObjectiveTargetValue(Melmedex.Core.DataModel.DataReference entity, double ObjectiveTargetValue, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ObjectiveTargetValue = ObjectiveTargetValue;
        }

        /// <summary>
        /// Gets ConstraintFirstValue
        /// </summary>
        public static double GetConstraintFirstValue(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ConstraintFirstValue;
        }

        /// <summary>
        /// Sets ConstraintFirstValue
        /// </summary>
        public static void SetConstraintFirstValue(Melmedex.Core.DataModel.DataReference entity, double ConstraintFirstValue, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ConstraintFirstValue = ConstraintFirstValue;
        }

        /// <summary>
        /// Gets ConstraintSecondValue
        /// </summary>
        public static double GetConstraintSecondValue(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ConstraintSecondValue;
        }

        /// <summary>
        /// Sets ConstraintSecondValue
        /// </summary>
        public static void SetConstraintSecondValue(Melmedex.Core.DataModel.DataReference entity, double ConstraintSecondValue, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ConstraintSecondValue = ConstraintSecondValue;
        }
        
        /// <summary>
        /// Gets DesiredValue
        /// </summary>
        public static object GetDesiredValue(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.DesiredValue;
        }
        
        /// <summary>
        /// Sets DesiredValue
        /// </summary>
        public static void SetDesiredValue(Melmedex.Core.DataModel.DataReference entity, object DesiredValue, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.DesiredValue = DesiredValue;
        }
        
        /// <summary>
        /// Gets Importance
        /// </summary>
        public static object GetImportance(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.Importance;
        }
        
        /// <summary>
        /// Sets Importance
        /// </summary>
        public static void SetImportance(Melmedex.Core.DataModel.DataReference entity, object Importance, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.Importance = Importance;
        }
        
        /// <summary>
        /// Gets ObjectiveImportance
        /// </summary>
        public static object GetObjectiveImportance(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ObjectiveImportance;
        }
        
        /// <summary>
        /// Sets ObjectiveImportance
        /// </summary>
        public static void SetObjectiveImportance(Melmedex.Core.DataModel.DataReference entity, object ObjectiveImportance, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ObjectiveImportance = ObjectiveImportance;
        }
        
        /// <summary>
        /// Gets ConstraintImportance
        /// </summary>
        public static object GetConstraintImportance(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ConstraintImportance;
        }
        
        /// <summary>
        /// Sets ConstraintImportance
        /// </summary>
        public static void SetConstraintImportance(Melmedex.Core.DataModel.DataReference entity, object ConstraintImportance, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ConstraintImportance = ConstraintImportance;
        }
        
        /// <summary>
        /// Gets ConstraintHandling
        /// </summary>
        public static object GetConstraintHandling(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.ConstraintHandling;
        }
        
        /// <summary>
        /// Sets ConstraintHandling
        /// </summary>
        public static void SetConstraintHandling(Melmedex.Core.DataModel.DataReference entity, object ConstraintHandling, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.ConstraintHandling = ConstraintHandling;
        }

        /// <summary>
        /// Gets TradeOff
        /// </summary>
        public static bool GetTradeOff(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.TradeOff;
        }

        /// <summary>
        /// Sets TradeOff
        /// </summary>
        public static void SetTradeOff(Melmedex.Core.DataModel.DataReference entity, bool TradeOff, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.TradeOff = TradeOff;
        }
        
        /// <summary>
        /// Gets CreationTimeStamp
        /// </summary>
        public static object GetCreationTimeStamp(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.CreationTimeStamp;
        }
        
        /// <summary>
        /// Sets CreationTimeStamp
        /// </summary>
        public static void SetCreationTimeStamp(Melmedex.Core.DataModel.DataReference entity, object CreationTimeStamp, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.CreationTimeStamp = CreationTimeStamp;
        }
        
        /// <summary>
        /// Gets HistoryChart
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference GetHistoryChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.HistoryChart;
        }
        
        /// <summary>
        /// Sets HistoryChart
        /// </summary>
        public static void SetHistoryChart(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference HistoryChart, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.HistoryChart = HistoryChart;
        }
        
        /// <summary>
        /// Gets CustomObjectiveDefinitionList
        /// </summary>
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> GetCustomObjectiveDefinitionList(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.CustomObjectiveDefinitionList;
        }
        
        /// <summary>
        /// Sets CustomObjectiveDefinitionList
        /// </summary>
        public static void SetCustomObjectiveDefinitionList(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> CustomObjectiveDefinitionList, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.CustomObjectiveDefinitionList = CustomObjectiveDefinitionList;
        }
        
        /// <summary>
        /// Gets CustomConstraintDefinitionList
        /// </summary>
        public static System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> GetCustomConstraintDefinitionList(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityReader(entity, project);

            return wrapper.CustomConstraintDefinitionList;
        }
        
        /// <summary>
        /// Sets CustomConstraintDefinitionList
        /// </summary>
        public static void SetCustomConstraintDefinitionList(Melmedex.Core.DataModel.DataReference entity, System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> CustomConstraintDefinitionList, Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            var wrapper = new OptimizationCriterionDataObjectEntityWriter(entity, project);

            wrapper.CustomConstraintDefinitionList = CustomConstraintDefinitionList;
        }
    }
}
