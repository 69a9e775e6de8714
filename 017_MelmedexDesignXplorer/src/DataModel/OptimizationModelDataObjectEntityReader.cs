namespace Melmedex.DesignXplorer.DataModel
{
    #region Using directives

    using System;
    using System.CodeDom.Compiler;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    #endregion

    /// <summary>
    /// This class provides the means to read out the properties of class OptimizationModelDataObject.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OptimizationModelDataObjectEntityReader
    {
        /// <summary>
        /// The name of the type this reader is for.
        /// </summary>
        public const string TypeString = "OptimizationModelDataObject";

        /// <summary>
        /// The entity, which data is to be read.
        /// </summary>
        protected readonly DataReference _entity;

        /// <summary>
        /// The readonly project system view that is bound to the entity.
        /// </summary>
        private readonly IReadDataModel _project;

        /// <summary>
        /// Construct an <see cref="OptimizationModelDataObjectEntityReader"/> for the specified entity.
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference"/> of the entity, which data is to be read.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        public OptimizationModelDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type OptimizationModelDataObject, got " + entityReference.Type, "entityReference");
            }

            this._entity = entityReference;
            this._project = project;
        }

        /// <summary>
        /// Gets the value of the OptimizationMethod property.
        /// </summary>
        public object OptimizationMethod
        {
            get
            {
                return this._project.GetProperty(this._entity, "OptimizationMethod");
            }
        }

        /// <summary>
        /// Gets the value of the MethodName property.
        /// </summary>
        public string MethodName
        {
            get
            {
                return (string)this._project.GetProperty(this._entity, "MethodName");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfSamples property.
        /// </summary>
        public int NumberOfSamples
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfSamples");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfInitialSamples property.
        /// </summary>
        public int NumberOfInitialSamples
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfInitialSamples");
            }
        }

        /// <summary>
        /// Gets the value of the MaximumNumberOfPermutations property.
        /// </summary>
        public int MaximumNumberOfPermutations
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "MaximumNumberOfPermutations");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfLHSInitialSamples property.
        /// </summary>
        public int NumberOfLHSInitialSamples
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfLHSInitialSamples");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfScreeningSamples property.
        /// </summary>
        public int NumberOfScreeningSamples
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfScreeningSamples");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfStartingPoints property.
        /// </summary>
        public int NumberOfStartingPoints
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfStartingPoints");
            }
        }

        /// <summary>
        /// Gets the value of the NumSamplesPerIter property.
        /// </summary>
        public int NumSamplesPerIter
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumSamplesPerIter");
            }
        }

        /// <summary>
        /// Gets the value of the ParetoPercentage property.
        /// </summary>
        public double ParetoPercentage
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "ParetoPercentage");
            }
        }

        /// <summary>
        /// Gets the value of the MutationProbability property.
        /// </summary>
        public double MutationProbability
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "MutationProbability");
            }
        }

        /// <summary>
        /// Gets the value of the CrossoverProbability property.
        /// </summary>
        public double CrossoverProbability
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "CrossoverProbability");
            }
        }

        /// <summary>
        /// Gets the value of the CurrentParetoPercentage property.
        /// </summary>
        public double CurrentParetoPercentage
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "CurrentParetoPercentage");
            }
        }

        /// <summary>
        /// Gets the value of the CurrentStabilityPercentage property.
        /// </summary>
        public double CurrentStabilityPercentage
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "CurrentStabilityPercentage");
            }
        }

        /// <summary>
        /// Gets the value of the MaxConvPercentage property.
        /// </summary>
        public double MaxConvPercentage
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "MaxConvPercentage");
            }
        }

        /// <summary>
        /// Gets the value of the MaxNumIterations property.
        /// </summary>
        public int MaxNumIterations
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "MaxNumIterations");
            }
        }

        /// <summary>
        /// Gets the value of the MaxNumEvaluations property.
        /// </summary>
        public int MaxNumEvaluations
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "MaxNumEvaluations");
            }
        }

        /// <summary>
        /// Gets the value of the MaxNumDomainReductions property.
        /// </summary>
        public int MaxNumDomainReductions
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "MaxNumDomainReductions");
            }
        }

        /// <summary>
        /// Gets the value of the MaxNumberReductionPerIteration property.
        /// </summary>
        public int MaxNumberReductionPerIteration
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "MaxNumberReductionPerIteration");
            }
        }

        /// <summary>
        /// Gets the value of the PercentageOfDomainReductions property.
        /// </summary>
        public double PercentageOfDomainReductions
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "PercentageOfDomainReductions");
            }
        }

        /// <summary>
        /// Gets the value of the ConvergenceTolerance property.
        /// </summary>
        public double ConvergenceTolerance
        {
            get
            {
                return (double)this._project.GetProperty(this._entity, "ConvergenceTolerance");
            }
        }

        /// <summary>
        /// Gets the value of the RandomGeneratorSeed property.
        /// </summary>
        public int RandomGeneratorSeed
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "RandomGeneratorSeed");
            }
        }

        /// <summary>
        /// Gets the value of the MaxNumCycles property.
        /// </summary>
        public int MaxNumCycles
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "MaxNumCycles");
            }
        }

        /// <summary>
        /// Gets the value of the DerivativeApproximationType property.
        /// </summary>
        public object DerivativeApproximationType
        {
            get
            {
                return this._project.GetProperty(this._entity, "DerivativeApproximationType");
            }
        }

        /// <summary>
        /// Gets the value of the InitialSamples property.
        /// </summary>
        public int InitialSamples
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "InitialSamples");
            }
        }

        /// <summary>
        /// Gets the value of the TypeOfDiscCrossover property.
        /// </summary>
        public object TypeOfDiscCrossover
        {
            get
            {
                return this._project.GetProperty(this._entity, "TypeOfDiscCrossover");
            }
        }

        /// <summary>
        /// Gets the value of the TypeOfInitialSampling property.
        /// </summary>
        public object TypeOfInitialSampling
        {
            get
            {
                return this._project.GetProperty(this._entity, "TypeOfInitialSampling");
            }
        }

        /// <summary>
        /// Gets the value of the TypeOfDiscEncoding property.
        /// </summary>
        public object TypeOfDiscEncoding
        {
            get
            {
                return this._project.GetProperty(this._entity, "TypeOfDiscEncoding");
            }
        }

        /// <summary>
        /// Gets the value of the ConstrHandlingType property.
        /// </summary>
        public object ConstrHandlingType
        {
            get
            {
                return this._project.GetProperty(this._entity, "ConstrHandlingType");
            }
        }

        /// <summary>
        /// Gets the value of the SampleSetSize property.
        /// </summary>
        public int SampleSetSize
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "SampleSetSize");
            }
        }

        /// <summary>
        /// Gets the value of the MaxNumCandidates property.
        /// </summary>
        public int MaxNumCandidates
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "MaxNumCandidates");
            }
        }

        /// <summary>
        /// Gets the value of the VerifyCandidatePoints property.
        /// </summary>
        public bool VerifyCandidatePoints
        {
            get
            {
                return (bool)this._project.GetProperty(this._entity, "VerifyCandidatePoints");
            }
        }

        /// <summary>
        /// Gets the value of the Converged property.
        /// </summary>
        public bool Converged
        {
            get
            {
                return (bool)this._project.GetProperty(this._entity, "Converged");
            }
        }

        /// <summary>
        /// Gets the value of the NumIterations property.
        /// </summary>
        public int NumIterations
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumIterations");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfEvaluations property.
        /// </summary>
        public int NumberOfEvaluations
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfEvaluations");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfDomainReductions property.
        /// </summary>
        public int NumberOfDomainReductions
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfDomainReductions");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfDuplicates property.
        /// </summary>
        public int NumberOfDuplicates
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfDuplicates");
            }
        }

        /// <summary>
        /// Gets the value of the NumberOfFailures property.
        /// </summary>
        public int NumberOfFailures
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumberOfFailures");
            }
        }

        /// <summary>
        /// Gets the value of the NumCandidates property.
        /// </summary>
        public int NumCandidates
        {
            get
            {
                return (int)this._project.GetProperty(this._entity, "NumCandidates");
            }
        }

        /// <summary>
        /// Gets the value of the Method property.
        /// </summary>
        public DataReference Method
        {
            get
            {
                return (DataReference)this._project.GetProperty(this._entity, "Method");
            }
        }

        /// <summary>
        /// Gets the value of the entity property 'OptimizationMethod'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'OptimizationMethod' property.</returns>
        public static object GetOptimizationMethod(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).OptimizationMethod;
        }

        /// <summary>
        /// Sets the value of the OptimizationMethod property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="OptimizationMethod">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetOptimizationMethod(DataReference entity, object OptimizationMethod, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).OptimizationMethod = OptimizationMethod;
        }

        /// <summary>
        /// Gets the value of the entity property 'MethodName'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MethodName' property.</returns>
        public static string GetMethodName(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MethodName;
        }

        /// <summary>
        /// Sets the value of the MethodName property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MethodName">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMethodName(DataReference entity, string MethodName, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MethodName = MethodName;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfSamples'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfSamples' property.</returns>
        public static int GetNumberOfSamples(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfSamples;
        }

        /// <summary>
        /// Sets the value of the NumberOfSamples property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfSamples">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfSamples(DataReference entity, int NumberOfSamples, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfSamples = NumberOfSamples;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfInitialSamples'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfInitialSamples' property.</returns>
        public static int GetNumberOfInitialSamples(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfInitialSamples;
        }

        /// <summary>
        /// Sets the value of the NumberOfInitialSamples property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfInitialSamples">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfInitialSamples(DataReference entity, int NumberOfInitialSamples, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfInitialSamples = NumberOfInitialSamples;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaximumNumberOfPermutations'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaximumNumberOfPermutations' property.</returns>
        public static int GetMaximumNumberOfPermutations(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaximumNumberOfPermutations;
        }

        /// <summary>
        /// Sets the value of the MaximumNumberOfPermutations property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaximumNumberOfPermutations">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaximumNumberOfPermutations(DataReference entity, int MaximumNumberOfPermutations, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaximumNumberOfPermutations = MaximumNumberOfPermutations;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfLHSInitialSamples'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfLHSInitialSamples' property.</returns>
        public static int GetNumberOfLHSInitialSamples(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfLHSInitialSamples;
        }

        /// <summary>
        /// Sets the value of the NumberOfLHSInitialSamples property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfLHSInitialSamples">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfLHSInitialSamples(DataReference entity, int NumberOfLHSInitialSamples, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfLHSInitialSamples = NumberOfLHSInitialSamples;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfScreeningSamples'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfScreeningSamples' property.</returns>
        public static int GetNumberOfScreeningSamples(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfScreeningSamples;
        }

        /// <summary>
        /// Sets the value of the NumberOfScreeningSamples property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfScreeningSamples">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfScreeningSamples(DataReference entity, int NumberOfScreeningSamples, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfScreeningSamples = NumberOfScreeningSamples;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfStartingPoints'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfStartingPoints' property.</returns>
        public static int GetNumberOfStartingPoints(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfStartingPoints;
        }

        /// <summary>
        /// Sets the value of the NumberOfStartingPoints property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfStartingPoints">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfStartingPoints(DataReference entity, int NumberOfStartingPoints, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfStartingPoints = NumberOfStartingPoints;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumSamplesPerIter'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumSamplesPerIter' property.</returns>
        public static int GetNumSamplesPerIter(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumSamplesPerIter;
        }

        /// <summary>
        /// Sets the value of the NumSamplesPerIter property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumSamplesPerIter">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumSamplesPerIter(DataReference entity, int NumSamplesPerIter, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumSamplesPerIter = NumSamplesPerIter;
        }

        /// <summary>
        /// Gets the value of the entity property 'ParetoPercentage'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'ParetoPercentage' property.</returns>
        public static double GetParetoPercentage(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).ParetoPercentage;
        }

        /// <summary>
        /// Sets the value of the ParetoPercentage property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="ParetoPercentage">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetParetoPercentage(DataReference entity, double ParetoPercentage, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).ParetoPercentage = ParetoPercentage;
        }

        /// <summary>
        /// Gets the value of the entity property 'MutationProbability'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MutationProbability' property.</returns>
        public static double GetMutationProbability(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MutationProbability;
        }

        /// <summary>
        /// Sets the value of the MutationProbability property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MutationProbability">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMutationProbability(DataReference entity, double MutationProbability, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MutationProbability = MutationProbability;
        }

        /// <summary>
        /// Gets the value of the entity property 'CrossoverProbability'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'CrossoverProbability' property.</returns>
        public static double GetCrossoverProbability(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).CrossoverProbability;
        }

        /// <summary>
        /// Sets the value of the CrossoverProbability property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="CrossoverProbability">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetCrossoverProbability(DataReference entity, double CrossoverProbability, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).CrossoverProbability = CrossoverProbability;
        }

        /// <summary>
        /// Gets the value of the entity property 'CurrentParetoPercentage'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'CurrentParetoPercentage' property.</returns>
        public static double GetCurrentParetoPercentage(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).CurrentParetoPercentage;
        }

        /// <summary>
        /// Sets the value of the CurrentParetoPercentage property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="CurrentParetoPercentage">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetCurrentParetoPercentage(DataReference entity, double CurrentParetoPercentage, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).CurrentParetoPercentage = CurrentParetoPercentage;
        }

        /// <summary>
        /// Gets the value of the entity property 'CurrentStabilityPercentage'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'CurrentStabilityPercentage' property.</returns>
        public static double GetCurrentStabilityPercentage(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).CurrentStabilityPercentage;
        }

        /// <summary>
        /// Sets the value of the CurrentStabilityPercentage property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="CurrentStabilityPercentage">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetCurrentStabilityPercentage(DataReference entity, double CurrentStabilityPercentage, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).CurrentStabilityPercentage = CurrentStabilityPercentage;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaxConvPercentage'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaxConvPercentage' property.</returns>
        public static double GetMaxConvPercentage(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaxConvPercentage;
        }

        /// <summary>
        /// Sets the value of the MaxConvPercentage property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaxConvPercentage">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaxConvPercentage(DataReference entity, double MaxConvPercentage, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaxConvPercentage = MaxConvPercentage;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaxNumIterations'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaxNumIterations' property.</returns>
        public static int GetMaxNumIterations(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaxNumIterations;
        }

        /// <summary>
        /// Sets the value of the MaxNumIterations property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaxNumIterations">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaxNumIterations(DataReference entity, int MaxNumIterations, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaxNumIterations = MaxNumIterations;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaxNumEvaluations'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaxNumEvaluations' property.</returns>
        public static int GetMaxNumEvaluations(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaxNumEvaluations;
        }

        /// <summary>
        /// Sets the value of the MaxNumEvaluations property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaxNumEvaluations">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaxNumEvaluations(DataReference entity, int MaxNumEvaluations, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaxNumEvaluations = MaxNumEvaluations;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaxNumDomainReductions'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaxNumDomainReductions' property.</returns>
        public static int GetMaxNumDomainReductions(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaxNumDomainReductions;
        }

        /// <summary>
        /// Sets the value of the MaxNumDomainReductions property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaxNumDomainReductions">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaxNumDomainReductions(DataReference entity, int MaxNumDomainReductions, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaxNumDomainReductions = MaxNumDomainReductions;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaxNumberReductionPerIteration'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaxNumberReductionPerIteration' property.</returns>
        public static int GetMaxNumberReductionPerIteration(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaxNumberReductionPerIteration;
        }

        /// <summary>
        /// Sets the value of the MaxNumberReductionPerIteration property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaxNumberReductionPerIteration">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaxNumberReductionPerIteration(DataReference entity, int MaxNumberReductionPerIteration, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaxNumberReductionPerIteration = MaxNumberReductionPerIteration;
        }

        /// <summary>
        /// Gets the value of the entity property 'PercentageOfDomainReductions'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'PercentageOfDomainReductions' property.</returns>
        public static double GetPercentageOfDomainReductions(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).PercentageOfDomainReductions;
        }

        /// <summary>
        /// Sets the value of the PercentageOfDomainReductions property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="PercentageOfDomainReductions">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetPercentageOfDomainReductions(DataReference entity, double PercentageOfDomainReductions, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).PercentageOfDomainReductions = PercentageOfDomainReductions;
        }

        /// <summary>
        /// Gets the value of the entity property 'ConvergenceTolerance'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'ConvergenceTolerance' property.</returns>
        public static double GetConvergenceTolerance(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).ConvergenceTolerance;
        }

        /// <summary>
        /// Sets the value of the ConvergenceTolerance property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="ConvergenceTolerance">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetConvergenceTolerance(DataReference entity, double ConvergenceTolerance, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).ConvergenceTolerance = ConvergenceTolerance;
        }

        /// <summary>
        /// Gets the value of the entity property 'RandomGeneratorSeed'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'RandomGeneratorSeed' property.</returns>
        public static int GetRandomGeneratorSeed(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).RandomGeneratorSeed;
        }

        /// <summary>
        /// Sets the value of the RandomGeneratorSeed property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="RandomGeneratorSeed">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetRandomGeneratorSeed(DataReference entity, int RandomGeneratorSeed, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).RandomGeneratorSeed = RandomGeneratorSeed;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaxNumCycles'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaxNumCycles' property.</returns>
        public static int GetMaxNumCycles(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaxNumCycles;
        }

        /// <summary>
        /// Sets the value of the MaxNumCycles property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaxNumCycles">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaxNumCycles(DataReference entity, int MaxNumCycles, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaxNumCycles = MaxNumCycles;
        }

        /// <summary>
        /// Gets the value of the entity property 'DerivativeApproximationType'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'DerivativeApproximationType' property.</returns>
        public static object GetDerivativeApproximationType(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).DerivativeApproximationType;
        }

        /// <summary>
        /// Sets the value of the DerivativeApproximationType property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="DerivativeApproximationType">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetDerivativeApproximationType(DataReference entity, object DerivativeApproximationType, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).DerivativeApproximationType = DerivativeApproximationType;
        }

        /// <summary>
        /// Gets the value of the entity property 'InitialSamples'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'InitialSamples' property.</returns>
        public static int GetInitialSamples(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).InitialSamples;
        }

        /// <summary>
        /// Sets the value of the InitialSamples property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="InitialSamples">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetInitialSamples(DataReference entity, int InitialSamples, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).InitialSamples = InitialSamples;
        }

        /// <summary>
        /// Gets the value of the entity property 'TypeOfDiscCrossover'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'TypeOfDiscCrossover' property.</returns>
        public static object GetTypeOfDiscCrossover(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).TypeOfDiscCrossover;
        }

        /// <summary>
        /// Sets the value of the TypeOfDiscCrossover property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="TypeOfDiscCrossover">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetTypeOfDiscCrossover(DataReference entity, object TypeOfDiscCrossover, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).TypeOfDiscCrossover = TypeOfDiscCrossover;
        }

        /// <summary>
        /// Gets the value of the entity property 'TypeOfInitialSampling'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'TypeOfInitialSampling' property.</returns>
        public static object GetTypeOfInitialSampling(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).TypeOfInitialSampling;
        }

        /// <summary>
        /// Sets the value of the TypeOfInitialSampling property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="TypeOfInitialSampling">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetTypeOfInitialSampling(DataReference entity, object TypeOfInitialSampling, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).TypeOfInitialSampling = TypeOfInitialSampling;
        }

        /// <summary>
        /// Gets the value of the entity property 'TypeOfDiscEncoding'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'TypeOfDiscEncoding' property.</returns>
        public static object GetTypeOfDiscEncoding(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).TypeOfDiscEncoding;
        }

        /// <summary>
        /// Sets the value of the TypeOfDiscEncoding property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="TypeOfDiscEncoding">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetTypeOfDiscEncoding(DataReference entity, object TypeOfDiscEncoding, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).TypeOfDiscEncoding = TypeOfDiscEncoding;
        }

        /// <summary>
        /// Gets the value of the entity property 'ConstrHandlingType'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'ConstrHandlingType' property.</returns>
        public static object GetConstrHandlingType(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).ConstrHandlingType;
        }

        /// <summary>
        /// Sets the value of the ConstrHandlingType property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="ConstrHandlingType">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetConstrHandlingType(DataReference entity, object ConstrHandlingType, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).ConstrHandlingType = ConstrHandlingType;
        }

        /// <summary>
        /// Gets the value of the entity property 'SampleSetSize'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'SampleSetSize' property.</returns>
        public static int GetSampleSetSize(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).SampleSetSize;
        }

        /// <summary>
        /// Sets the value of the SampleSetSize property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="SampleSetSize">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetSampleSetSize(DataReference entity, int SampleSetSize, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).SampleSetSize = SampleSetSize;
        }

        /// <summary>
        /// Gets the value of the entity property 'MaxNumCandidates'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'MaxNumCandidates' property.</returns>
        public static int GetMaxNumCandidates(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).MaxNumCandidates;
        }

        /// <summary>
        /// Sets the value of the MaxNumCandidates property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="MaxNumCandidates">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMaxNumCandidates(DataReference entity, int MaxNumCandidates, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).MaxNumCandidates = MaxNumCandidates;
        }

        /// <summary>
        /// Gets the value of the entity property 'VerifyCandidatePoints'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'VerifyCandidatePoints' property.</returns>
        public static bool GetVerifyCandidatePoints(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).VerifyCandidatePoints;
        }

        /// <summary>
        /// Sets the value of the VerifyCandidatePoints property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="VerifyCandidatePoints">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetVerifyCandidatePoints(DataReference entity, bool VerifyCandidatePoints, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).VerifyCandidatePoints = VerifyCandidatePoints;
        }

        /// <summary>
        /// Gets the value of the entity property 'Converged'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'Converged' property.</returns>
        public static bool GetConverged(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).Converged;
        }

        /// <summary>
        /// Sets the value of the Converged property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="Converged">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetConverged(DataReference entity, bool Converged, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).Converged = Converged;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumIterations'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumIterations' property.</returns>
        public static int GetNumIterations(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumIterations;
        }

        /// <summary>
        /// Sets the value of the NumIterations property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumIterations">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumIterations(DataReference entity, int NumIterations, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumIterations = NumIterations;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfEvaluations'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfEvaluations' property.</returns>
        public static int GetNumberOfEvaluations(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfEvaluations;
        }

        /// <summary>
        /// Sets the value of the NumberOfEvaluations property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfEvaluations">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfEvaluations(DataReference entity, int NumberOfEvaluations, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfEvaluations = NumberOfEvaluations;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfDomainReductions'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfDomainReductions' property.</returns>
        public static int GetNumberOfDomainReductions(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfDomainReductions;
        }

        /// <summary>
        /// Sets the value of the NumberOfDomainReductions property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfDomainReductions">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfDomainReductions(DataReference entity, int NumberOfDomainReductions, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfDomainReductions = NumberOfDomainReductions;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfDuplicates'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfDuplicates' property.</returns>
        public static int GetNumberOfDuplicates(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfDuplicates;
        }

        /// <summary>
        /// Sets the value of the NumberOfDuplicates property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfDuplicates">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfDuplicates(DataReference entity, int NumberOfDuplicates, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfDuplicates = NumberOfDuplicates;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumberOfFailures'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumberOfFailures' property.</returns>
        public static int GetNumberOfFailures(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumberOfFailures;
        }

        /// <summary>
        /// Sets the value of the NumberOfFailures property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumberOfFailures">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumberOfFailures(DataReference entity, int NumberOfFailures, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumberOfFailures = NumberOfFailures;
        }

        /// <summary>
        /// Gets the value of the entity property 'NumCandidates'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'NumCandidates' property.</returns>
        public static int GetNumCandidates(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).NumCandidates;
        }

        /// <summary>
        /// Sets the value of the NumCandidates property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="NumCandidates">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetNumCandidates(DataReference entity, int NumCandidates, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).NumCandidates = NumCandidates;
        }

        /// <summary>
        /// Gets the value of the entity property 'Method'.
        /// </summary>
        /// <param name="entity">The enitiy, which value is retrieved.</param>
        /// <param name="project">The <see cref="IReadDataModel"/> the gives the context for reading.</param>
        /// <returns>The value of the 'Method' property.</returns>
        public static DataReference GetMethod(DataReference entity, IReadDataModel project)
        {
            return new OptimizationModelDataObjectEntityReader(entity, project).Method;
        }

        /// <summary>
        /// Sets the value of the Method property.
        /// </summary>
        /// <param name="entity">The entity, which property value should be set.</param>
        /// <param name="Method">The desired new value for the property.</param>
        /// <param name="project">The <see cref="Project"/>, that is the context for the operation.</param>
        public static void SetMethod(DataReference entity, DataReference Method, Project project)
        {
            new OptimizationModelDataObjectEntityWriter(entity, project).Method = Method;
        }
    }
}
