using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ScreeningOptimizationDataObjectEntityWriter : ScreeningOptimizationDataObjectEntityReader
    {
        private readonly Project _project;

        public ScreeningOptimizationDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public int NumberOfSamples
        {
            get { return base.NumberOfSamples; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"NumberOfSamples", value}}); }
        }
                    
        public int MaxNumCandidates
        {
            get { return base.MaxNumCandidates; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"MaxNumCandidates", value}}); }
        }
                    
        public int SampleSetSize
        {
            get { return base.SampleSetSize; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"SampleSetSize", value}}); }
        }
                    
        public int NumberOfEvaluations
        {
            get { return base.NumberOfEvaluations; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"NumberOfEvaluations", value}}); }
        }
                    
        public int NumberOfFailures
        {
            get { return base.NumberOfFailures; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"NumberOfFailures", value}}); }
        }
                    
        public int NumCandidates
        {
            get { return base.NumCandidates; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"NumCandidates", value}}); }
        }
                    
        public bool Converged
        {
            get { return base.Converged; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"Converged", value}}); }
        }
                    
        public int NumberOfDuplicates
        {
            get { return base.NumberOfDuplicates; }
            set
            { _project.SetProperties(_entity, new Dictionary<string, object> { {"NumberOfDuplicates", value}}); }
        }
    }
}
