namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class AsoOptimizationDataObjectEntityReader
    {
        public const string TypeString = "AsoOptimizationDataObject";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public AsoOptimizationDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type AsoOptimizationDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        public int NumberOfInitialSamples
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumberOfInitialSamples");
            }
        }
        public int RandomGeneratorSeed
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "RandomGeneratorSeed");
            }
        }
        public int MaxNumCycles
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "MaxNumCycles");
            }
        }
        public int NumberOfScreeningSamples
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumberOfScreeningSamples");
            }
        }
        public int NumberOfStartingPoints
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumberOfStartingPoints");
            }
        }
        public int MaxNumEvaluations
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "MaxNumEvaluations");
            }
        }
        public int MaxNumDomainReductions
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "MaxNumDomainReductions");
            }
        }
        public double PercentageOfDomainReductions
        {
            get
            {

                 return (System.Double) _project.GetProperty(_entity, "PercentageOfDomainReductions");
            }
        }
        public double ConvergenceTolerance
        {
            get
            {

                 return (System.Double) _project.GetProperty(_entity, "ConvergenceTolerance");
            }
        }
        public int MaxNumberReductionPerIteration
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "MaxNumberReductionPerIteration");
            }
        }
        public int MaxNumCandidates
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "MaxNumCandidates");
            }
        }
        public int NumberOfDomainReductions
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumberOfDomainReductions");
            }
        }
        public bool Converged
        {
            get
            {

                 return (System.Boolean) _project.GetProperty(_entity, "Converged");
            }
        }
        public int NumberOfEvaluations
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumberOfEvaluations");
            }
        }
        public int SampleSetSize
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "SampleSetSize");
            }
        }
        public int NumberOfFailures
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumberOfFailures");
            }
        }
        public int NumCandidates
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumCandidates");
            }
        }
        public int NumberOfDuplicates
        {
            get
            {

                 return (System.Int32) _project.GetProperty(_entity, "NumberOfDuplicates");
            }
        }
        public static int GetNumberOfInitialSamples(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumberOfInitialSamples;
        }
        public static void SetNumberOfInitialSamples(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumberOfInitialSamples, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumberOfInitialSamples = NumberOfInitialSamples;
        }
        public static int GetRandomGeneratorSeed(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).RandomGeneratorSeed;
        }
        public static void SetRandomGeneratorSeed(Melmedex.Core.DataModel.DataReference entity, System.Int32 RandomGeneratorSeed, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).RandomGeneratorSeed = RandomGeneratorSeed;
        }
        public static int GetMaxNumCycles(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).MaxNumCycles;
        }
        public static void SetMaxNumCycles(Melmedex.Core.DataModel.DataReference entity, System.Int32 MaxNumCycles, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).MaxNumCycles = MaxNumCycles;
        }
        public static int GetNumberOfScreeningSamples(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumberOfScreeningSamples;
        }
        public static void SetNumberOfScreeningSamples(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumberOfScreeningSamples, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumberOfScreeningSamples = NumberOfScreeningSamples;
        }
        public static int GetNumberOfStartingPoints(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumberOfStartingPoints;
        }
        public static void SetNumberOfStartingPoints(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumberOfStartingPoints, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumberOfStartingPoints = NumberOfStartingPoints;
        }
        public static int GetMaxNumEvaluations(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).MaxNumEvaluations;
        }
        public static void SetMaxNumEvaluations(Melmedex.Core.DataModel.DataReference entity, System.Int32 MaxNumEvaluations, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).MaxNumEvaluations = MaxNumEvaluations;
        }
        public static int GetMaxNumDomainReductions(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).MaxNumDomainReductions;
        }
        public static void SetMaxNumDomainReductions(Melmedex.Core.DataModel.DataReference entity, System.Int32 MaxNumDomainReductions, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).MaxNumDomainReductions = MaxNumDomainReductions;
        }
        public static double GetPercentageOfDomainReductions(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).PercentageOfDomainReductions;
        }
        public static void SetPercentageOfDomainReductions(Melmedex.Core.DataModel.DataReference entity, System.Double PercentageOfDomainReductions, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).PercentageOfDomainReductions = PercentageOfDomainReductions;
        }
        public static double GetConvergenceTolerance(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).ConvergenceTolerance;
        }
        public static void SetConvergenceTolerance(Melmedex.Core.DataModel.DataReference entity, System.Double ConvergenceTolerance, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).ConvergenceTolerance = ConvergenceTolerance;
        }
        public static int GetMaxNumberReductionPerIteration(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).MaxNumberReductionPerIteration;
        }
        public static void SetMaxNumberReductionPerIteration(Melmedex.Core.DataModel.DataReference entity, System.Int32 MaxNumberReductionPerIteration, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).MaxNumberReductionPerIteration = MaxNumberReductionPerIteration;
        }
        public static int GetMaxNumCandidates(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).MaxNumCandidates;
        }
        public static void SetMaxNumCandidates(Melmedex.Core.DataModel.DataReference entity, System.Int32 MaxNumCandidates, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).MaxNumCandidates = MaxNumCandidates;
        }
        public static int GetNumberOfDomainReductions(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumberOfDomainReductions;
        }
        public static void SetNumberOfDomainReductions(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumberOfDomainReductions, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumberOfDomainReductions = NumberOfDomainReductions;
        }
        public static bool GetConverged(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).Converged;
        }
        public static void SetConverged(Melmedex.Core.DataModel.DataReference entity, System.Boolean Converged, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).Converged = Converged;
        }
        public static int GetNumberOfEvaluations(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumberOfEvaluations;
        }
        public static void SetNumberOfEvaluations(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumberOfEvaluations, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumberOfEvaluations = NumberOfEvaluations;
        }
        public static int GetSampleSetSize(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).SampleSetSize;
        }
        public static void SetSampleSetSize(Melmedex.Core.DataModel.DataReference entity, System.Int32 SampleSetSize, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).SampleSetSize = SampleSetSize;
        }
        public static int GetNumberOfFailures(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumberOfFailures;
        }
        public static void SetNumberOfFailures(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumberOfFailures, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumberOfFailures = NumberOfFailures;
        }
        public static int GetNumCandidates(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumCandidates;
        }
        public static void SetNumCandidates(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumCandidates, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumCandidates = NumCandidates;
        }
        public static int GetNumberOfDuplicates(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
        { 
            return  new AsoOptimizationDataObjectEntityReader(entity, project).NumberOfDuplicates;
        }
        public static void SetNumberOfDuplicates(Melmedex.Core.DataModel.DataReference entity, System.Int32 NumberOfDuplicates, Melmedex.Core.DataModel.ProjectSystem.Project project) 
        { 
            new AsoOptimizationDataObjectEntityWriter(entity, project).NumberOfDuplicates = NumberOfDuplicates;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class AsoOptimizationDataObjectEntityWriter : AsoOptimizationDataObjectEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public AsoOptimizationDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        public new int NumberOfInitialSamples
        {
            get
            {
                return base.NumberOfInitialSamples;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumberOfInitialSamples", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int RandomGeneratorSeed
        {
            get
            {
                return base.RandomGeneratorSeed;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("RandomGeneratorSeed", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int MaxNumCycles
        {
            get
            {
                return base.MaxNumCycles;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("MaxNumCycles", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int NumberOfScreeningSamples
        {
            get
            {
                return base.NumberOfScreeningSamples;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumberOfScreeningSamples", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int NumberOfStartingPoints
        {
            get
            {
                return base.NumberOfStartingPoints;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumberOfStartingPoints", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int MaxNumEvaluations
        {
            get
            {
                return base.MaxNumEvaluations;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("MaxNumEvaluations", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int MaxNumDomainReductions
        {
            get
            {
                return base.MaxNumDomainReductions;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("MaxNumDomainReductions", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new double PercentageOfDomainReductions
        {
            get
            {
                return base.PercentageOfDomainReductions;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("PercentageOfDomainReductions", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new double ConvergenceTolerance
        {
            get
            {
                return base.ConvergenceTolerance;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("ConvergenceTolerance", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int MaxNumberReductionPerIteration
        {
            get
            {
                return base.MaxNumberReductionPerIteration;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("MaxNumberReductionPerIteration", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int MaxNumCandidates
        {
            get
            {
                return base.MaxNumCandidates;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("MaxNumCandidates", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int NumberOfDomainReductions
        {
            get
            {
                return base.NumberOfDomainReductions;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumberOfDomainReductions", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new bool Converged
        {
            get
            {
                return base.Converged;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("Converged", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int NumberOfEvaluations
        {
            get
            {
                return base.NumberOfEvaluations;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumberOfEvaluations", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int SampleSetSize
        {
            get
            {
                return base.SampleSetSize;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("SampleSetSize", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int NumberOfFailures
        {
            get
            {
                return base.NumberOfFailures;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumberOfFailures", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int NumCandidates
        {
            get
            {
                return base.NumCandidates;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumCandidates", value);
                _project.SetProperties(_entity, dict);
            }
        }
        public new int NumberOfDuplicates
        {
            get
            {
                return base.NumberOfDuplicates;
            }
            set
            {
                System.Collections.Generic.Dictionary<string, object> dict = new
                    System.Collections.Generic.Dictionary<string, object>();
                dict.Add("NumberOfDuplicates", value);
                _project.SetProperties(_entity, dict);
            }
        }
    }
}
