using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class NlpqlOptimizationDataObjectEntityReader
    {
        public const string TypeString = "NlpqlOptimizationDataObject";
        protected readonly DataReference _entity;
        readonly IReadDataModel _project;

        public NlpqlOptimizationDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type " + TypeString + ", got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public Double MaxConvPercentage
        {
            get { return (Double)_project.GetProperty(_entity, "MaxConvPercentage"); }
        }

        public Double InitialFiniteDifferenceDelta
        {
            get { return (Double)_project.GetProperty(_entity, "InitialFiniteDifferenceDelta"); }
        }

        public int MaxNumIterations
        {
            get { return (int)_project.GetProperty(_entity, "MaxNumIterations"); }
        }

        public object DerivativeApproximationType
        {
            get { return _project.GetProperty(_entity, "DerivativeApproximationType"); }
        }

        public int MaxNumCandidates
        {
            get { return (int)_project.GetProperty(_entity, "MaxNumCandidates"); }
        }

        public int NumIterations
        {
            get { return (int)_project.GetProperty(_entity, "NumIterations"); }
        }

        public int NumberOfEvaluations
        {
            get { return (int)_project.GetProperty(_entity, "NumberOfEvaluations"); }
        }

        public int SampleSetSize
        {
            get { return (int)_project.GetProperty(_entity, "SampleSetSize"); }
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

        static public Double GetMaxConvPercentage(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).MaxConvPercentage;
        }

        static public void SetMaxConvPercentage(DataReference entity, Double MaxConvPercentage, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).MaxConvPercentage = MaxConvPercentage;
        }

        static public Double GetInitialFiniteDifferenceDelta(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).InitialFiniteDifferenceDelta;
        }

        static public void SetInitialFiniteDifferenceDelta(DataReference entity, Double InitialFiniteDifferenceDelta, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).InitialFiniteDifferenceDelta = InitialFiniteDifferenceDelta;
        }

        static public int GetMaxNumIterations(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).MaxNumIterations;
        }

        static public void SetMaxNumIterations(DataReference entity, int MaxNumIterations, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).MaxNumIterations = MaxNumIterations;
        }

        static public object GetDerivativeApproximationType(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).DerivativeApproximationType;
        }

        static public void SetDerivativeApproximationType(DataReference entity, object DerivativeApproximationType, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).DerivativeApproximationType = DerivativeApproximationType;
        }

        static public int GetMaxNumCandidates(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).MaxNumCandidates;
        }

        static public void SetMaxNumCandidates(DataReference entity, int MaxNumCandidates, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).MaxNumCandidates = MaxNumCandidates;
        }

        static public int GetNumIterations(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).NumIterations;
        }

        static public void SetNumIterations(DataReference entity, int NumIterations, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).NumIterations = NumIterations;
        }

        static public int GetNumberOfEvaluations(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).NumberOfEvaluations;
        }

        static public void SetNumberOfEvaluations(DataReference entity, int NumberOfEvaluations, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).NumberOfEvaluations = NumberOfEvaluations;
        }

        static public int GetSampleSetSize(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).SampleSetSize;
        }

        static public void SetSampleSetSize(DataReference entity, int SampleSetSize, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).SampleSetSize = SampleSetSize;
        }

        static public int GetNumberOfFailures(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).NumberOfFailures;
        }

        static public void SetNumberOfFailures(DataReference entity, int NumberOfFailures, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).NumberOfFailures = NumberOfFailures;
        }

        static public int GetNumCandidates(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).NumCandidates;
        }

        static public void SetNumCandidates(DataReference entity, int NumCandidates, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).NumCandidates = NumCandidates;
        }

        static public Boolean GetConverged(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).Converged;
        }

        static public void SetConverged(DataReference entity, Boolean Converged, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).Converged = Converged;
        }

        static public int GetNumberOfDuplicates(DataReference entity, IReadDataModel project){
            return new NlpqlOptimizationDataObjectEntityReader(entity, project).NumberOfDuplicates;
        }

        static public void SetNumberOfDuplicates(DataReference entity, int NumberOfDuplicates, Project project){
            new NlpqlOptimizationDataObjectEntityWriter(entity, project).NumberOfDuplicates = NumberOfDuplicates;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class NlpqlOptimizationDataObjectEntityWriter : NlpqlOptimizationDataObjectEntityReader
    {
        readonly Project _project;

        public NlpqlOptimizationDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        new public Double MaxConvPercentage
        {
            get { return base.MaxConvPercentage; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MaxConvPercentage", value);
                _project.SetProperties(_entity, properties);
            }
        }

        new public Double InitialFiniteDifferenceDelta
        {
            get { return base.InitialFiniteDifferenceDelta; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("InitialFiniteDifferenceDelta", value);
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

        new public object DerivativeApproximationType
        {
            get { return base.DerivativeApproximationType; }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("DerivativeApproximationType", value);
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
