namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OutputParameterDataObjectEntityWriter : OutputParameterDataObjectEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public OutputParameterDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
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

        public double CurrentValue
        {
            get { return base.CurrentValue; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "CurrentValue", value } };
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

        public double MaximumPredictedError
        {
            get { return base.MaximumPredictedError; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "MaximumPredictedError", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool InheritFromModelSettings
        {
            get { return base.InheritFromModelSettings; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "InheritFromModelSettings", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double MaxPredictedRelativeError
        {
            get { return base.MaxPredictedRelativeError; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "MaxPredictedRelativeError", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double PredictedRelativeError
        {
            get { return base.PredictedRelativeError; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "PredictedRelativeError", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool EnableAutoRefinement
        {
            get { return base.EnableAutoRefinement; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "EnableAutoRefinement", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public double Tolerance
        {
            get { return base.Tolerance; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "Tolerance", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public object TransformationType
        {
            get { return base.TransformationType; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "TransformationType", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool FTestFiltering
        {
            get { return base.FTestFiltering; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "FTestFiltering", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool IgnoreForFiltering
        {
            get { return base.IgnoreForFiltering; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "IgnoreForFiltering", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool CalculatedExtremum
        {
            get { return base.CalculatedExtremum; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "CalculatedExtremum", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool IsDerived
        {
            get { return base.IsDerived; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "IsDerived", value } };
                _project.SetProperties(_entity, props);
            }
        }

        public bool IsDerivedDependentFromOutput
        {
            get { return base.IsDerivedDependentFromOutput; }
            set
            {
                var props = new System.Collections.Generic.Dictionary<string, object> { { "IsDerivedDependentFromOutput", value } };
                _project.SetProperties(_entity, props);
            }
        }
    }
}
