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
    ///         likeMisqpOptimizationDataObject
    ///     </para>
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MisqpOptimizationDataObjectEntityReader
    {
        public const string TypeString = "MisqpOptimizationDataObject";
        
        /// <summary>
        ///     Data reference for this entity.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        
        /// <summary>
        ///     Initializes a new instance of the
        ///     MisqpOptimizationDataObjectEntityReader class for the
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
        public MisqpOptimizationDataObjectEntityReader(
                    DataReference entityReference,
                    IReadDataModel project)
        
        {
            if ((entityReference.Type != TypeString))
            {
                throw new ArgumentException(("Expected entity of type MisqpOptimizationDataObject, got " 
                                + entityReference.Type), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public double MaxConvPercentage
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "MaxConvPercentage")));
            }
        }
        
        public double InitialFiniteDifferenceDelta
        {
            get
            {
                return ((double)(_project.GetProperty(_entity, "InitialFiniteDifferenceDelta")));
            }
        }
        
        public int MaxNumIterations
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "MaxNumIterations")));
            }
        }
        
        public object DerivativeApproximationType
        {
            get
            {
                return (_project.GetProperty(_entity, "DerivativeApproximationType"));
            }
        }
        
        public int MaxNumCandidates
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "MaxNumCandidates")));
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
        
        public int NumberOfDuplicates
        {
            get
            {
                return ((int)(_project.GetProperty(_entity, "NumberOfDuplicates")));
            }
        }
        
        /// <summary>
        ///     Gets the value of the MaxConvPercentage
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetMaxConvPercentage(DataReference entity, IReadDataModel project)
        {
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
            return reader.MaxConvPercentage;
        }
    
        /// <summary>
        ///     Sets the value of the MaxConvPercentage
        ///     property on the given DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="MaxConvPercentage">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetMaxConvPercentage(DataReference entity, double MaxConvPercentage, Project project)
        {
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.MaxConvPercentage = MaxConvPercentage;
        }

        /// <summary>
        ///     Gets the value of the
        ///     InitialFiniteDifferenceDelta property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static double GetInitialFiniteDifferenceDelta(DataReference entity, IReadDataModel project)
        {
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
            return reader.InitialFiniteDifferenceDelta;
        }
    
        /// <summary>
        ///     Sets the value of the
        ///     InitialFiniteDifferenceDelta property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="InitialFiniteDifferenceDelta">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetInitialFiniteDifferenceDelta(DataReference entity, double InitialFiniteDifferenceDelta, Project project)
        {
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.InitialFiniteDifferenceDelta = InitialFiniteDifferenceDelta;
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.MaxNumIterations = MaxNumIterations;
        }

        /// <summary>
        ///     Gets the value of the
        ///     DerivativeApproximationType property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to get from</param>
        /// <param name="project">The Project to get with</param>
        /// <returns>the property value</returns>
        public static object GetDerivativeApproximationType(DataReference entity, IReadDataModel project)
        {
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
            return reader.DerivativeApproximationType;
        }
    
        /// <summary>
        ///     Sets the value of the
        ///     DerivativeApproximationType property on the given
        ///     DataReference
        /// </summary>
        /// <param name="entity">The entity to set on</param>
        /// <param name="DerivativeApproximationType">The property value</param>
        /// <param name="project">The Project to get with</param>
        public static void SetDerivativeApproximationType(DataReference entity, object DerivativeApproximationType, Project project)
        {
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.DerivativeApproximationType = DerivativeApproximationType;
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.MaxNumCandidates = MaxNumCandidates;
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.NumberOfEvaluations = NumberOfEvaluations;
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.Converged = Converged;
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
            MisqpOptimizationDataObjectEntityReader reader = new MisqpOptimizationDataObjectEntityReader(entity, project);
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
            MisqpOptimizationDataObjectEntityWriter writer = new MisqpOptimizationDataObjectEntityWriter(entity, project);
            writer.NumberOfDuplicates = NumberOfDuplicates;
        }
    }
}
