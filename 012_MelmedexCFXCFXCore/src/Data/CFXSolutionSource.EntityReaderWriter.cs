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
    public class CFXSolutionSourceEntityReader
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string TypeString = "CFXSolutionSource";
    
        /// <summary>
        /// The corresponding entity.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSolutionSourceEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // This is an exact, case-sensitive match. A reference of another type throws before
            // any field is assigned.
            if (entityReference.Type != TypeString)
            {
                // The message reports the entity's identifier, not the type that failed the check.
                throw new ArgumentException("Expected entity of type CFXSolutionSource, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        /// <summary>
        /// Accesses the CurrentResultsRef property.
        /// </summary>
        public DataReference CurrentResultsRef
        {
            get
            {
                // A stored value that is not a DataReference throws InvalidCastException.
                return (DataReference)_project.GetProperty(_entity, "CurrentResultsRef");
            }
        }
        /// <summary>
        /// Accesses the HaveExecutionControlConflict property.
        /// </summary>
        public bool HaveExecutionControlConflict
        {
            get
            {
                // This is an unboxing cast. A stored null throws NullReferenceException and a
                // non-bool value throws InvalidCastException, so the property must always hold a
                // bool.
                return (bool)_project.GetProperty(_entity, "HaveExecutionControlConflict");
            }
        }
        /// <summary>
        /// Gets the specified properties for a CFXSolutionSource entity.
        /// </summary>
        public static DataReference GetCurrentResultsRef(DataReference entity, IReadDataModel project)
        {
            // A new reader is built per call, so the type check runs on every static get.
            return new CFXSolutionSourceEntityReader(entity, project).CurrentResultsRef;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionSource entity.
        /// </summary>
        public static void SetCurrentResultsRef(DataReference entity, DataReference CurrentResultsRef, Project project)
        {
            new CFXSolutionSourceEntityWriter(entity, project).CurrentResultsRef = CurrentResultsRef;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolutionSource entity.
        /// </summary>
        public static bool GetHaveExecutionControlConflict(DataReference entity, IReadDataModel project)
        {
            return new CFXSolutionSourceEntityReader(entity, project).HaveExecutionControlConflict;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionSource entity.
        /// </summary>
        public static void SetHaveExecutionControlConflict(DataReference entity, bool HaveExecutionControlConflict, Project project)
        {
            // Clearing or raising the conflict flag goes through a writer and therefore needs a
            // Project.
            new CFXSolutionSourceEntityWriter(entity, project).HaveExecutionControlConflict = HaveExecutionControlConflict;
        }
    
    }
    
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSolutionSourceEntityWriter : CFXSolutionSourceEntityReader 
    {
        /// <summary>
        /// This refers to the same object as the base's project, held as Project so the setters can
        /// write.
        /// </summary>
        private readonly Project _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSolutionSourceEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    
        /// <summary>
        /// Accesses the CurrentResultsRef property.
        /// </summary>
        public new DataReference CurrentResultsRef
        {
            // The new modifier hides the reader's get-only property. Assignment works only through
            // a writer-typed reference.
            get
            {
                return base.CurrentResultsRef;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CurrentResultsRef", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the HaveExecutionControlConflict property.
        /// </summary>
        public new bool HaveExecutionControlConflict
        {
            get
            {
                return base.HaveExecutionControlConflict;
            }
            set
            {
                // One key per SetProperties call, so the results reference and the conflict flag
                // are written in separate updates.
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("HaveExecutionControlConflict", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
