using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.DataModel.Parameters
{
    /// <summary>
    /// Read-only wrapper around a DynamicParameterObject.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DynamicParameterObjectEntityReader
    {
        /// <summary>String type, represents the type of a DynamicParameterObject.</summary>
        public const string TypeString = "DynamicParameterObject";
    
        /// <summary>Reference to the corresponding data entity.</summary>
        protected readonly DataReference _entity;
        
        /// <summary>Reference to the owning project.</summary>
        private readonly IReadDataModel _project;

        /// <summary>
        /// Construct an wrapper around the DynamicParameterObject, allowing access only.
        /// </summary>
        /// <param name="entityReference">Reference to the data entity the object corresponds to.</param>
        /// <param name="project">Reference to the project that owns the data.</param>
        public DynamicParameterObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // The type check runs in the base constructor before any field is set, so a writer
            // also can never wrap an entity of another type. The comparison is an exact,
            // case-sensitive string match against TypeString.
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException(
                    "Expected entity of type DynamicParameterObject, got " + entityReference.Type,
                    "entityReference");
            }
        
            // This is protected so the writer shares the same checked reference instead of storing
            // its own.
            _entity = entityReference;
            // The project is stored without a null check.
            _project = project;
        }
    }
    
    /// <summary>
    /// Read/write wrapper around a DynamicParameterObject.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DynamicParameterObjectEntityWriter : DynamicParameterObjectEntityReader
    {
        /// <summary>Reference to the owning project.</summary>
        private readonly Project _project;

        /// <summary>
        /// Construct an wrapper around the DynamicParameterObject, allowing read and write access.
        /// </summary>
        /// <param name="entityReference">Reference to the data entity the object corresponds to.</param>
        /// <param name="project">Reference to the project that owns the data.</param>
        public DynamicParameterObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            // The base field is private and typed as IReadDataModel, so the writer keeps its own
            // Project-typed reference to the same object for write access.
            _project = project;
        }
    }
}
