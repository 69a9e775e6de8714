using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    ///  Generated class.
    ///  </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXSolverRunEntityReader
    {
        /// <summary>
        /// The entity type.
        /// </summary>
        public const string TypeString = "CFXSolverRun";
    
        /// <summary>
        /// The corresponding entity.
        /// </summary>
        protected readonly DataReference _entity;
        /// <summary>
        /// This is read-only access. The static setters below go through CFXSolverRunEntityWriter,
        /// which takes a Project.
        /// </summary>
        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Stores the specified entity and saves a reference to the
        /// project.
        /// </summary>
        public CFXSolverRunEntityReader(DataReference entityReference, IReadDataModel project)
        {
            // This is an exact, case-sensitive match. "ResultsFile" is also a key on other entity
            // types, but this reader accepts only CFXSolverRun references.
            if (entityReference.Type != TypeString)
            {
                // The message shows the identifier, not the type that was rejected.
                throw new ArgumentException("Expected entity of type CFXSolverRun, got " + entityReference.Type, "entityReference");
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
                // ResultsFile and BakResultsFile are separate keys read independently. A stored
                // value of another type throws InvalidCastException.
                return (DataReference)_project.GetProperty(_entity, "ResultsFile");
            }
        }
        /// <summary>
        /// Accesses the OutFile property.
        /// </summary>
        public DataReference OutFile
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "OutFile");
            }
        }
        /// <summary>
        /// Accesses the ExtendedFiles property.
        /// </summary>
        public DataReferenceSet ExtendedFiles
        {
            get
            {
                // This returns the stored set as is. A value of another type throws
                // InvalidCastException.
                return (DataReferenceSet)_project.GetProperty(_entity, "ExtendedFiles");
            }
        }
        /// <summary>
        /// Accesses the MELMEDEXFile property.
        /// </summary>
        public DataReference MELMEDEXFile
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "MELMEDEXFile");
            }
        }
        /// <summary>
        /// Accesses the MELMEDEXRestartDB property.
        /// </summary>
        public DataReference MELMEDEXRestartDB
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "MELMEDEXRestartDB");
            }
        }
        /// <summary>
        /// Accesses the BakResultsFile property.
        /// </summary>
        public DataReference BakResultsFile
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "BakResultsFile");
            }
        }
        /// <summary>
        /// Accesses the Imported property.
        /// </summary>
        public bool Imported
        {
            get
            {
                // This is an unboxing cast. A stored null throws NullReferenceException and a
                // non-bool value throws InvalidCastException.
                return (bool)_project.GetProperty(_entity, "Imported");
            }
        }
        /// <summary>
        /// Gets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static DataReference GetResultsFile(DataReference entity, IReadDataModel project)
        {
            // Every static helper builds a new reader or writer, so the type check runs on each
            // call.
            return new CFXSolverRunEntityReader(entity, project).ResultsFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static void SetResultsFile(DataReference entity, DataReference ResultsFile, Project project)
        {
            // Setting requires a Project rather than an IReadDataModel, since the writer is built
            // from one.
            new CFXSolverRunEntityWriter(entity, project).ResultsFile = ResultsFile;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static DataReference GetOutFile(DataReference entity, IReadDataModel project)
        {
            return new CFXSolverRunEntityReader(entity, project).OutFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static void SetOutFile(DataReference entity, DataReference OutFile, Project project)
        {
            new CFXSolverRunEntityWriter(entity, project).OutFile = OutFile;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static DataReferenceSet GetExtendedFiles(DataReference entity, IReadDataModel project)
        {
            return new CFXSolverRunEntityReader(entity, project).ExtendedFiles;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static void SetExtendedFiles(DataReference entity, DataReferenceSet ExtendedFiles, Project project)
        {
            new CFXSolverRunEntityWriter(entity, project).ExtendedFiles = ExtendedFiles;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static DataReference GetMELMEDEXFile(DataReference entity, IReadDataModel project)
        {
            return new CFXSolverRunEntityReader(entity, project).MELMEDEXFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static void SetMELMEDEXFile(DataReference entity, DataReference MELMEDEXFile, Project project)
        {
            new CFXSolverRunEntityWriter(entity, project).MELMEDEXFile = MELMEDEXFile;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static DataReference GetMELMEDEXRestartDB(DataReference entity, IReadDataModel project)
        {
            return new CFXSolverRunEntityReader(entity, project).MELMEDEXRestartDB;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static void SetMELMEDEXRestartDB(DataReference entity, DataReference MELMEDEXRestartDB, Project project)
        {
            new CFXSolverRunEntityWriter(entity, project).MELMEDEXRestartDB = MELMEDEXRestartDB;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static DataReference GetBakResultsFile(DataReference entity, IReadDataModel project)
        {
            return new CFXSolverRunEntityReader(entity, project).BakResultsFile;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static void SetBakResultsFile(DataReference entity, DataReference BakResultsFile, Project project)
        {
            new CFXSolverRunEntityWriter(entity, project).BakResultsFile = BakResultsFile;
        }
    
        /// <summary>
        /// Gets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static bool GetImported(DataReference entity, IReadDataModel project)
        {
            return new CFXSolverRunEntityReader(entity, project).Imported;
        }
    
        /// <summary>
        /// Sets the specified properties for a CFXSolverRun entity.
        /// </summary>
        public static void SetImported(DataReference entity, bool Imported, Project project)
        {
            // This writes only the "Imported" key. The file properties are unaffected by this
            // call.
            new CFXSolverRunEntityWriter(entity, project).Imported = Imported;
        }
    
    }
}
