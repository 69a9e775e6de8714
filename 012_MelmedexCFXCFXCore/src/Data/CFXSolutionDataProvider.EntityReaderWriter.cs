using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSolutionDataProviderEntityReader
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string TypeString = "CFXSolutionDataProvider";
    
        /// <summary>
        /// The corresponding entity.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSolutionDataProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // This is an exact, case-sensitive match. The same "ResultsFile" key exists on other
            // entity types, but this reader accepts only its own type.
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type CFXSolutionDataProvider, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        /// <summary>
        /// Accesses the ResultsFile property.
        /// </summary>
        public DataReference ResultsFile
        {
            get
            {
                // A stored value that is not a DataReference throws InvalidCastException.
                return (DataReference)_project.GetProperty(_entity, "ResultsFile");
            }
        }
        /// <summary>
        /// Gets the specified properties for a CFXSolutionDataProvider entity.
        /// </summary>
        public static DataReference GetResultsFile(DataReference entity, IReadDataModel project)
        {
            // This builds a new reader per call, so the type check repeats on every get.
            return new CFXSolutionDataProviderEntityReader(entity, project).ResultsFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionDataProvider entity.
        /// </summary>
        public static void SetResultsFile(DataReference entity, DataReference ResultsFile, Project project)
        {
            new CFXSolutionDataProviderEntityWriter(entity, project).ResultsFile = ResultsFile;
        }
    
    }
    
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSolutionDataProviderEntityWriter : CFXSolutionDataProviderEntityReader 
    {
        /// <summary>
        /// This refers to the same object as the base's project, held as Project for writing.
        /// </summary>
        private readonly Project _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSolutionDataProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    
        /// <summary>
        /// Accesses the ResultsFile property.
        /// </summary>
        public new DataReference ResultsFile
        {
            get
            {
                return base.ResultsFile;
            }
            // A single-entry dictionary is sent per assignment, through a writer-typed reference
            // only.
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ResultsFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
