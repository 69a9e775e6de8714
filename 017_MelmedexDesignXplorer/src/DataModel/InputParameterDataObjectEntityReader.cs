namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputParameterDataObjectEntityReader
    {
        
        public const string TypeString = "InputParameterDataObject";
        
        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public InputParameterDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != InputParameterDataObjectEntityReader.TypeString)
            {
                throw new System.ArgumentException("Expected entity of type InputParameterDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;

            _project = project;

        }

        
        public bool Enabled
        {
            get
            {
                return (bool)_project.GetProperty(this._entity, "Enabled");
            }
        }

        public bool AllowUncertainty
        {
            get
            {
                return (bool)_project.GetProperty(this._entity, "AllowUncertainty");
            }
        }

        public bool IsEditable
        {
            get
            {
                return (bool)_project.GetProperty(this._entity, "IsEditable");
            }
        }

        public bool CanBeNonContinous
        {
            get
            {
                return (bool)_project.GetProperty(this._entity, "CanBeNonContinous");
            }
        }

        public object Type
        {
            get
            {
                return _project.GetProperty(this._entity, "Type");

            }
        }

        public object Nature
        {
            get
            {
                return _project.GetProperty(this._entity, "Nature");

            }
        }

        public double LowerBound
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "LowerBound");
            }
        }

        public double UpperBound
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "UpperBound");
            }
        }

        public object ConstantValue
        {
            get
            {
                return _project.GetProperty(this._entity, "ConstantValue");

            }
        }

        public object CurrentValue
        {
            get
            {
                return _project.GetProperty(this._entity, "CurrentValue");

            }
        }

        public bool UseManufacturableValues
        {
            get
            {
                return (bool)_project.GetProperty(this._entity, "UseManufacturableValues");
            }
        }

        public int NumberOfLevels
        {
            get
            {
                return (int)_project.GetProperty(this._entity, "NumberOfLevels");
            }
        }

        public object DistributionType
        {
            get
            {
                return _project.GetProperty(this._entity, "DistributionType");

            }
        }

        public double DistributionLowerBound
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "DistributionLowerBound");
            }
        }

        public double DistributionUpperBound
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "DistributionUpperBound");
            }
        }

        public double Attribute1
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "Attribute1");
            }
        }

        public double Attribute2
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "Attribute2");
            }
        }

        public double Mean
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "Mean");
            }
        }

        public double StandardDeviation
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "StandardDeviation");
            }
        }

        public double Skewness
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "Skewness");
            }
        }

        public double Kurtosis
        {
            get
            {
                return (double)_project.GetProperty(this._entity, "Kurtosis");
            }
        }
        public Melmedex.Core.DataModel.DataReference DistributionChart
        {
            get
            {
                return (Melmedex.Core.DataModel.DataReference)_project.GetProperty(this._entity, "DistributionChart");
            }
        }

                public List<Melmedex.Core.DataModel.DataReference> DiscreteLevels
        {
            get
            {
                return (List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(this._entity, "DiscreteLevels");
            }
        }

        public List<object> DiscreteLevelValues
        {
            get
            {
                return (List<object>)_project.GetProperty(this._entity, "DiscreteLevelValues");
            }
        }

        public object DiscreteType
        {
            get
            {
                return _project.GetProperty(this._entity, "DiscreteType");

            }
        }

        public List<double> ManufacturableValues
        {
            get
            {
                return (List<double>)_project.GetProperty(this._entity, "ManufacturableValues");
            }
        }

        public List<Melmedex.Core.DataModel.DataReference> CustomDefinitionList
        {
            get
            {
                return (List<Melmedex.Core.DataModel.DataReference>)_project.GetProperty(this._entity, "CustomDefinitionList");
            }
        }

        public static bool GetEnabled(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Enabled;
        }

        public static void SetEnabled(DataReference entity, bool Enabled, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Enabled = Enabled;
        }

        public static bool GetAllowUncertainty(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).AllowUncertainty;
        }

        public static void SetAllowUncertainty(DataReference entity, bool AllowUncertainty, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).AllowUncertainty = AllowUncertainty;
        }

        public static bool GetIsEditable(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).IsEditable;
        }

        public static void SetIsEditable(DataReference entity, bool IsEditable, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).IsEditable = IsEditable;
        }

        public static bool GetCanBeNonContinous(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).CanBeNonContinous;
        }

        public static void SetCanBeNonContinous(DataReference entity, bool CanBeNonContinous, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).CanBeNonContinous = CanBeNonContinous;
        }

        public static object GetType(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Type;
        }

        public static void SetType(DataReference entity, object Type, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Type = Type;
        }

        public static object GetNature(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Nature;
        }

        public static void SetNature(DataReference entity, object Nature, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Nature = Nature;
        }

        public static double GetLowerBound(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).LowerBound;
        }

        public static void SetLowerBound(DataReference entity, double LowerBound, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).LowerBound = LowerBound;
        }

        public static double GetUpperBound(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).UpperBound;
        }

        public static void SetUpperBound(DataReference entity, double UpperBound, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).UpperBound = UpperBound;
        }

        public static object GetConstantValue(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).ConstantValue;
        }

        public static void SetConstantValue(DataReference entity, object ConstantValue, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).ConstantValue = ConstantValue;
        }

        public static object GetCurrentValue(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).CurrentValue;
        }

        public static void SetCurrentValue(DataReference entity, object CurrentValue, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).CurrentValue = CurrentValue;
        }

        public static bool GetUseManufacturableValues(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).UseManufacturableValues;
        }

        public static void SetUseManufacturableValues(DataReference entity, bool UseManufacturableValues, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).UseManufacturableValues = UseManufacturableValues;
        }

        public static int GetNumberOfLevels(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).NumberOfLevels;
        }

        public static void SetNumberOfLevels(DataReference entity, int NumberOfLevels, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).NumberOfLevels = NumberOfLevels;
        }

        public static object GetDistributionType(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).DistributionType;
        }

        public static void SetDistributionType(DataReference entity, object DistributionType, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).DistributionType = DistributionType;
        }

        public static double GetDistributionLowerBound(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).DistributionLowerBound;
        }

        public static void SetDistributionLowerBound(DataReference entity, double DistributionLowerBound, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).DistributionLowerBound = DistributionLowerBound;
        }

        public static double GetDistributionUpperBound(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).DistributionUpperBound;
        }

        public static void SetDistributionUpperBound(DataReference entity, double DistributionUpperBound, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).DistributionUpperBound = DistributionUpperBound;
        }

        public static double GetAttribute1(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Attribute1;
        }

        public static void SetAttribute1(DataReference entity, double Attribute1, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Attribute1 = Attribute1;
        }

        public static double GetAttribute2(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Attribute2;
        }

        public static void SetAttribute2(DataReference entity, double Attribute2, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Attribute2 = Attribute2;
        }

        public static double GetMean(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Mean;
        }

        public static void SetMean(DataReference entity, double Mean, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Mean = Mean;
        }

        public static double GetStandardDeviation(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).StandardDeviation;
        }

        public static void SetStandardDeviation(DataReference entity, double StandardDeviation, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).StandardDeviation = StandardDeviation;
        }

        public static double GetSkewness(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Skewness;
        }

        public static void SetSkewness(DataReference entity, double Skewness, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Skewness = Skewness;
        }

        public static double GetKurtosis(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).Kurtosis;
        }

        public static void SetKurtosis(DataReference entity, double Kurtosis, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).Kurtosis = Kurtosis;
        }

        public static Melmedex.Core.DataModel.DataReference GetDistributionChart(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).DistributionChart;
        }

        public static void SetDistributionChart(DataReference entity, Melmedex.Core.DataModel.DataReference DistributionChart, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).DistributionChart = DistributionChart;
        }

        public static List<Melmedex.Core.DataModel.DataReference> GetDiscreteLevels(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).DiscreteLevels;
        }

        public static void SetDiscreteLevels(DataReference entity, List<Melmedex.Core.DataModel.DataReference> DiscreteLevels, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).DiscreteLevels = DiscreteLevels;
        }

        public static List<object> GetDiscreteLevelValues(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).DiscreteLevelValues;
        }

        public static void SetDiscreteLevelValues(DataReference entity, List<object> DiscreteLevelValues, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).DiscreteLevelValues = DiscreteLevelValues;
        }

        public static object GetDiscreteType(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).DiscreteType;
        }

        public static void SetDiscreteType(DataReference entity, object DiscreteType, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).DiscreteType = DiscreteType;
        }

        public static List<double> GetManufacturableValues(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).ManufacturableValues;
        }

        public static void SetManufacturableValues(DataReference entity, List<double> ManufacturableValues, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).ManufacturableValues = ManufacturableValues;
        }

        public static List<Melmedex.Core.DataModel.DataReference> GetCustomDefinitionList(DataReference entity, IReadDataModel project)
        {
            return (new InputParameterDataObjectEntityReader(entity, project)).CustomDefinitionList;
        }

        public static void SetCustomDefinitionList(DataReference entity, List<Melmedex.Core.DataModel.DataReference> CustomDefinitionList, Project project)
        {
            (new InputParameterDataObjectEntityWriter(entity, project)).CustomDefinitionList = CustomDefinitionList;
        }
    }
}
