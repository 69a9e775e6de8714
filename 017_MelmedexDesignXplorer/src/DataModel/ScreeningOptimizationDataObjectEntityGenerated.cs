using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ScreeningOptimizationDataObjectEntityReader
    {
        public const string TypeString = "ScreeningOptimizationDataObject";
        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public ScreeningOptimizationDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public int NumberOfSamples
        {
            get { return (int)_project.GetProperty(_entity, "NumberOfSamples"); }
        }

        public int MaxNumCandidates
        {
            get { return (int)_project.GetProperty(_entity, "MaxNumCandidates"); }
        }

        public int SampleSetSize
        {
            get { return (int)_project.GetProperty(_entity, "SampleSetSize"); }
        }

        public int NumberOfEvaluations
        {
            get { return (int)_project.GetProperty(_entity, "NumberOfEvaluations"); }
        }

        public int NumberOfFailures
        {
            get { return (int)_project.GetProperty(_entity, "NumberOfFailures"); }
        }

        public int NumCandidates
        {
            get { return (int)_project.GetProperty(_entity, "NumCandidates"); }
        }

        public Boolean Converged
        {
            get { return (Boolean)_project.GetProperty(_entity, "Converged"); }
        }

        public int NumberOfDuplicates
        {
            get { return (int)_project.GetProperty(_entity, "NumberOfDuplicates"); }
        }

        static public int GetNumberOfSamples(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).NumberOfSamples;
        }

        static public void SetNumberOfSamples(DataReference entity, int NumberOfSamples, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).NumberOfSamples = NumberOfSamples;
        }

        static public int GetMaxNumCandidates(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).MaxNumCandidates;
        }

        static public void SetMaxNumCandidates(DataReference entity, int MaxNumCandidates, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).MaxNumCandidates = MaxNumCandidates;
        }

        static public int GetSampleSetSize(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).SampleSetSize;
        }

        static public void SetSampleSetSize(DataReference entity, int SampleSetSize, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).SampleSetSize = SampleSetSize;
        }

        static public int GetNumberOfEvaluations(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).NumberOfEvaluations;
        }

        static public void SetNumberOfEvaluations(DataReference entity, int NumberOfEvaluations, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).NumberOfEvaluations = NumberOfEvaluations;
        }

        static public int GetNumberOfFailures(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).NumberOfFailures;
        }

        static public void SetNumberOfFailures(DataReference entity, int NumberOfFailures, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).NumberOfFailures = NumberOfFailures;
        }

        static public int GetNumCandidates(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).NumCandidates;
        }

        static public void SetNumCandidates(DataReference entity, int NumCandidates, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).NumCandidates = NumCandidates;
        }

        static public Boolean GetConverged(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).Converged;
        }

        static public void SetConverged(DataReference entity, Boolean Converged, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).Converged = Converged;
        }

        static public int GetNumberOfDuplicates(DataReference entity, IReadDataModel project){
            return new ScreeningOptimizationDataObjectEntityReader(entity, project).NumberOfDuplicates;
        }

        static public void SetNumberOfDuplicates(DataReference entity, int NumberOfDuplicates, Project project){
            new ScreeningOptimizationDataObjectEntityWriter(entity, project).NumberOfDuplicates = NumberOfDuplicates;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ScreeningOptimizationDataObjectEntityWriter : ScreeningOptimizationDataObjectEntityReader
    {
        readonly Project _project;

        public ScreeningOptimizationDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        new public int NumberOfSamples
        {
            get { return base.NumberOfSamples; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("NumberOfSamples", value);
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
