namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Utilities;
    
    /// <summary>
    ///     <para>
    ///         Generated Code Reader Class for
    ///         likeMOGAOptimizationDataObject
    ///     </para>
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MOGAOptimizationDataObjectEntityReader
    {
        public const string TypeString = "MOGAOptimizationDataObject";
        
        /// <summary>
        ///     Data reference for this entity.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        
        /// <summary>
        ///     Initializes a new instance of the
        ///     MOGAOptimizationDataObjectEntityReader class for the
        ///     specified IDataReference.
        /// </summary>
        /// <remarks>
        ///     This constructor will check the data identifier of the
        ///     entity reference to ensure it describes the correct
        ///     SchemaType.
        ///     If reading or writing to a large number of entities
        ///     this may not be preferred.
        /// </remarks>
        /// <param name="entityReference">The entity</param>
        /// <param name="project">The project</param>
        public MOGAOptimizationDataObjectEntityReader(
                    DataReference entityReference,
                    IReadDataModel project)
        
        {
            if ((entityReference.Type != TypeString))
            {
                throw new ArgumentException(("Expected entity of type MOGAOptimizationDataObject, got " 
                                + entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public int NumberOfInitialSamples
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumberOfInitialSamples")));
            }
        }
        
        public int NumSamplesPerIter
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumSamplesPerIter")));
            }
        }
        
        public double ParetoPercentage
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "ParetoPercentage")));
            }
        }
        
        public double StabilityCriterion
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "StabilityCriterion")));
            }
        }
        
        public double MutationProbability
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "MutationProbability")));
            }
        }
        
        public double CrossoverProbability
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "CrossoverProbability")));
            }
        }
        
        public int MaxNumIterations
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "MaxNumIterations")));
            }
        }
        
        public int RandomGeneratorSeed
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "RandomGeneratorSeed")));
            }
        }
        
        public int MaxNumCycles
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "MaxNumCycles")));
            }
        }
        
        public object TypeOfDiscCrossover
        {
            get
            {
                return (_project.GetProperty(_entity, "TypeOfDiscCrossover"));
            }
        }
        
        public object TypeOfInitialSampling
        {
            get
            {
                return (_project.GetProperty(_entity, "TypeOfInitialSampling"));
            }
        }
        
        public int MaxNumCandidates
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "MaxNumCandidates")));
            }
        }
        
        public int SampleSetSize
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "SampleSetSize")));
            }
        }
        
        public int NumberOfFailures
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumberOfFailures")));
            }
        }
        
        public int NumCandidates
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumCandidates")));
            }
        }
        
        public bool Converged
        {
            get
            {
                return ((bool)(_project.GetProperty(_entity, "Converged")));
            }
        }
        
        public int NumIterations
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumIterations")));
            }
        }
        
        public int NumberOfEvaluations
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumberOfEvaluations")));
            }
        }
        
        public double CurrentParetoPercentage
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "CurrentParetoPercentage")));
            }
        }
        
        public double CurrentStabilityPercentage
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "CurrentStabilityPercentage")));
            }
        }
        
        public int NumberOfDuplicates
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumberOfDuplicates")));
            }
        }
        
        /// <summary>
        ///     Gets the value of the
        ///     NumberOfInitialSamples property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetNumberOfInitialSamples(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.NumberOfInitialSamples;
        }
    
        /// <summary>
        ///     Sets the value of the
        ///     NumberOfInitialSamples property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="NumberOfInitialSamples">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetNumberOfInitialSamples(DataReference entity, int NumberOfInitialSamples, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.NumberOfInitialSamples = NumberOfInitialSamples;
        }

        /// <summary>
        ///     Gets the value of the NumSamplesPerIter property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetNumSamplesPerIter(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.NumSamplesPerIter;
        }
    
        /// <summary>
        ///     Sets the value of the NumSamplesPerIter property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="NumSamplesPerIter">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetNumSamplesPerIter(DataReference entity, int NumSamplesPerIter, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.NumSamplesPerIter = NumSamplesPerIter;
        }

        /// <summary>
        ///     Gets the value of the ParetoPercentage property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetParetoPercentage(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.ParetoPercentage;
        }
    
        /// <summary>
        ///     Sets the value of the ParetoPercentage property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="ParetoPercentage">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetParetoPercentage(DataReference entity, double ParetoPercentage, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.ParetoPercentage = ParetoPercentage;
        }

        /// <summary>
        ///     Gets the value of the StabilityCriterion property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetStabilityCriterion(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.StabilityCriterion;
        }
    
        /// <summary>
        ///     Sets the value of the StabilityCriterion property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="StabilityCriterion">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetStabilityCriterion(DataReference entity, double StabilityCriterion, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.StabilityCriterion = StabilityCriterion;
        }

        /// <summary>
        ///     Gets the value of the MutationProbability property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetMutationProbability(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.MutationProbability;
        }
    
        /// <summary>
        ///     Sets the value of the MutationProbability property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="MutationProbability">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetMutationProbability(DataReference entity, double MutationProbability, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.MutationProbability = MutationProbability;
        }

        /// <summary>
        ///     Gets the value of the CrossoverProbability
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetCrossoverProbability(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.CrossoverProbability;
        }
    
        /// <summary>
        ///     Sets the value of the CrossoverProbability
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="CrossoverProbability">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetCrossoverProbability(DataReference entity, double CrossoverProbability, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.CrossoverProbability = CrossoverProbability;
        }

        /// <summary>
        ///     Gets the value of the MaxNumIterations property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetMaxNumIterations(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.MaxNumIterations;
        }
    
        /// <summary>
        ///     Sets the value of the MaxNumIterations property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="MaxNumIterations">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetMaxNumIterations(DataReference entity, int MaxNumIterations, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.MaxNumIterations = MaxNumIterations;
        }

        /// <summary>
        ///     Gets the value of the RandomGeneratorSeed
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetRandomGeneratorSeed(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.RandomGeneratorSeed;
        }
    
        /// <summary>
        ///     Sets the value of the RandomGeneratorSeed
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="RandomGeneratorSeed">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetRandomGeneratorSeed(DataReference entity, int RandomGeneratorSeed, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.RandomGeneratorSeed = RandomGeneratorSeed;
        }

        /// <summary>
        ///     Gets the value of the MaxNumCycles property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetMaxNumCycles(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.MaxNumCycles;
        }
    
        /// <summary>
        ///     Sets the value of the MaxNumCycles property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="MaxNumCycles">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetMaxNumCycles(DataReference entity, int MaxNumCycles, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.MaxNumCycles = MaxNumCycles;
        }

        /// <summary>
        ///     Gets the value of the TypeOfDiscCrossover
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static object GetTypeOfDiscCrossover(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.TypeOfDiscCrossover;
        }
    
        /// <summary>
        ///     Sets the value of the TypeOfDiscCrossover
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="TypeOfDiscCrossover">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetTypeOfDiscCrossover(DataReference entity, object TypeOfDiscCrossover, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.TypeOfDiscCrossover = TypeOfDiscCrossover;
        }

        /// <summary>
        ///     Gets the value of the TypeOfInitialSampling
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static object GetTypeOfInitialSampling(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.TypeOfInitialSampling;
        }
    
        /// <summary>
        ///     Sets the value of the TypeOfInitialSampling
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="TypeOfInitialSampling">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetTypeOfInitialSampling(DataReference entity, object TypeOfInitialSampling, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.TypeOfInitialSampling = TypeOfInitialSampling;
        }

        /// <summary>
        ///     Gets the value of the MaxNumCandidates property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetMaxNumCandidates(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.MaxNumCandidates;
        }
    
        /// <summary>
        ///     Sets the value of the MaxNumCandidates property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="MaxNumCandidates">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetMaxNumCandidates(DataReference entity, int MaxNumCandidates, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.MaxNumCandidates = MaxNumCandidates;
        }

        /// <summary>
        ///     Gets the value of the SampleSetSize property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetSampleSetSize(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.SampleSetSize;
        }
    
        /// <summary>
        ///     Sets the value of the SampleSetSize property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="SampleSetSize">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetSampleSetSize(DataReference entity, int SampleSetSize, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.SampleSetSize = SampleSetSize;
        }

        /// <summary>
        ///     Gets the value of the NumberOfFailures property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetNumberOfFailures(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.NumberOfFailures;
        }
    
        /// <summary>
        ///     Sets the value of the NumberOfFailures property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="NumberOfFailures">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetNumberOfFailures(DataReference entity, int NumberOfFailures, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.NumberOfFailures = NumberOfFailures;
        }

        /// <summary>
        ///     Gets the value of the NumCandidates property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetNumCandidates(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.NumCandidates;
        }
    
        /// <summary>
        ///     Sets the value of the NumCandidates property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="NumCandidates">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetNumCandidates(DataReference entity, int NumCandidates, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.NumCandidates = NumCandidates;
        }

        /// <summary>
        ///     Gets the value of the Converged property on the
        ///     given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static bool GetConverged(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.Converged;
        }
    
        /// <summary>
        ///     Sets the value of the Converged property on the
        ///     given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="Converged">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetConverged(DataReference entity, bool Converged, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.Converged = Converged;
        }

        /// <summary>
        ///     Gets the value of the NumIterations property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetNumIterations(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.NumIterations;
        }
    
        /// <summary>
        ///     Sets the value of the NumIterations property on
        ///     the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="NumIterations">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetNumIterations(DataReference entity, int NumIterations, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.NumIterations = NumIterations;
        }

        /// <summary>
        ///     Gets the value of the NumberOfEvaluations property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetNumberOfEvaluations(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.NumberOfEvaluations;
        }
    
        /// <summary>
        ///     Sets the value of the NumberOfEvaluations property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="NumberOfEvaluations">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetNumberOfEvaluations(DataReference entity, int NumberOfEvaluations, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.NumberOfEvaluations = NumberOfEvaluations;
        }

        /// <summary>
        ///     Gets the value of the CurrentParetoPercentage
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetCurrentParetoPercentage(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.CurrentParetoPercentage;
        }
    
        /// <summary>
        ///     Sets the value of the CurrentParetoPercentage
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="CurrentParetoPercentage">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetCurrentParetoPercentage(DataReference entity, double CurrentParetoPercentage, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.CurrentParetoPercentage = CurrentParetoPercentage;
        }

        /// <summary>
        ///     Gets the value of the
        ///     CurrentStabilityPercentage property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetCurrentStabilityPercentage(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.CurrentStabilityPercentage;
        }
    
        /// <summary>
        ///     Sets the value of the
        ///     CurrentStabilityPercentage property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="CurrentStabilityPercentage">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetCurrentStabilityPercentage(DataReference entity, double CurrentStabilityPercentage, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.CurrentStabilityPercentage = CurrentStabilityPercentage;
        }

        /// <summary>
        ///     Gets the value of the NumberOfDuplicates property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static int GetNumberOfDuplicates(DataReference entity, IReadDataModel project)
        {
            MOGAOptimizationDataObjectEntityReader reader = new MOGAOptimizationDataObjectEntityReader(entity, project);
            return reader.NumberOfDuplicates;
        }
    
        /// <summary>
        ///     Sets the value of the NumberOfDuplicates property
        ///     on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="NumberOfDuplicates">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetNumberOfDuplicates(DataReference entity, int NumberOfDuplicates, Project project)
        {
            MOGAOptimizationDataObjectEntityWriter writer = new MOGAOptimizationDataObjectEntityWriter(entity, project);
            writer.NumberOfDuplicates = NumberOfDuplicates;
        }
    }
}
