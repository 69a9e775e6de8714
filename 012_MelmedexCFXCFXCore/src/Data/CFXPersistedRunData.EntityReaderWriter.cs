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
    public class CFXPersistedRunDataEntityReader
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string TypeString = "CFXPersistedRunData";
    
        /// <summary>
        /// The corresponding entity.
        /// </summary>
        protected readonly DataReference _entity;
        /// <summary>
        /// Private, so the writer subclass cannot reach it. The writer keeps its own Project-typed
        /// reference to the same object for writes.
        /// </summary>
        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXPersistedRunDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // This is an exact, case-sensitive string comparison. A reference of any other entity
            // type is rejected before any field is assigned, so no accessor can read another
            // type's properties.
            if (entityReference.Type != TypeString)
            {
                // The message carries the entity's identifier, not the type that failed the check.
                throw new ArgumentException("Expected entity of type CFXPersistedRunData, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        /// <summary>
        /// Accesses the IsContinueRun property.
        /// </summary>
        public bool IsContinueRun
        {
            get
            {
                // This is an unboxing cast. A stored null throws NullReferenceException, and a
                // non-bool value throws InvalidCastException. No default is substituted.
                return (bool)_project.GetProperty(_entity, "IsContinueRun");
            }
        }
        /// <summary>
        /// Accesses the IsMultiConfig property.
        /// </summary>
        public bool IsMultiConfig
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "IsMultiConfig");
            }
        }
        /// <summary>
        /// Accesses the RunName property.
        /// </summary>
        public string RunName
        {
            get
            {
                // A stored null comes back as null. Any value that is not a string throws
                // InvalidCastException.
                return (string)_project.GetProperty(_entity, "RunName");
            }
        }
        /// <summary>
        /// Gets the specified properties for a CFXPersistedRunData entity.
        /// </summary>
        public static bool GetIsContinueRun(DataReference entity, IReadDataModel project)
        {
            // Each static helper builds a fresh reader or writer, so the type check runs on every
            // call.
            return new CFXPersistedRunDataEntityReader(entity, project).IsContinueRun;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXPersistedRunData entity.
        /// </summary>
        public static void SetIsContinueRun(DataReference entity, bool IsContinueRun, Project project)
        {
            // This takes a Project rather than an IReadDataModel because only the writer can store
            // values.
            new CFXPersistedRunDataEntityWriter(entity, project).IsContinueRun = IsContinueRun;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXPersistedRunData entity.
        /// </summary>
        public static bool GetIsMultiConfig(DataReference entity, IReadDataModel project)
        {
            return new CFXPersistedRunDataEntityReader(entity, project).IsMultiConfig;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXPersistedRunData entity.
        /// </summary>
        public static void SetIsMultiConfig(DataReference entity, bool IsMultiConfig, Project project)
        {
            new CFXPersistedRunDataEntityWriter(entity, project).IsMultiConfig = IsMultiConfig;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXPersistedRunData entity.
        /// </summary>
        public static string GetRunName(DataReference entity, IReadDataModel project)
        {
            return new CFXPersistedRunDataEntityReader(entity, project).RunName;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXPersistedRunData entity.
        /// </summary>
        public static void SetRunName(DataReference entity, string RunName, Project project)
        {
            new CFXPersistedRunDataEntityWriter(entity, project).RunName = RunName;
        }
    
    }
    
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXPersistedRunDataEntityWriter : CFXPersistedRunDataEntityReader 
    {
        /// <summary>
        /// This is the same object passed to the base constructor, kept here as Project so the
        /// setters can call SetProperties.
        /// </summary>
        private readonly Project _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXPersistedRunDataEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    
        /// <summary>
        /// Accesses the IsContinueRun property.
        /// </summary>
        public new bool IsContinueRun
        {
            // The new modifier hides the reader's get-only property. Assignment is possible only
            // through a reference typed as the writer, and reads still go through the reader's
            // cast.
            get
            {
                return base.IsContinueRun;
            }
            // Each assignment sends a single-entry dictionary in its own SetProperties call.
            // Setting several properties means several separate updates.
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("IsContinueRun", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the IsMultiConfig property.
        /// </summary>
        public new bool IsMultiConfig
        {
            get
            {
                return base.IsMultiConfig;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("IsMultiConfig", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the RunName property.
        /// </summary>
        public new string RunName
        {
            get
            {
                return base.RunName;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("RunName", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
