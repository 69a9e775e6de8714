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
    public class CFXSetupSourceEntityReader
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string TypeString = "CFXSetupSource";
    
        /// <summary>
        /// The corresponding entity.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSetupSourceEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // This is an exact, case-sensitive type match. On mismatch the constructor throws
            // before any field is assigned.
            if (entityReference.Type != TypeString)
            {
                // The message reports the identifier, not the rejected type.
                throw new ArgumentException("Expected entity of type CFXSetupSource, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        /// <summary>
        /// Accesses the DEFFileTimeStamp property.
        /// </summary>
        public object DEFFileTimeStamp
        {
            get
            {
                // There is no cast. Whatever object is stored, including null, is returned as is,
                // so callers must check its runtime type themselves.
                return _project.GetProperty(_entity, "DEFFileTimeStamp");
            }
        }
        /// <summary>
        /// Accesses the CachedMELMEDEXInputFile property.
        /// </summary>
        public DataReference CachedMELMEDEXInputFile
        {
            get
            {
                // A stored value of any other type throws InvalidCastException.
                return (DataReference)_project.GetProperty(_entity, "CachedMELMEDEXInputFile");
            }
        }
        /// <summary>
        /// Gets the specified properties for a CFXSetupSource entity.
        /// </summary>
        public static object GetDEFFileTimeStamp(DataReference entity, IReadDataModel project)
        {
            return new CFXSetupSourceEntityReader(entity, project).DEFFileTimeStamp;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSetupSource entity.
        /// </summary>
        public static void SetDEFFileTimeStamp(DataReference entity, object DEFFileTimeStamp, Project project)
        {
            // This accepts any object, so nothing here constrains what is stored as the time
            // stamp.
            new CFXSetupSourceEntityWriter(entity, project).DEFFileTimeStamp = DEFFileTimeStamp;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSetupSource entity.
        /// </summary>
        public static DataReference GetCachedMELMEDEXInputFile(DataReference entity, IReadDataModel project)
        {
            return new CFXSetupSourceEntityReader(entity, project).CachedMELMEDEXInputFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSetupSource entity.
        /// </summary>
        public static void SetCachedMELMEDEXInputFile(DataReference entity, DataReference CachedMELMEDEXInputFile, Project project)
        {
            new CFXSetupSourceEntityWriter(entity, project).CachedMELMEDEXInputFile = CachedMELMEDEXInputFile;
        }
    
    }
    
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSetupSourceEntityWriter : CFXSetupSourceEntityReader 
    {
        /// <summary>
        /// This refers to the same object as the base's project, held as Project so the setters can
        /// call SetProperties.
        /// </summary>
        private readonly Project _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSetupSourceEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    
        /// <summary>
        /// Accesses the DEFFileTimeStamp property.
        /// </summary>
        public new object DEFFileTimeStamp
        {
            // The new modifier hides the reader's get-only property. Assignment works only through
            // a writer-typed reference.
            get
            {
                return base.DEFFileTimeStamp;
            }
            set
            {
                // Each setter sends one key in its own SetProperties call. The time stamp and the
                // cached input file are never written together.
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("DEFFileTimeStamp", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the CachedMELMEDEXInputFile property.
        /// </summary>
        public new DataReference CachedMELMEDEXInputFile
        {
            get
            {
                return base.CachedMELMEDEXInputFile;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CachedMELMEDEXInputFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
