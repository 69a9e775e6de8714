namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Writes the properties of an input parameter entity that its reader reads and its setters set, each through the project.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InputParameterDataObjectEntityWriter : InputParameterDataObjectEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public InputParameterDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Enabled", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool AllowUncertainty
        {
            get { return base.AllowUncertainty; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "AllowUncertainty", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool IsEditable
        {
            get { return base.IsEditable; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "IsEditable", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool CanBeNonContinous
        {
            get { return base.CanBeNonContinous; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "CanBeNonContinous", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public object Type
        {
            get { return base.Type; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Type", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public object Nature
        {
            get { return base.Nature; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Nature", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double LowerBound
        {
            get { return base.LowerBound; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "LowerBound", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double UpperBound
        {
            get { return base.UpperBound; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "UpperBound", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public object ConstantValue
        {
            get { return base.ConstantValue; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "ConstantValue", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public object CurrentValue
        {
            get { return base.CurrentValue; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "CurrentValue", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool UseManufacturableValues
        {
            get { return base.UseManufacturableValues; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "UseManufacturableValues", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public int NumberOfLevels
        {
            get { return base.NumberOfLevels; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "NumberOfLevels", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public object DistributionType
        {
            get { return base.DistributionType; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "DistributionType", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double DistributionLowerBound
        {
            get { return base.DistributionLowerBound; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "DistributionLowerBound", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double DistributionUpperBound
        {
            get { return base.DistributionUpperBound; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "DistributionUpperBound", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double Attribute1
        {
            get { return base.Attribute1; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Attribute1", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double Attribute2
        {
            get { return base.Attribute2; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Attribute2", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double Mean
        {
            get { return base.Mean; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Mean", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double StandardDeviation
        {
            get { return base.StandardDeviation; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "StandardDeviation", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double Skewness
        {
            get { return base.Skewness; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Skewness", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double Kurtosis
        {
            get { return base.Kurtosis; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Kurtosis", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public Melmedex.Core.DataModel.DataReference DistributionChart
        {
            get { return base.DistributionChart; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "DistributionChart", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> DiscreteLevels
        {
            get { return base.DiscreteLevels; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "DiscreteLevels", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public System.Collections.Generic.List<object> DiscreteLevelValues
        {
            get { return base.DiscreteLevelValues; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "DiscreteLevelValues", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public object DiscreteType
        {
            get { return base.DiscreteType; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "DiscreteType", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public System.Collections.Generic.List<double> ManufacturableValues
        {
            get { return base.ManufacturableValues; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "ManufacturableValues", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> CustomDefinitionList
        {
            get { return base.CustomDefinitionList; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "CustomDefinitionList", value } };
                _project.SetProperties(_entity, props);
            }
        }
    }
}
