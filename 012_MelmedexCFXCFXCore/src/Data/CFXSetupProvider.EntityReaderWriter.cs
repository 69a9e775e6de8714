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
    public class CFXSetupProviderEntityReader
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string TypeString = "CFXSetupProvider";
    
        /// <summary>
        /// The corresponding entity.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSetupProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // This is an exact, case-sensitive match. A reference of another type throws before
            // any field is assigned.
            if (entityReference.Type != TypeString)
            {
                // The message shows the entity's identifier, not the type that was rejected.
                throw new ArgumentException("Expected entity of type CFXSetupProvider, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        /// <summary>
        /// Accesses the CFXSolverInputFile property.
        /// </summary>
        public DataReference CFXSolverInputFile
        {
            get
            {
                // A stored value that is not a DataReference throws InvalidCastException here.
                return (DataReference)_project.GetProperty(_entity, "CFXSolverInputFile");
            }
        }
        /// <summary>
        /// Accesses the MAPDLSolverInputFile property.
        /// </summary>
        public DataReference MAPDLSolverInputFile
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "MAPDLSolverInputFile");
            }
        }
        /// <summary>
        /// Gets the specified properties for a CFXSetupProvider entity.
        /// </summary>
        public static DataReference GetCFXSolverInputFile(DataReference entity, IReadDataModel project)
        {
            // A new reader is built per call, so passing the wrong entity type throws on every
            // get.
            return new CFXSetupProviderEntityReader(entity, project).CFXSolverInputFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSetupProvider entity.
        /// </summary>
        public static void SetCFXSolverInputFile(DataReference entity, DataReference CFXSolverInputFile, Project project)
        {
            // Setting requires a Project, since the writer constructor demands one.
            new CFXSetupProviderEntityWriter(entity, project).CFXSolverInputFile = CFXSolverInputFile;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSetupProvider entity.
        /// </summary>
        public static DataReference GetMAPDLSolverInputFile(DataReference entity, IReadDataModel project)
        {
            return new CFXSetupProviderEntityReader(entity, project).MAPDLSolverInputFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSetupProvider entity.
        /// </summary>
        public static void SetMAPDLSolverInputFile(DataReference entity, DataReference MAPDLSolverInputFile, Project project)
        {
            new CFXSetupProviderEntityWriter(entity, project).MAPDLSolverInputFile = MAPDLSolverInputFile;
        }
    
    }
    
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSetupProviderEntityWriter : CFXSetupProviderEntityReader 
    {
        /// <summary>
        /// This refers to the same object the base keeps as IReadDataModel. It is held here as
        /// Project so the setters can write.
        /// </summary>
        private readonly Project _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSetupProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    
        /// <summary>
        /// Accesses the CFXSolverInputFile property.
        /// </summary>
        public new DataReference CFXSolverInputFile
        {
            // The new modifier hides the reader's get-only property, so the setter is usable only
            // through a writer-typed reference.
            get
            {
                return base.CFXSolverInputFile;
            }
            // Only this one key is sent. The MAPDL input file property is written by a separate
            // call.
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CFXSolverInputFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the MAPDLSolverInputFile property.
        /// </summary>
        public new DataReference MAPDLSolverInputFile
        {
            get
            {
                return base.MAPDLSolverInputFile;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MAPDLSolverInputFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
