/*
 * Reads and writes the named properties of one kind of project data-model entity, a
 * "ModelDataObject", through a project interface that stores property values by entity reference
 * and name. The constructor accepts a reference only when its type string matches TypeString, and
 * each instance property then fetches its value from the project on every access, casting the raw
 * result to the declared type. No values are cached, so a property reflects whatever the project
 * holds at the moment of the read. The static Get helpers build a throwaway reader for a single
 * read, and the static Set helpers build a ModelDataObjectEntityWriter over a Project for a single
 * write, so callers need neither instance type.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// GeneratedCodeAttribute marks the class as tool-produced, which code-analysis tools use to
    /// treat it differently from hand-written code.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModelDataObjectEntityReader
    {
        /// <summary>
        /// The only entity type this reader accepts; the constructor compares references against it
        /// with ordinary case-sensitive string equality.
        /// </summary>
        public const string TypeString = @"ModelDataObject";
        /// <summary>
        /// The entity being read, fixed at construction; it is protected, so derived classes can
        /// pass it to their own lookups.
        /// </summary>
        protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
        /// <summary>
        /// Source of every property value; each getter calls GetProperty on it with _entity and a
        /// property name.
        /// </summary>
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Validates the entity type before storing anything, so an instance only ever exists for a
        /// ModelDataObject reference.
        /// </summary>
        public ModelDataObjectEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // For example, a reference whose Type is "Parameter" (or "modeldataobject", since case
            // matters) fails here. The resulting ArgumentException reads "Expected entity of type
            // ModelDataObject, got Parameter" and names the entityReference parameter.
            if(entityReference.Type != TypeString)
            {
                throw new global::System.ArgumentException("Expected entity of type ModelDataObject, got " + entityReference.Type, "entityReference");
            }
            // The project argument is stored without a null check, so a null project only surfaces
            // when a property is first read.
            this._entity = entityReference;
            this._project = project;
        }
        
        /// <summary>
        /// A C# cast to string passes a null through unchanged and throws InvalidCastException if
        /// the stored value is some other type; the other string properties below behave the same
        /// way.
        /// </summary>
        public string ID
        {
            get
            {
                return (string)_project.GetProperty(_entity, "ID");
            }
        }
        
        /// <summary>
        /// Typed as object, so the value comes back exactly as the project stored it, and the
        /// caller must know its real type before using it.
        /// </summary>
        public object SolveStatus
        {
            get
            {
                return (object)_project.GetProperty(_entity, "SolveStatus");
            }
        }
        
        public object Nature
        {
            get
            {
                return (object)_project.GetProperty(_entity, "Nature");
            }
        }
        
        /// <summary>
        /// Unboxing to bool requires the stored value to be a boxed bool. A missing (null) value
        /// throws NullReferenceException, and any other boxed type throws InvalidCastException;
        /// every bool property below shares this rule.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "Dirty");
            }
        }
        
        public string DXContextName
        {
            get
            {
                return (string)_project.GetProperty(_entity, "DXContextName");
            }
        }
        
        public bool HasParent
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "HasParent");
            }
        }
        
        public bool Edited
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "Edited");
            }
        }
        
        public string Caption
        {
            get
            {
                return (string)_project.GetProperty(_entity, "Caption");
            }
        }
        
        public string TimeStamp
        {
            get
            {
                return (string)_project.GetProperty(_entity, "TimeStamp");
            }
        }
        
        public bool PreserveDesignPoints
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "PreserveDesignPoints");
            }
        }
        
        public bool ExportDesignPoints
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "ExportDesignPoints");
            }
        }
        
        public bool RetainDesignPoints
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "RetainDesignPoints");
            }
        }
        
        public bool OptimizeUpdateOrder
        {
            get
            {
                return (bool)_project.GetProperty(_entity, "OptimizeUpdateOrder");
            }
        }
        
        /// <summary>
        /// Returns the reference held in this entity's DesignPointsStatus property rather than any
        /// data read through it; a caller wanting its contents must read it through the project
        /// separately.
        /// </summary>
        public global::Melmedex.Core.DataModel.DataReference DesignPointsStatus
        {
            get
            {
                return (global::Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "DesignPointsStatus");
            }
        }
        
        public string StateString
        {
            get
            {
                return (string)_project.GetProperty(_entity, "StateString");
            }
        }
        
        public string StateDetailsString
        {
            get
            {
                return (string)_project.GetProperty(_entity, "StateDetailsString");
            }
        }
        
        public string CannotRunReasonsString
        {
            get
            {
                return (string)_project.GetProperty(_entity, "CannotRunReasonsString");
            }
        }
        
        public string QuickHelpId
        {
            get
            {
                return (string)_project.GetProperty(_entity, "QuickHelpId");
            }
        }
        
        /// <summary>
        /// Unboxing demands an exact match. A boxed long 3 or a boxed short 3 throws
        /// InvalidCastException here even though both fit in an int, and a null throws
        /// NullReferenceException.
        /// </summary>
        public int NumberOfRetries
        {
            get
            {
                return (int)_project.GetProperty(_entity, "NumberOfRetries");
            }
        }
        
        /// <summary>
        /// Like SolveStatus and Nature, returned untyped; the cast to object is a no-op and cannot
        /// fail.
        /// </summary>
        public object RetryDelay
        {
            get
            {
                return (object)_project.GetProperty(_entity, "RetryDelay");
            }
        }
        
        /// <summary>
        /// Each call constructs a new reader, so the TypeString check runs on every static read and
        /// a wrong-typed reference throws ArgumentException before any property is fetched.
        /// </summary>
        public static string GetID(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).ID;
        }
        
        /// <summary>
        /// Unlike the getters, the setters take a Project rather than an IReadDataModel, and all of
        /// the writing, including any validation of the entity, is done by
        /// ModelDataObjectEntityWriter.
        /// </summary>
        public static void SetID(Melmedex.Core.DataModel.DataReference entity, string ID, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).ID = ID;
        }
        
        /// <summary>
        /// Returns the raw object, so the same type caveats as the SolveStatus property apply.
        /// </summary>
        public static object GetSolveStatus(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).SolveStatus;
        }
        
        public static void SetSolveStatus(Melmedex.Core.DataModel.DataReference entity, object SolveStatus, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).SolveStatus = SolveStatus;
        }
        
        /// <summary>
        /// Returns the raw object for Nature; no conversion is attempted.
        /// </summary>
        public static object GetNature(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).Nature;
        }
        
        public static void SetNature(Melmedex.Core.DataModel.DataReference entity, object Nature, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).Nature = Nature;
        }
        
        /// <summary>
        /// Inherits the bool unboxing rule, so a null or non-bool stored value throws rather than
        /// returning false.
        /// </summary>
        public static bool GetDirty(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).Dirty;
        }
        
        /// <summary>
        /// A new writer is built per call, so setting several properties this way creates one
        /// writer for each value.
        /// </summary>
        public static void SetDirty(Melmedex.Core.DataModel.DataReference entity, bool Dirty, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).Dirty = Dirty;
        }
        
        /// <summary>
        /// Returns null when the stored DXContextName is null, and throws only for a non-string
        /// value.
        /// </summary>
        public static string GetDXContextName(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).DXContextName;
        }
        
        public static void SetDXContextName(Melmedex.Core.DataModel.DataReference entity, string DXContextName, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).DXContextName = DXContextName;
        }

        /// <summary>
        /// Follows the same bool unboxing rule as Dirty.
        /// </summary>
        public static bool GetHasParent(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).HasParent;
        }
        
        public static void SetHasParent(Melmedex.Core.DataModel.DataReference entity, bool HasParent, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).HasParent = HasParent;
        }
        
        public static bool GetEdited(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).Edited;
        }
        
        public static void SetEdited(Melmedex.Core.DataModel.DataReference entity, bool Edited, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).Edited = Edited;
        }
        
        /// <summary>
        /// Returns whatever string is stored, null included.
        /// </summary>
        public static string GetCaption(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).Caption;
        }
        
        public static void SetCaption(Melmedex.Core.DataModel.DataReference entity, string Caption, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).Caption = Caption;
        }
        
        /// <summary>
        /// The timestamp is typed string, so it is returned as stored, with no parsing or date
        /// conversion.
        /// </summary>
        public static string GetTimeStamp(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).TimeStamp;
        }
        
        public static void SetTimeStamp(Melmedex.Core.DataModel.DataReference entity, string TimeStamp, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).TimeStamp = TimeStamp;
        }
        
        /// <summary>
        /// Like the other bool helpers, this relies on the project holding a boxed bool for this
        /// name.
        /// </summary>
        public static bool GetPreserveDesignPoints(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).PreserveDesignPoints;
        }
        
        public static void SetPreserveDesignPoints(Melmedex.Core.DataModel.DataReference entity, bool PreserveDesignPoints, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).PreserveDesignPoints = PreserveDesignPoints;
        }
        
        public static bool GetExportDesignPoints(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).ExportDesignPoints;
        }
        
        public static void SetExportDesignPoints(Melmedex.Core.DataModel.DataReference entity, bool ExportDesignPoints, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).ExportDesignPoints = ExportDesignPoints;
        }
        
        public static bool GetRetainDesignPoints(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).RetainDesignPoints;
        }
        
        public static void SetRetainDesignPoints(Melmedex.Core.DataModel.DataReference entity, bool RetainDesignPoints, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).RetainDesignPoints = RetainDesignPoints;
        }
        
        public static bool GetOptimizeUpdateOrder(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).OptimizeUpdateOrder;
        }
        
        public static void SetOptimizeUpdateOrder(Melmedex.Core.DataModel.DataReference entity, bool OptimizeUpdateOrder, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).OptimizeUpdateOrder = OptimizeUpdateOrder;
        }
        
        /// <summary>
        /// Hands back the status reference itself; the reference can then be given to other project
        /// calls.
        /// </summary>
        public static global::Melmedex.Core.DataModel.DataReference GetDesignPointsStatus(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).DesignPointsStatus;
        }
        
        /// <summary>
        /// Stores a DataReference supplied by the caller; this helper performs no check on its
        /// target's type.
        /// </summary>
        public static void SetDesignPointsStatus(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference DesignPointsStatus, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).DesignPointsStatus = DesignPointsStatus;
        }
        
        /// <summary>
        /// StateString, StateDetailsString and CannotRunReasonsString are all passed through as
        /// plain strings with no formatting.
        /// </summary>
        public static string GetStateString(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).StateString;
        }
        
        public static void SetStateString(Melmedex.Core.DataModel.DataReference entity, string StateString, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).StateString = StateString;
        }
        
        public static string GetStateDetailsString(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).StateDetailsString;
        }
        
        public static void SetStateDetailsString(Melmedex.Core.DataModel.DataReference entity, string StateDetailsString, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).StateDetailsString = StateDetailsString;
        }
        
        public static string GetCannotRunReasonsString(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).CannotRunReasonsString;
        }
        
        public static void SetCannotRunReasonsString(Melmedex.Core.DataModel.DataReference entity, string CannotRunReasonsString, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).CannotRunReasonsString = CannotRunReasonsString;
        }
        
        /// <summary>
        /// Returns the stored help identifier string unchanged.
        /// </summary>
        public static string GetQuickHelpId(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).QuickHelpId;
        }
        
        public static void SetQuickHelpId(Melmedex.Core.DataModel.DataReference entity, string QuickHelpId, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).QuickHelpId = QuickHelpId;
        }
        
        /// <summary>
        /// Succeeds only when the stored value is a boxed int, as traced for the NumberOfRetries
        /// property.
        /// </summary>
        public static int GetNumberOfRetries(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).NumberOfRetries;
        }
        
        /// <summary>
        /// Takes an int, so a write made this way puts a value of the type that the NumberOfRetries
        /// getter unboxes.
        /// </summary>
        public static void SetNumberOfRetries(Melmedex.Core.DataModel.DataReference entity, int NumberOfRetries, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).NumberOfRetries = NumberOfRetries;
        }
        
        /// <summary>
        /// The delay comes back as an untyped object, so any unit or numeric type is left to the
        /// caller.
        /// </summary>
        public static object GetRetryDelay(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            return new ModelDataObjectEntityReader(entity, project).RetryDelay;
        }
        
        /// <summary>
        /// Accepts any object for RetryDelay; the getters place no type requirement on it either.
        /// </summary>
        public static void SetRetryDelay(Melmedex.Core.DataModel.DataReference entity, object RetryDelay, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {
            new ModelDataObjectEntityWriter(entity, project).RetryDelay = RetryDelay;
        }
    }
}
