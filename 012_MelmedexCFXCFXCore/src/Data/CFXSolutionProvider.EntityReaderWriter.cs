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
    public class CFXSolutionProviderEntityReader
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string TypeString = "CFXSolutionProvider";
    
        /// <summary>
        /// The corresponding entity.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSolutionProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // This is an exact, case-sensitive type match. A reference of another type throws
            // before any field is assigned.
            if (entityReference.Type != TypeString)
            {
                // The message names the identifier, not the mismatched type.
                throw new ArgumentException("Expected entity of type CFXSolutionProvider, got " + entityReference.Type, "entityReference");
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
                // ResultsFile, CFXResultsFile and MAPDLResultsFile are three separate keys, each
                // read on its own. A stored value of another type throws InvalidCastException.
                return (DataReference)_project.GetProperty(_entity, "ResultsFile");
            }
        }
        /// <summary>
        /// Accesses the MResLoadOption property.
        /// </summary>
        public string MResLoadOption
        {
            get
            {
                // A stored null comes back as null. A value that is not a string throws
                // InvalidCastException.
                return (string)_project.GetProperty(_entity, "MResLoadOption");
            }
        }
        /// <summary>
        /// Accesses the CFXResultsFile property.
        /// </summary>
        public DataReference CFXResultsFile
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "CFXResultsFile");
            }
        }
        /// <summary>
        /// Accesses the AuxiliaryFiles property.
        /// </summary>
        public DataReferenceSet AuxiliaryFiles
        {
            get
            {
                // This returns the stored set object. A value of another type throws
                // InvalidCastException.
                return (DataReferenceSet)_project.GetProperty(_entity, "AuxiliaryFiles");
            }
        }
        /// <summary>
        /// Accesses the MAPDLResultsFile property.
        /// </summary>
        public DataReference MAPDLResultsFile
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "MAPDLResultsFile");
            }
        }
        /// <summary>
        /// Gets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static DataReference GetResultsFile(DataReference entity, IReadDataModel project)
        {
            // Every static helper builds a new reader or writer, so the type check runs on each
            // call.
            return new CFXSolutionProviderEntityReader(entity, project).ResultsFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static void SetResultsFile(DataReference entity, DataReference ResultsFile, Project project)
        {
            // Setting requires a Project rather than an IReadDataModel because the writer
            // constructor demands one.
            new CFXSolutionProviderEntityWriter(entity, project).ResultsFile = ResultsFile;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static string GetMResLoadOption(DataReference entity, IReadDataModel project)
        {
            return new CFXSolutionProviderEntityReader(entity, project).MResLoadOption;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static void SetMResLoadOption(DataReference entity, string MResLoadOption, Project project)
        {
            new CFXSolutionProviderEntityWriter(entity, project).MResLoadOption = MResLoadOption;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static DataReference GetCFXResultsFile(DataReference entity, IReadDataModel project)
        {
            return new CFXSolutionProviderEntityReader(entity, project).CFXResultsFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static void SetCFXResultsFile(DataReference entity, DataReference CFXResultsFile, Project project)
        {
            new CFXSolutionProviderEntityWriter(entity, project).CFXResultsFile = CFXResultsFile;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static DataReferenceSet GetAuxiliaryFiles(DataReference entity, IReadDataModel project)
        {
            return new CFXSolutionProviderEntityReader(entity, project).AuxiliaryFiles;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static void SetAuxiliaryFiles(DataReference entity, DataReferenceSet AuxiliaryFiles, Project project)
        {
            // This passes the caller's set object to the writer, which stores it under the
            // "AuxiliaryFiles" key.
            new CFXSolutionProviderEntityWriter(entity, project).AuxiliaryFiles = AuxiliaryFiles;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static DataReference GetMAPDLResultsFile(DataReference entity, IReadDataModel project)
        {
            return new CFXSolutionProviderEntityReader(entity, project).MAPDLResultsFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolutionProvider entity.
        /// </summary>
        public static void SetMAPDLResultsFile(DataReference entity, DataReference MAPDLResultsFile, Project project)
        {
            new CFXSolutionProviderEntityWriter(entity, project).MAPDLResultsFile = MAPDLResultsFile;
        }
    
    }
    
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSolutionProviderEntityWriter : CFXSolutionProviderEntityReader 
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
        public CFXSolutionProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    
        /// <summary>
        /// Accesses the ResultsFile property.
        /// </summary>
        public new DataReference ResultsFile
        {
            // The new modifier hides the reader's get-only property. The setter is reachable only
            // through a writer-typed reference.
            get
            {
                return base.ResultsFile;
            }
            // Only the "ResultsFile" key is sent. The CFX and MAPDL results files are updated only
            // by their own setters.
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ResultsFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the MResLoadOption property.
        /// </summary>
        public new string MResLoadOption
        {
            get
            {
                return base.MResLoadOption;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MResLoadOption", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the CFXResultsFile property.
        /// </summary>
        public new DataReference CFXResultsFile
        {
            get
            {
                return base.CFXResultsFile;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("CFXResultsFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the AuxiliaryFiles property.
        /// </summary>
        public new DataReferenceSet AuxiliaryFiles
        {
            get
            {
                return base.AuxiliaryFiles;
            }
            set
            {
                // Each setter sends a single-entry dictionary in its own SetProperties call.
                // Updating several file properties means several separate updates.
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("AuxiliaryFiles", value);
                _project.SetProperties(_entity, properties);
            }
        }
        /// <summary>
        /// Accesses the MAPDLResultsFile property.
        /// </summary>
        public new DataReference MAPDLResultsFile
        {
            get
            {
                return base.MAPDLResultsFile;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MAPDLResultsFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
