using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MOGAOptimizationDataObjectEntityWriter : MOGAOptimizationDataObjectEntityReader
    {
        readonly Project _project;

        public MOGAOptimizationDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        new public int NumberOfInitialSamples
        {
            get { return base.NumberOfInitialSamples; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumberOfInitialSamples", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int NumSamplesPerIter
        {
            get { return base.NumSamplesPerIter; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumSamplesPerIter", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Double ParetoPercentage
        {
            get { return base.ParetoPercentage; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ParetoPercentage", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Double StabilityCriterion
        {
            get { return base.StabilityCriterion; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("StabilityCriterion", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Double MutationProbability
        {
            get { return base.MutationProbability; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MutationProbability", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Double CrossoverProbability
        {
            get { return base.CrossoverProbability; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CrossoverProbability", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int MaxNumIterations
        {
            get { return base.MaxNumIterations; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MaxNumIterations", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int RandomGeneratorSeed
        {
            get { return base.RandomGeneratorSeed; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("RandomGeneratorSeed", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int MaxNumCycles
        {
            get { return base.MaxNumCycles; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MaxNumCycles", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public object TypeOfDiscCrossover
        {
            get { return base.TypeOfDiscCrossover; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("TypeOfDiscCrossover", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public object TypeOfInitialSampling
        {
            get { return base.TypeOfInitialSampling; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("TypeOfInitialSampling", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int MaxNumCandidates
        {
            get { return base.MaxNumCandidates; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MaxNumCandidates", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int SampleSetSize
        {
            get { return base.SampleSetSize; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SampleSetSize", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int NumberOfFailures
        {
            get { return base.NumberOfFailures; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumberOfFailures", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int NumCandidates
        {
            get { return base.NumCandidates; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumCandidates", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Boolean Converged
        {
            get { return base.Converged; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("Converged", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int NumIterations
        {
            get { return base.NumIterations; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumIterations", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int NumberOfEvaluations
        {
            get { return base.NumberOfEvaluations; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumberOfEvaluations", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Double CurrentParetoPercentage
        {
            get { return base.CurrentParetoPercentage; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CurrentParetoPercentage", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Double CurrentStabilityPercentage
        {
            get { return base.CurrentStabilityPercentage; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CurrentStabilityPercentage", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public int NumberOfDuplicates
        {
            get { return base.NumberOfDuplicates; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumberOfDuplicates", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
