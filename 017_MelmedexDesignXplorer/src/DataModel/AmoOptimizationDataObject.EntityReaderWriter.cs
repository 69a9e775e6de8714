using System;
using System.Collections.Generic;
//Generated from AmoOptimizationDataObject
namespace Melmedex.DesignXplorer.DataModel
{
   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public class AmoOptimizationDataObjectEntityReader {
     public  const string TypeString = "AmoOptimizationDataObject";
     protected readonly Melmedex.Core.DataModel.DataReference _entity;
     private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

     public AmoOptimizationDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       if (entityReference.Type != TypeString) {
         throw new ArgumentException("Expected entity of type AmoOptimizationDataObject, got " + entityReference.Type, "entityReference");
       }
       _entity = entityReference;
       _project = project;
     }

     
     public int NumberOfInitialSamples { get {return (int) _project.GetProperty(_entity,"NumberOfInitialSamples"); } }
     
     public int NumSamplesPerIter { get {return (int) _project.GetProperty(_entity,"NumSamplesPerIter"); } }
     
     public double ParetoPercentage { get {return (double) _project.GetProperty(_entity,"ParetoPercentage"); } }
     
     public double StabilityCriterion { get {return (double) _project.GetProperty(_entity,"StabilityCriterion"); } }
     
     public double MutationProbability { get {return (double) _project.GetProperty(_entity,"MutationProbability"); } }
     
     public double CrossoverProbability { get {return (double) _project.GetProperty(_entity,"CrossoverProbability"); } }
     
     public int MaxNumIterations { get {return (int) _project.GetProperty(_entity,"MaxNumIterations"); } }
     
     public int RandomGeneratorSeed { get {return (int) _project.GetProperty(_entity,"RandomGeneratorSeed"); } }
     
     public int MaxNumCycles { get {return (int) _project.GetProperty(_entity,"MaxNumCycles"); } }
     
     public Object TypeOfInitialSampling { get {return _project.GetProperty(_entity,"TypeOfInitialSampling"); } }
     
     public Object TypeOfDiscCrossover { get {return _project.GetProperty(_entity,"TypeOfDiscCrossover"); } }
     
     public int MaxNumCandidates { get {return (int) _project.GetProperty(_entity,"MaxNumCandidates"); } }
     
     public double CurrentParetoPercentage { get {return (double) _project.GetProperty(_entity,"CurrentParetoPercentage"); } }
     
     public double CurrentStabilityPercentage { get {return (double) _project.GetProperty(_entity,"CurrentStabilityPercentage"); } }
     
     public bool Converged { get {return (bool) _project.GetProperty(_entity,"Converged"); } }
     
     public int NumIterations { get {return (int) _project.GetProperty(_entity,"NumIterations"); } }
     
     public int NumberOfEvaluations { get {return (int) _project.GetProperty(_entity,"NumberOfEvaluations"); } }
     
     public int SampleSetSize { get {return (int) _project.GetProperty(_entity,"SampleSetSize"); } }
     
     public int NumberOfFailures { get {return (int) _project.GetProperty(_entity,"NumberOfFailures"); } }
     
     public int NumCandidates { get {return (int) _project.GetProperty(_entity,"NumCandidates"); } }
     
     public int NumberOfDuplicates { get {return (int) _project.GetProperty(_entity,"NumberOfDuplicates"); } }


     public static int GetNumberOfInitialSamples(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).NumberOfInitialSamples;
     }

     public static void SetNumberOfInitialSamples(Melmedex.Core.DataModel.DataReference entity, int NumberOfInitialSamples, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).NumberOfInitialSamples = NumberOfInitialSamples;
     }

     /// <summary>
     /// Gets NumSamplesPerIter for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetNumSamplesPerIter(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).NumSamplesPerIter;
     }

     /// <summary>
     /// Sets NumSamplesPerIter for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetNumSamplesPerIter(Melmedex.Core.DataModel.DataReference entity, int NumSamplesPerIter, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).NumSamplesPerIter = NumSamplesPerIter;
     }

     /// <summary>
     /// Gets ParetoPercentage for entity AmoOptimizationDataObject
     /// </summary>
     public static double GetParetoPercentage(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).ParetoPercentage;
     }

     /// <summary>
     /// Sets ParetoPercentage for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetParetoPercentage(Melmedex.Core.DataModel.DataReference entity, double ParetoPercentage, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).ParetoPercentage = ParetoPercentage;
     }

     /// <summary>
     /// Gets StabilityCriterion for entity AmoOptimizationDataObject
     /// </summary>
     public static double GetStabilityCriterion(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).StabilityCriterion;
     }

     /// <summary>
     /// Sets StabilityCriterion for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetStabilityCriterion(Melmedex.Core.DataModel.DataReference entity, double StabilityCriterion, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).StabilityCriterion = StabilityCriterion;
     }

     /// <summary>
     /// Gets MutationProbability for entity AmoOptimizationDataObject
     /// </summary>
     public static double GetMutationProbability(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).MutationProbability;
     }

     /// <summary>
     /// Sets MutationProbability for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetMutationProbability(Melmedex.Core.DataModel.DataReference entity, double MutationProbability, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).MutationProbability = MutationProbability;
     }

     /// <summary>
     /// Gets CrossoverProbability for entity AmoOptimizationDataObject
     /// </summary>
     public static double GetCrossoverProbability(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).CrossoverProbability;
     }

     /// <summary>
     /// Sets CrossoverProbability for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetCrossoverProbability(Melmedex.Core.DataModel.DataReference entity, double CrossoverProbability, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).CrossoverProbability = CrossoverProbability;
     }

     /// <summary>
     /// Gets MaxNumIterations for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetMaxNumIterations(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).MaxNumIterations;
     }

     /// <summary>
     /// Sets MaxNumIterations for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetMaxNumIterations(Melmedex.Core.DataModel.DataReference entity, int MaxNumIterations, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).MaxNumIterations = MaxNumIterations;
     }

     /// <summary>
     /// Gets RandomGeneratorSeed for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetRandomGeneratorSeed(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).RandomGeneratorSeed;
     }

     /// <summary>
     /// Sets RandomGeneratorSeed for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetRandomGeneratorSeed(Melmedex.Core.DataModel.DataReference entity, int RandomGeneratorSeed, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).RandomGeneratorSeed = RandomGeneratorSeed;
     }

     /// <summary>
     /// Gets MaxNumCycles for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetMaxNumCycles(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).MaxNumCycles;
     }

     /// <summary>
     /// Sets MaxNumCycles for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetMaxNumCycles(Melmedex.Core.DataModel.DataReference entity, int MaxNumCycles, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).MaxNumCycles = MaxNumCycles;
     }

     /// <summary>
     /// Gets TypeOfInitialSampling for entity AmoOptimizationDataObject
     /// </summary>
     public static Object GetTypeOfInitialSampling(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).TypeOfInitialSampling;
     }

     /// <summary>
     /// Sets TypeOfInitialSampling for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetTypeOfInitialSampling(Melmedex.Core.DataModel.DataReference entity, Object TypeOfInitialSampling, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).TypeOfInitialSampling = TypeOfInitialSampling;
     }

     /// <summary>
     /// Gets TypeOfDiscCrossover for entity AmoOptimizationDataObject
     /// </summary>
     public static Object GetTypeOfDiscCrossover(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).TypeOfDiscCrossover;
     }

     /// <summary>
     /// Sets TypeOfDiscCrossover for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetTypeOfDiscCrossover(Melmedex.Core.DataModel.DataReference entity, Object TypeOfDiscCrossover, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).TypeOfDiscCrossover = TypeOfDiscCrossover;
     }

     /// <summary>
     /// Gets MaxNumCandidates for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetMaxNumCandidates(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).MaxNumCandidates;
     }

     /// <summary>
     /// Sets MaxNumCandidates for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetMaxNumCandidates(Melmedex.Core.DataModel.DataReference entity, int MaxNumCandidates, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).MaxNumCandidates = MaxNumCandidates;
     }

     /// <summary>
     /// Gets CurrentParetoPercentage for entity AmoOptimizationDataObject
     /// </summary>
     public static double GetCurrentParetoPercentage(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).CurrentParetoPercentage;
     }

     /// <summary>
     /// Sets CurrentParetoPercentage for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetCurrentParetoPercentage(Melmedex.Core.DataModel.DataReference entity, double CurrentParetoPercentage, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).CurrentParetoPercentage = CurrentParetoPercentage;
     }

     /// <summary>
     /// Gets CurrentStabilityPercentage for entity AmoOptimizationDataObject
     /// </summary>
     public static double GetCurrentStabilityPercentage(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).CurrentStabilityPercentage;
     }

     /// <summary>
     /// Sets CurrentStabilityPercentage for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetCurrentStabilityPercentage(Melmedex.Core.DataModel.DataReference entity, double CurrentStabilityPercentage, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).CurrentStabilityPercentage = CurrentStabilityPercentage;
     }

     /// <summary>
     /// Gets Converged for entity AmoOptimizationDataObject
     /// </summary>
     public static bool GetConverged(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).Converged;
     }

     /// <summary>
     /// Sets Converged for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetConverged(Melmedex.Core.DataModel.DataReference entity, bool Converged, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).Converged = Converged;
     }

     /// <summary>
     /// Gets NumIterations for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetNumIterations(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).NumIterations;
     }

     /// <summary>
     /// Sets NumIterations for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetNumIterations(Melmedex.Core.DataModel.DataReference entity, int NumIterations, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).NumIterations = NumIterations;
     }

     /// <summary>
     /// Gets NumberOfEvaluations for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetNumberOfEvaluations(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).NumberOfEvaluations;
     }

     /// <summary>
     /// Sets NumberOfEvaluations for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetNumberOfEvaluations(Melmedex.Core.DataModel.DataReference entity, int NumberOfEvaluations, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).NumberOfEvaluations = NumberOfEvaluations;
     }

     /// <summary>
     /// Gets SampleSetSize for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetSampleSetSize(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).SampleSetSize;
     }

     /// <summary>
     /// Sets SampleSetSize for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetSampleSetSize(Melmedex.Core.DataModel.DataReference entity, int SampleSetSize, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).SampleSetSize = SampleSetSize;
     }

     /// <summary>
     /// Gets NumberOfFailures for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetNumberOfFailures(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).NumberOfFailures;
     }

     /// <summary>
     /// Sets NumberOfFailures for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetNumberOfFailures(Melmedex.Core.DataModel.DataReference entity, int NumberOfFailures, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).NumberOfFailures = NumberOfFailures;
     }

     /// <summary>
     /// Gets NumCandidates for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetNumCandidates(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).NumCandidates;
     }

     /// <summary>
     /// Sets NumCandidates for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetNumCandidates(Melmedex.Core.DataModel.DataReference entity, int NumCandidates, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).NumCandidates = NumCandidates;
     }

     /// <summary>
     /// Gets NumberOfDuplicates for entity AmoOptimizationDataObject
     /// </summary>
     public static int GetNumberOfDuplicates(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
       return new AmoOptimizationDataObjectEntityReader(entity, project).NumberOfDuplicates;
     }

     /// <summary>
     /// Sets NumberOfDuplicates for entity AmoOptimizationDataObject
     /// </summary>
     public static void SetNumberOfDuplicates(Melmedex.Core.DataModel.DataReference entity, int NumberOfDuplicates, Melmedex.Core.DataModel.ProjectSystem.Project project) {
       new AmoOptimizationDataObjectEntityWriter(entity, project).NumberOfDuplicates = NumberOfDuplicates;
     }

   }

   [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public class AmoOptimizationDataObjectEntityWriter : AmoOptimizationDataObjectEntityReader
   {
     private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

     public AmoOptimizationDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
       :base(entityReference, project)
     {
       _project = project;
     }

     
     public new int NumberOfInitialSamples {
       get {
         return base.NumberOfInitialSamples;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"NumberOfInitialSamples",value} } );
       }
     }

     public new int NumSamplesPerIter {
       get {
         return base.NumSamplesPerIter;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"NumSamplesPerIter",value} } );
       }
     }

     public new double ParetoPercentage {
       get {
         return base.ParetoPercentage;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"ParetoPercentage",value} } );
       }
     }

     public new double StabilityCriterion {
       get {
         return base.StabilityCriterion;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"StabilityCriterion",value} } );
       }
     }

     public new double MutationProbability {
       get {
         return base.MutationProbability;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"MutationProbability",value} } );
       }
     }

     public new double CrossoverProbability {
       get {
         return base.CrossoverProbability;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"CrossoverProbability",value} } );
       }
     }

     public new int MaxNumIterations {
       get {
         return base.MaxNumIterations;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"MaxNumIterations",value} } );
       }
     }

     public new int RandomGeneratorSeed {
       get {
         return base.RandomGeneratorSeed;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"RandomGeneratorSeed",value} } );
       }
     }

     public new int MaxNumCycles {
       get {
         return base.MaxNumCycles;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"MaxNumCycles",value} } );
       }
     }

     public new Object TypeOfInitialSampling {
       get {
         return base.TypeOfInitialSampling;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"TypeOfInitialSampling",value} } );
       }
     }

     public new Object TypeOfDiscCrossover {
       get {
         return base.TypeOfDiscCrossover;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"TypeOfDiscCrossover",value} } );
       }
     }

     public new int MaxNumCandidates {
       get {
         return base.MaxNumCandidates;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"MaxNumCandidates",value} } );
       }
     }

     public new double CurrentParetoPercentage {
       get {
         return base.CurrentParetoPercentage;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"CurrentParetoPercentage",value} } );
       }
     }

     public new double CurrentStabilityPercentage {
       get {
         return base.CurrentStabilityPercentage;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"CurrentStabilityPercentage",value} } );
       }
     }

     public new bool Converged {
       get {
         return base.Converged;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"Converged",value} } );
       }
     }

     public new int NumIterations {
       get {
         return base.NumIterations;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"NumIterations",value} } );
       }
     }

     public new int NumberOfEvaluations {
       get {
         return base.NumberOfEvaluations;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"NumberOfEvaluations",value} } );
       }
     }

     public new int SampleSetSize {
       get {
         return base.SampleSetSize;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"SampleSetSize",value} } );
       }
     }

     public new int NumberOfFailures {
       get {
         return base.NumberOfFailures;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"NumberOfFailures",value} } );
       }
     }

     public new int NumCandidates {
       get {
         return base.NumCandidates;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"NumCandidates",value} } );
       }
     }

     public new int NumberOfDuplicates {
       get {
         return base.NumberOfDuplicates;
       }
       set {
         _project.SetProperties(_entity, new Dictionary<string,object> { {"NumberOfDuplicates",value} } );
       }
     }

   }
}
