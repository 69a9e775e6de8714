namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Utilities;
    
    /// <summary>
    ///     <para>
    ///         Generated Code Writer Class for
    ///         likeMisqpOptimizationDataObject
    ///     </para>
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class MisqpOptimizationDataObjectEntityWriter : MisqpOptimizationDataObjectEntityReader
    {
        private readonly Project _project;
        
        /// <summary>
        ///     Initializes a new instance of the
        ///     MisqpOptimizationDataObjectEntityWriter class for the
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
        public MisqpOptimizationDataObjectEntityWriter(
                    DataReference entityReference,
                    Project project) : 
                base(entityReference, project)
        {
            _project = project;
        }
        
        public new double MaxConvPercentage
        {
            get
            {
                return base.MaxConvPercentage;
            }
            set
            {
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("MaxConvPercentage", value);
                _project.SetProperties(_entity, _props);
            }
        }
        
        public new double InitialFiniteDifferenceDelta
        {
            get
            {
                return base.InitialFiniteDifferenceDelta;
            }
            set
            {
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("InitialFiniteDifferenceDelta", value);
                _project.SetProperties(_entity, _props);
            }
        }
        
        public new int MaxNumIterations
        {
            get
            {
                return base.MaxNumIterations;
            }
            set
            {
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("MaxNumIterations", value);
                _project.SetProperties(_entity, _props);
            }
        }
        
        public new object DerivativeApproximationType
        {
            get
            {
                return base.DerivativeApproximationType;
            }
            set
            {
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("DerivativeApproximationType", value);
                _project.SetProperties(_entity, _props);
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
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("MaxNumCandidates", value);
                _project.SetProperties(_entity, _props);
            }
        }
        
        public new int NumIterations
        {
            get
            {
                return base.NumIterations;
            }
            set
            {
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("NumIterations", value);
                _project.SetProperties(_entity, _props);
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
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("NumberOfEvaluations", value);
                _project.SetProperties(_entity, _props);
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
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("SampleSetSize", value);
                _project.SetProperties(_entity, _props);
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
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("NumberOfFailures", value);
                _project.SetProperties(_entity, _props);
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
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("NumCandidates", value);
                _project.SetProperties(_entity, _props);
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
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("Converged", value);
                _project.SetProperties(_entity, _props);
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
                Dictionary<string, object> _props = new Dictionary<string, object>();
                _props.Add("NumberOfDuplicates", value);
                _project.SetProperties(_entity, _props);
            }
        }
    }
}
