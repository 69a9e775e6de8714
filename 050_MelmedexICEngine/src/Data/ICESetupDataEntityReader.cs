/*
 * Gives typed read access to the properties of one project entity whose type string is
 * "ICESetupData", plus static one-line get and set helpers. The constructor checks the entity's
 * type and keeps the reference and the read model. Every property getter then asks that model for
 * one named property on each access and casts the returned object to the property's type. The two
 * object-typed getters skip the cast. Nothing is cached, so two reads of the same property can
 * differ if the model changed in between. Each static Get helper builds a fresh reader and reads
 * one property. Each static Set helper builds an ICESetupDataEntityWriter over a Project and
 * assigns one property through it.
 */
namespace Melmedex.ICEngine.Data
{
    using System;
    using System.Windows;
    using System.Collections.Generic;
    using Melmedex.Core.Units;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// An instance holds only the entity reference and the model, so it is cheap to create; the
    /// static helpers rely on that by building one per call. The class is not sealed and _entity is
    /// protected, so a derived reader can add getters over the same entity.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESetupDataEntityReader
    {
        /// <summary>
        /// Compared with entityReference.Type using C# string inequality, which is ordinal and
        /// case-sensitive, so a reference typed "icesetupdata" is rejected. Being a public const,
        /// its value is copied into calling assemblies at build time, so changing it means
        /// rebuilding them too.
        /// </summary>
        public const string TypeString = "ICESetupData";
        /// <summary>
        /// Assigned once in the constructor after the type check, and passed as the first argument
        /// of every GetProperty call in this class.
        /// </summary>
        protected readonly DataReference _entity;
        /// <summary>
        /// Resolves every property read. The constructor does not null-check it, so a null model is
        /// only detected at the first property access, as a NullReferenceException, not when the
        /// reader is built.
        /// </summary>
        readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        /// <summary>
        /// Accepts any IReadDataModel for reading, whereas the Set helpers further down require a
        /// concrete Project because they go through the writer type.
        /// </summary>
        public ICESetupDataEntityReader(DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            // Rejects a reference of another type before anything is stored, so a constructed
            // reader always points at an ICESetupData entity. For example, a Type of "X" gives the
            // message "Expected entity of type ICESetupData, got X" with parameter name
            // entityReference. A null Type also fails this test, and the message ends after "got
            // ".
            if (entityReference.Type != TypeString)
            { throw new ArgumentException("Expected entity of type ICESetupData, got " + entityReference.Type, "entityReference"); }
            _entity = entityReference;
            // The model is stored as given. There is no snapshot, so later reads see whatever the
            // model returns at that moment.
            _project = project;
        }
        /// <summary>
        /// Every getter below follows the same path: one GetProperty call with the entity and a
        /// literal key, then a cast. The string key, not the C# property name, selects the stored
        /// value. Renaming a property leaves reads unchanged, but editing its key string reads a
        /// different property.
        /// </summary>
        public string CrankAngleSelector
        {
            get
            {
        		// A (string) cast on object performs no conversion. A null value comes back as
        		// null, and a stored non-string, such as a boxed 5, throws InvalidCastException
        		// instead of becoming "5".
        		var result = (string)(_project.GetProperty(_entity,"CrankAngleSelector"));
                return result;
            }
        }
        /// <summary>
        /// Follows the same string rules as CrankAngleSelector, so a null stored value reaches the
        /// caller as null, and calling a string member on it throws NullReferenceException.
        /// </summary>
        public string SolverSettingEditor
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"SolverSettingEditor"));
                return result;
            }
        }
        /// <summary>
        /// Read under its own key, separate from SolverSettingEditor, so the two values can differ.
        /// Reading one never falls back to the other.
        /// </summary>
        public string SolverSettingEditorForte
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"SolverSettingEditorForte"));
                return result;
            }
        }
        /// <summary>
        /// The cast needs an object whose runtime type is List&lt;double&gt; or derives from it. A
        /// double[] or a List&lt;float&gt; holding the same numbers throws InvalidCastException,
        /// because generic list types do not convert between element types.
        /// </summary>
        public List<double> SetSolverProperies
        {
            get
            {
        		// The list the model hands back is returned directly, with no copy made here.
        		// Whether the caller's changes to it reach the model is decided by GetProperty,
        		// not by this getter.
        		var result = (List<double>)(_project.GetProperty(_entity,"SetSolverProperies"));
                return result;
            }
        }
        /// <summary>
        /// The stored object must be a Dictionary&lt;string,string&gt;. A
        /// Dictionary&lt;string,object&gt; whose values all happen to be strings still fails the
        /// cast with InvalidCastException.
        /// </summary>
        public Dictionary<string,string> BoundaryConditions
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"BoundaryConditions"));
                return result;
            }
        }
        /// <summary>
        /// Read under "MonitorSettings", a different key from MonitorSettingsForte further down.
        /// The two are read independently, and nothing here keeps them in step.
        /// </summary>
        public Dictionary<string,string> MonitorSettings
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"MonitorSettings"));
                return result;
            }
        }
        /// <summary>
        /// A null stored value returns null, so code that iterates the result needs a null check;
        /// an empty list simply iterates zero times.
        /// </summary>
        public List<string> PatchSettings
        {
            get
            {
        		var result = (List<string>)(_project.GetProperty(_entity,"PatchSettings"));
                return result;
            }
        }
        /// <summary>
        /// Read under "SpeciesModelSettings", which is a different key from the "SpciesData" getter
        /// below. Data stored under one is not visible through the other.
        /// </summary>
        public Dictionary<string,string> SpeciesModelSettings
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"SpeciesModelSettings"));
                return result;
            }
        }
        /// <summary>
        /// The key is the literal "SpciesData" as written. Code that stores this data must use the
        /// same literal, since the key passed here is the only link to the stored value.
        /// </summary>
        public Dictionary<string,string> SpciesData
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"SpciesData"));
                return result;
            }
        }
        /// <summary>
        /// The cast keeps the stored dictionary object as it is, including its key comparer.
        /// Whether "Plane" and "plane" are the same key therefore depends on how the dictionary was
        /// created, not on this getter.
        /// </summary>
        public Dictionary<string,string> PostPlaneImages
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"PostPlaneImages"));
                return result;
            }
        }
        /// <summary>
        /// Counterpart of InjectionSettingsForte, but kept under a separate key. The two
        /// dictionaries are never merged or compared here.
        /// </summary>
        public Dictionary<string,string> Injections
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"Injections"));
                return result;
            }
        }
        /// <summary>
        /// Reads only the "Sparks" key; SparkSettingsForte is a separate property with its own key.
        /// </summary>
        public Dictionary<string,string> Sparks
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"Sparks"));
                return result;
            }
        }
        /// <summary>
        /// A dictionary here, whereas BasicSettingsForte is a single string, so code that moves
        /// settings between the two must convert the shape itself.
        /// </summary>
        public Dictionary<string,string> BasicSettings
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"BasicSettings"));
                return result;
            }
        }
        /// <summary>
        /// Distinct from InitSettingsForte and from AdditionalQuanities. Each of these is read from
        /// its own key with its own cast.
        /// </summary>
        public Dictionary<string,string> InitSettings
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"InitSettings"));
                return result;
            }
        }
        /// <summary>
        /// The key is the literal "AdditionalQuanities". A lookup under any other spelling reads a
        /// different property.
        /// </summary>
        public Dictionary<string,string> AdditionalQuanities
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"AdditionalQuanities"));
                return result;
            }
        }
        /// <summary>
        /// The (bool) cast unboxes, so a null stored value throws NullReferenceException and a
        /// boxed string "true" throws InvalidCastException. A null value does not read as false.
        /// </summary>
        public bool BCSaveFlag
        {
            get
            {
        		var result = (bool)(_project.GetProperty(_entity,"BCSaveFlag"));
                return result;
            }
        }
        /// <summary>
        /// Profiles, TransientTableFileNames and ProfileFileNames are three separate lists. Nothing
        /// here checks that they have equal counts or matching order, so pairing them by index is
        /// the caller's responsibility.
        /// </summary>
        public List<string> Profiles
        {
            get
            {
        		var result = (List<string>)(_project.GetProperty(_entity,"Profiles"));
                return result;
            }
        }
        /// <summary>
        /// A List&lt;string&gt; cast with the same null and type rules as Profiles; an empty list
        /// is returned as empty, not as null.
        /// </summary>
        public List<string> TransientTableFileNames
        {
            get
            {
        		var result = (List<string>)(_project.GetProperty(_entity,"TransientTableFileNames"));
                return result;
            }
        }
        /// <summary>
        /// Returns file names as stored. The getter does not touch the file system, so a name here
        /// need not refer to a file that exists.
        /// </summary>
        public List<string> ProfileFileNames
        {
            get
            {
        		var result = (List<string>)(_project.GetProperty(_entity,"ProfileFileNames"));
                return result;
            }
        }
        /// <summary>
        /// The outer cast checks only the dictionary type. Each inner List&lt;double&gt; comes back
        /// as the dictionary holds it, including any null value stored under a key.
        /// </summary>
        public Dictionary<string,List<double>> ProfileData
        {
            get
            {
        		var result = (Dictionary<string,List<double>>)(_project.GetProperty(_entity,"ProfileData"));
                return result;
            }
        }
        /// <summary>
        /// Same exact-type rule as the other Dictionary&lt;string,string&gt; getters; any other
        /// generic dictionary type throws InvalidCastException.
        /// </summary>
        public Dictionary<string,string> SolutionControl
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"SolutionControl"));
                return result;
            }
        }
        /// <summary>
        /// Unboxed on every access, with a fresh model read each time, so the flag read before and
        /// after a write through the Project can differ.
        /// </summary>
        public bool FlagTimestepChanged
        {
            get
            {
        		var result = (bool)(_project.GetProperty(_entity,"FlagTimestepChanged"));
                return result;
            }
        }
        /// <summary>
        /// Follows the same unboxing rules as FlagTimestepChanged: the stored object must be a
        /// boxed bool, and null throws NullReferenceException.
        /// </summary>
        public bool FlagEqnChanged
        {
            get
            {
        		var result = (bool)(_project.GetProperty(_entity,"FlagEqnChanged"));
                return result;
            }
        }
        /// <summary>
        /// Needs exactly Dictionary&lt;string,List&lt;double&gt;&gt;; a
        /// Dictionary&lt;string,double[]&gt; fails the cast even though it holds the same numbers.
        /// </summary>
        public Dictionary<string,List<double>> TimeStepEvents
        {
            get
            {
        		var result = (Dictionary<string,List<double>>)(_project.GetProperty(_entity,"TimeStepEvents"));
                return result;
            }
        }
        /// <summary>
        /// Follows the same exact-type cast and null pass-through rules as the other
        /// string-to-string dictionaries.
        /// </summary>
        public Dictionary<string,string> IsoSurfaces
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"IsoSurfaces"));
                return result;
            }
        }
        /// <summary>
        /// SelectedCrankAngles and UnUsedCrankAngles come from separate keys. Nothing here stops
        /// one angle from appearing in both lists, or in neither.
        /// </summary>
        public List<double> SelectedCrankAngles
        {
            get
            {
        		var result = (List<double>)(_project.GetProperty(_entity,"SelectedCrankAngles"));
                return result;
            }
        }
        /// <summary>
        /// A List&lt;double&gt; cast; an int list with the same values throws InvalidCastException
        /// rather than widening.
        /// </summary>
        public List<double> UnUsedCrankAngles
        {
            get
            {
        		var result = (List<double>)(_project.GetProperty(_entity,"UnUsedCrankAngles"));
                return result;
            }
        }
        /// <summary>
        /// Keyed by double, so a lookup needs the identical value. An entry stored under 30.0 is
        /// found with 30.0 but not with 29.999999999, and a computed angle may miss an entry for
        /// that reason.
        /// </summary>
        public Dictionary<double,string> CADescription
        {
            get
            {
        		var result = (Dictionary<double,string>)(_project.GetProperty(_entity,"CADescription"));
                return result;
            }
        }
        /// <summary>
        /// The CA maps are separate dictionaries keyed by double angles. Nothing here aligns their
        /// key sets, so an angle present in one may be absent from another.
        /// </summary>
        public Dictionary<double,string> CAMeshStatus
        {
            get
            {
        		var result = (Dictionary<double,string>)(_project.GetProperty(_entity,"CAMeshStatus"));
                return result;
            }
        }
        /// <summary>
        /// Both keys and values are double, and the values are returned exactly as stored, with no
        /// range check on them.
        /// </summary>
        public Dictionary<double,double> CASkewness
        {
            get
            {
        		var result = (Dictionary<double,double>)(_project.GetProperty(_entity,"CASkewness"));
                return result;
            }
        }
        /// <summary>
        /// Values are doubles even though they count elements, so 1200000 comes back as 1200000.0.
        /// A caller needing an int must convert it explicitly.
        /// </summary>
        public Dictionary<double,double> CANumElements
        {
            get
            {
        		var result = (Dictionary<double,double>)(_project.GetProperty(_entity,"CANumElements"));
                return result;
            }
        }
        /// <summary>
        /// The int values unbox from the dictionary itself, so no per-value cast happens here. Only
        /// the outer Dictionary&lt;double,int&gt; type is checked.
        /// </summary>
        public Dictionary<double,int> CAModelId
        {
            get
            {
        		var result = (Dictionary<double,int>)(_project.GetProperty(_entity,"CAModelId"));
                return result;
            }
        }
        /// <summary>
        /// Returns the stored angle-to-file map unchanged. No path in it is checked against the
        /// file system.
        /// </summary>
        public Dictionary<double,string> CAMeshFile
        {
            get
            {
        		var result = (Dictionary<double,string>)(_project.GetProperty(_entity,"CAMeshFile"));
                return result;
            }
        }
        /// <summary>
        /// Unboxing requires a boxed double exactly. A boxed int 90 throws InvalidCastException,
        /// while a boxed 90.0 returns 90.0; null throws NullReferenceException.
        /// </summary>
        public double DefaultAngle
        {
            get
            {
        		var result = (double)(_project.GetProperty(_entity,"DefaultAngle"));
                return result;
            }
        }
        /// <summary>
        /// Keyed by the same kind of double angles as the other CA maps, with the same
        /// exact-equality lookup rule.
        /// </summary>
        public Dictionary<double,string> CAMeshSettings
        {
            get
            {
        		var result = (Dictionary<double,string>)(_project.GetProperty(_entity,"CAMeshSettings"));
                return result;
            }
        }
        /// <summary>
        /// Holds one string per angle. Any structure inside those strings is not parsed or checked
        /// here.
        /// </summary>
        public Dictionary<double,string> CAMeshZoneList
        {
            get
            {
        		var result = (Dictionary<double,string>)(_project.GetProperty(_entity,"CAMeshZoneList"));
                return result;
            }
        }
        /// <summary>
        /// The last of the angle-keyed maps; it follows the same cast and exact-key rules as
        /// CAMeshSettings.
        /// </summary>
        public Dictionary<double,string> CAMeshTopoType
        {
            get
            {
        		var result = (Dictionary<double,string>)(_project.GetProperty(_entity,"CAMeshTopoType"));
                return result;
            }
        }
        /// <summary>
        /// Cast to DataReference; a stored value of another type throws InvalidCastException.
        /// Unlike the constructor's argument, the result is not checked against TypeString, so it
        /// may refer to an entity of any type.
        /// </summary>
        public DataReference PairSystem
        {
            get
            {
        		var result = (DataReference)(_project.GetProperty(_entity,"PairSystem"));
                return result;
            }
        }
        /// <summary>
        /// Unboxing needs a boxed int exactly, so a boxed long or short throws
        /// InvalidCastException. Any int value is returned unchanged, with no range check here.
        /// </summary>
        public int KeyGridSytemType
        {
            get
            {
        		var result = (int)(_project.GetProperty(_entity,"KeyGridSytemType"));
                return result;
            }
        }
        /// <summary>
        /// Follows the bool unboxing rules of BCSaveFlag: null throws, and only a boxed bool
        /// succeeds.
        /// </summary>
        public bool IsDuplicateSystem
        {
            get
            {
        		var result = (bool)(_project.GetProperty(_entity,"IsDuplicateSystem"));
                return result;
            }
        }
        /// <summary>
        /// A single string, unlike the dictionary-shaped BasicSettings; it follows the same null
        /// and non-string rules as CrankAngleSelector.
        /// </summary>
        public string BasicSettingsForte
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"BasicSettingsForte"));
                return result;
            }
        }
        /// <summary>
        /// The Forte dictionaries from here to InitSettingsForte each use their own key and the
        /// exact Dictionary&lt;string,string&gt; cast.
        /// </summary>
        public Dictionary<string,string> BoundaryConditionsForte
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"BoundaryConditionsForte"));
                return result;
            }
        }
        /// <summary>
        /// Independent of MonitorSettings. A value written to one key is not reflected in the other
        /// by this class.
        /// </summary>
        public Dictionary<string,string> MonitorSettingsForte
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"MonitorSettingsForte"));
                return result;
            }
        }
        /// <summary>
        /// Same cast rule as Injections, but read from a different key.
        /// </summary>
        public Dictionary<string,string> InjectionSettingsForte
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"InjectionSettingsForte"));
                return result;
            }
        }
        public Dictionary<string,string> SparkSettingsForte
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"SparkSettingsForte"));
                return result;
            }
        }
        /// <summary>
        /// Read from its own key. No default dictionary is supplied when the stored value is null;
        /// null passes straight through.
        /// </summary>
        public Dictionary<string,string> InitSettingsForte
        {
            get
            {
        		var result = (Dictionary<string,string>)(_project.GetProperty(_entity,"InitSettingsForte"));
                return result;
            }
        }
        /// <summary>
        /// No cast is applied, so this getter never throws InvalidCastException and may return null
        /// or any object. The caller must test the type with is or as before use.
        /// </summary>
        public object Connections
        {
            get
            {
        		var result = (_project.GetProperty(_entity,"Connections"));
                return result;
            }
        }
        /// <summary>
        /// Like Connections, this returns the raw object. A type mismatch only surfaces when the
        /// caller casts it.
        /// </summary>
        public object Guids
        {
            get
            {
        		var result = (_project.GetProperty(_entity,"Guids"));
                return result;
            }
        }
        /// <summary>
        /// A bool unboxing with no default: a null value throws NullReferenceException instead of
        /// reading as false.
        /// </summary>
        public bool ICResetMeshOnFailure
        {
            get
            {
        		var result = (bool)(_project.GetProperty(_entity,"ICResetMeshOnFailure"));
                return result;
            }
        }
        /// <summary>
        /// Returns the stored path string without checking that it is non-empty or that a file
        /// exists there.
        /// </summary>
        public string UserBCProfileFile
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"UserBCProfileFile"));
                return result;
            }
        }
        /// <summary>
        /// Same string cast as UserBCProfileFile; any path normalization is left to the caller.
        /// </summary>
        public string UserSettingsFilePath
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"UserSettingsFilePath"));
                return result;
            }
        }
        /// <summary>
        /// The journal getters below are three separate string keys with identical cast rules; a
        /// null value for any of them is returned as null.
        /// </summary>
        public string PreIterationJournal
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"PreIterationJournal"));
                return result;
            }
        }
        /// <summary>
        /// Separate from PreIterationJournal, so the caller picks which one to read; this class
        /// does not choose between them.
        /// </summary>
        public string PreIterationJournalForte
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"PreIterationJournalForte"));
                return result;
            }
        }
        /// <summary>
        /// The last getter; it follows the same string cast rules as the other journals.
        /// </summary>
        public string PostIterationJournal
        {
            get
            {
        		var result = (string)(_project.GetProperty(_entity,"PostIterationJournal"));
                return result;
            }
        }
        /// <summary>
        /// Crank angle to be selected.
        /// </summary>
        public static string GetCrankAngleSelector(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CrankAngleSelector; } 
        /// <summary>
        /// Each Set helper builds a short-lived ICESetupDataEntityWriter on the given Project and
        /// assigns one property. It needs a Project rather than IReadDataModel, so a caller holding
        /// only the read interface cannot write through these helpers. Any check or side effect of
        /// the assignment is the writer's.
        /// </summary>
        public static void SetCrankAngleSelector(DataReference entity, string CrankAngleSelector, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CrankAngleSelector = CrankAngleSelector;    }
        /// <summary>
        /// Editor used to edit the solver setting
        /// </summary>
        public static string GetSolverSettingEditor(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SolverSettingEditor; } 
        /// <summary>
        /// GetSolverSettingEditor above builds a new reader per call, so it repeats the
        /// constructor's type check and throws ArgumentException for a wrong entity.
        /// </summary>
        public static void SetSolverSettingEditor(DataReference entity, string SolverSettingEditor, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SolverSettingEditor = SolverSettingEditor;    }
        /// <summary>
        /// Forte solver settings editor option
        /// </summary>
        public static string GetSolverSettingEditorForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SolverSettingEditorForte; } 
        /// <summary>
        /// The Get helper above this setter takes an IReadDataModel, so a Project can be passed
        /// there too when reads and writes target the same model.
        /// </summary>
        public static void SetSolverSettingEditorForte(DataReference entity, string SolverSettingEditorForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SolverSettingEditorForte = SolverSettingEditorForte;    }
        /// <summary>
        /// Reading five properties through Get helpers builds five readers and runs the type check
        /// five times. Constructing one reader and reading its properties runs the check once.
        /// </summary>
        public static List<double> GetSetSolverProperies(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SetSolverProperies; } 
        /// <summary>
        /// The list is handed to the writer as passed; this helper neither copies nor validates it.
        /// </summary>
        public static void SetSetSolverProperies(DataReference entity, List<double> SetSolverProperies, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SetSolverProperies = SetSolverProperies;    }
        /// <summary>
        /// It inherits the getter's exact-type cast, so InvalidCastException from a wrongly typed
        /// stored value surfaces from this helper.
        /// </summary>
        public static Dictionary<string,string> GetBoundaryConditions(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).BoundaryConditions; } 
        /// <summary>
        /// A Set followed by a Get against the same Project asks the model again. Whether the new
        /// value appears depends on the Project, since this class holds no state between calls.
        /// </summary>
        public static void SetBoundaryConditions(DataReference entity, Dictionary<string,string> BoundaryConditions, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).BoundaryConditions = BoundaryConditions;    }
        /// <summary>
        /// Monitor commands
        /// </summary>
        public static Dictionary<string,string> GetMonitorSettings(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).MonitorSettings; } 
        /// <summary>
        /// The parameter shares the property's name; the assignment targets the writer's property
        /// of that name, not a local.
        /// </summary>
        public static void SetMonitorSettings(DataReference entity, Dictionary<string,string> MonitorSettings, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).MonitorSettings = MonitorSettings;    }
        /// <summary>
        /// Patch commands
        /// </summary>
        public static List<string> GetPatchSettings(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).PatchSettings; } 
        /// <summary>
        /// A null list passed here is forwarded to the writer unchanged, because this helper adds
        /// no null check.
        /// </summary>
        public static void SetPatchSettings(DataReference entity, List<string> PatchSettings, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).PatchSettings = PatchSettings;    }
        /// <summary>
        /// Species model settings
        /// </summary>
        public static Dictionary<string,string> GetSpeciesModelSettings(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SpeciesModelSettings; } 
        public static void SetSpeciesModelSettings(DataReference entity, Dictionary<string,string> SpeciesModelSettings, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SpeciesModelSettings = SpeciesModelSettings;    }
        /// <summary>
        /// Species data settings
        /// </summary>
        public static Dictionary<string,string> GetSpciesData(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SpciesData; } 
        /// <summary>
        /// Writes through the writer's SpciesData property, so the matching getter key "SpciesData"
        /// must agree with whatever key the writer uses.
        /// </summary>
        public static void SetSpciesData(DataReference entity, Dictionary<string,string> SpciesData, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SpciesData = SpciesData;    }
        /// <summary>
        /// Post processing commands
        /// </summary>
        public static Dictionary<string,string> GetPostPlaneImages(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).PostPlaneImages; } 
        public static void SetPostPlaneImages(DataReference entity, Dictionary<string,string> PostPlaneImages, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).PostPlaneImages = PostPlaneImages;    }
        /// <summary>
        /// injections settings
        /// </summary>
        public static Dictionary<string,string> GetInjections(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).Injections; } 
        public static void SetInjections(DataReference entity, Dictionary<string,string> Injections, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).Injections = Injections;    }
        /// <summary>
        /// Spark settings
        /// </summary>
        public static Dictionary<string,string> GetSparks(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).Sparks; } 
        public static void SetSparks(DataReference entity, Dictionary<string,string> Sparks, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).Sparks = Sparks;    }
        /// <summary>
        /// It adds nothing to the BasicSettings getter except building the reader first.
        /// </summary>
        public static Dictionary<string,string> GetBasicSettings(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).BasicSettings; } 
        /// <summary>
        /// Replaces the whole dictionary through the writer; this helper offers no per-entry
        /// update.
        /// </summary>
        public static void SetBasicSettings(DataReference entity, Dictionary<string,string> BasicSettings, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).BasicSettings = BasicSettings;    }
        /// <summary>
        /// Initial Condition Settings
        /// </summary>
        public static Dictionary<string,string> GetInitSettings(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).InitSettings; } 
        public static void SetInitSettings(DataReference entity, Dictionary<string,string> InitSettings, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).InitSettings = InitSettings;    }
        /// <summary>
        /// Intial Condition setting related to All Other quantities
        /// </summary>
        public static Dictionary<string,string> GetAdditionalQuanities(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).AdditionalQuanities; } 
        public static void SetAdditionalQuanities(DataReference entity, Dictionary<string,string> AdditionalQuanities, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).AdditionalQuanities = AdditionalQuanities;    }
        /// <summary>
        /// Flag to save the Boundary Conditions
        /// </summary>
        public static bool GetBCSaveFlag(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).BCSaveFlag; } 
        /// <summary>
        /// A bool is passed by value to the writer. Whether later reads unbox cleanly depends on
        /// how the writer stores it.
        /// </summary>
        public static void SetBCSaveFlag(DataReference entity, bool BCSaveFlag, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).BCSaveFlag = BCSaveFlag;    }
        /// <summary>
        /// Profiles of the region
        /// </summary>
        public static List<string> GetProfiles(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).Profiles; } 
        public static void SetProfiles(DataReference entity, List<string> Profiles, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).Profiles = Profiles;    }
        /// <summary>
        /// Transient Profile names of the regions
        /// </summary>
        public static List<string> GetTransientTableFileNames(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).TransientTableFileNames; } 
        public static void SetTransientTableFileNames(DataReference entity, List<string> TransientTableFileNames, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).TransientTableFileNames = TransientTableFileNames;    }
        /// <summary>
        /// Profiles file paths of the regions
        /// </summary>
        public static List<string> GetProfileFileNames(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).ProfileFileNames; } 
        /// <summary>
        /// Setting ProfileFileNames alone does not touch Profiles or TransientTableFileNames.
        /// Keeping the three lists consistent requires separate calls.
        /// </summary>
        public static void SetProfileFileNames(DataReference entity, List<string> ProfileFileNames, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).ProfileFileNames = ProfileFileNames;    }
        /// <summary>
        /// To save the data in profile file
        /// </summary>
        public static Dictionary<string,List<double>> GetProfileData(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).ProfileData; } 
        public static void SetProfileData(DataReference entity, Dictionary<string,List<double>> ProfileData, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).ProfileData = ProfileData;    }
        /// <summary>
        /// Solution control parameters edit option
        /// </summary>
        public static Dictionary<string,string> GetSolutionControl(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SolutionControl; } 
        public static void SetSolutionControl(DataReference entity, Dictionary<string,string> SolutionControl, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SolutionControl = SolutionControl;    }
        /// <summary>
        /// To select the upated timeStep
        /// </summary>
        public static bool GetFlagTimestepChanged(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).FlagTimestepChanged; } 
        public static void SetFlagTimestepChanged(DataReference entity, bool FlagTimestepChanged, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).FlagTimestepChanged = FlagTimestepChanged;    }
        /// <summary>
        /// Like every Get helper, this throws from the getter if the stored value is null, because
        /// bool unboxing does not tolerate null.
        /// </summary>
        public static bool GetFlagEqnChanged(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).FlagEqnChanged; } 
        /// <summary>
        /// Usually paired with a later read of the flag; each read goes back to the model instead
        /// of using a cached copy.
        /// </summary>
        public static void SetFlagEqnChanged(DataReference entity, bool FlagEqnChanged, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).FlagEqnChanged = FlagEqnChanged;    }
        /// <summary>
        /// Timestep ramping option
        /// </summary>
        public static Dictionary<string,List<double>> GetTimeStepEvents(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).TimeStepEvents; } 
        public static void SetTimeStepEvents(DataReference entity, Dictionary<string,List<double>> TimeStepEvents, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).TimeStepEvents = TimeStepEvents;    }
        /// <summary>
        /// Isosurface commands
        /// </summary>
        public static Dictionary<string,string> GetIsoSurfaces(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).IsoSurfaces; } 
        public static void SetIsoSurfaces(DataReference entity, Dictionary<string,string> IsoSurfaces, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).IsoSurfaces = IsoSurfaces;    }
        /// <summary>
        /// List of user selected crank angles
        /// </summary>
        public static List<double> GetSelectedCrankAngles(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SelectedCrankAngles; } 
        /// <summary>
        /// Updating SelectedCrankAngles does not change UnUsedCrankAngles; a caller moving an angle
        /// between them must set both.
        /// </summary>
        public static void SetSelectedCrankAngles(DataReference entity, List<double> SelectedCrankAngles, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SelectedCrankAngles = SelectedCrankAngles;    }
        /// <summary>
        /// List of unused crank angles
        /// </summary>
        public static List<double> GetUnUsedCrankAngles(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).UnUsedCrankAngles; } 
        public static void SetUnUsedCrankAngles(DataReference entity, List<double> UnUsedCrankAngles, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).UnUsedCrankAngles = UnUsedCrankAngles;    }
        /// <summary>
        /// To add the description to the case file automatically
        /// </summary>
        public static Dictionary<double,string> GetCADescription(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CADescription; } 
        public static void SetCADescription(DataReference entity, Dictionary<double,string> CADescription, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CADescription = CADescription;    }
        /// <summary>
        /// To swithc between the MeshEditor and IDM
        /// </summary>
        public static Dictionary<double,string> GetCAMeshStatus(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CAMeshStatus; } 
        public static void SetCAMeshStatus(DataReference entity, Dictionary<double,string> CAMeshStatus, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CAMeshStatus = CAMeshStatus;    }
        /// <summary>
        /// Grid skewness of the mesh file
        /// </summary>
        public static Dictionary<double,double> GetCASkewness(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CASkewness; } 
        public static void SetCASkewness(DataReference entity, Dictionary<double,double> CASkewness, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CASkewness = CASkewness;    }
        /// <summary>
        /// No of mesh Elements
        /// </summary>
        public static Dictionary<double,double> GetCANumElements(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CANumElements; } 
        /// <summary>
        /// The value type here is Dictionary&lt;double,double&gt;, so element counts are passed as
        /// doubles.
        /// </summary>
        public static void SetCANumElements(DataReference entity, Dictionary<double,double> CANumElements, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CANumElements = CANumElements;    }
        /// <summary>
        /// Value to identify the connection b/w setup and DM
        /// </summary>
        public static Dictionary<double,int> GetCAModelId(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CAModelId; } 
        public static void SetCAModelId(DataReference entity, Dictionary<double,int> CAModelId, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CAModelId = CAModelId;    }
        /// <summary>
        /// CA Mesh save file loaded in the setup
        /// </summary>
        public static Dictionary<double,string> GetCAMeshFile(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CAMeshFile; } 
        public static void SetCAMeshFile(DataReference entity, Dictionary<double,string> CAMeshFile, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CAMeshFile = CAMeshFile;    }
        /// <summary>
        /// Frequently used crank angle to select
        /// </summary>
        public static double GetDefaultAngle(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).DefaultAngle; } 
        /// <summary>
        /// The angle arrives as a double parameter, so a caller writing 90 gets an implicit
        /// conversion to 90.0 before the writer sees it.
        /// </summary>
        public static void SetDefaultAngle(DataReference entity, double DefaultAngle, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).DefaultAngle = DefaultAngle;    }
        /// <summary>
        /// Mesh editor settings
        /// </summary>
        public static Dictionary<double,string> GetCAMeshSettings(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CAMeshSettings; } 
        public static void SetCAMeshSettings(DataReference entity, Dictionary<double,string> CAMeshSettings, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CAMeshSettings = CAMeshSettings;    }
        /// <summary>
        /// It reads through a fresh reader; an angle key must match exactly for later lookups in
        /// the returned map.
        /// </summary>
        public static Dictionary<double,string> GetCAMeshZoneList(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CAMeshZoneList; } 
        public static void SetCAMeshZoneList(DataReference entity, Dictionary<double,string> CAMeshZoneList, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CAMeshZoneList = CAMeshZoneList;    }
        /// <summary>
        /// To save topology type of CA Mesh(valves,pistons...)
        /// </summary>
        public static Dictionary<double,string> GetCAMeshTopoType(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).CAMeshTopoType; } 
        public static void SetCAMeshTopoType(DataReference entity, Dictionary<double,string> CAMeshTopoType, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).CAMeshTopoType = CAMeshTopoType;    }
        /// <summary>
        /// Returns the reference as stored, without checking its type against TypeString.
        /// </summary>
        public static DataReference GetPairSystem(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).PairSystem; } 
        /// <summary>
        /// This helper puts no restriction on which entity the reference points to.
        /// </summary>
        public static void SetPairSystem(DataReference entity, DataReference PairSystem, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).PairSystem = PairSystem;    }
        /// <summary>
        /// 0-Keygrid CA40 system,1-Forte system,2-CA-Mesh system
        /// </summary>
        public static int GetKeyGridSytemType(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).KeyGridSytemType; } 
        /// <summary>
        /// Accepts any int; no range check happens before the writer is called.
        /// </summary>
        public static void SetKeyGridSytemType(DataReference entity, int KeyGridSytemType, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).KeyGridSytemType = KeyGridSytemType;    }
        /// <summary>
        /// To check whether it is duplicate system
        /// </summary>
        public static bool GetIsDuplicateSystem(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).IsDuplicateSystem; } 
        public static void SetIsDuplicateSystem(DataReference entity, bool IsDuplicateSystem, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).IsDuplicateSystem = IsDuplicateSystem;    }
        /// <summary>
        /// Basic settings of the Forte
        /// </summary>
        public static string GetBasicSettingsForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).BasicSettingsForte; } 
        public static void SetBasicSettingsForte(DataReference entity, string BasicSettingsForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).BasicSettingsForte = BasicSettingsForte;    }
        /// <summary>
        /// Like the other Forte Get helpers, it throws ArgumentException for a wrong entity before
        /// any property is read.
        /// </summary>
        public static Dictionary<string,string> GetBoundaryConditionsForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).BoundaryConditionsForte; } 
        public static void SetBoundaryConditionsForte(DataReference entity, Dictionary<string,string> BoundaryConditionsForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).BoundaryConditionsForte = BoundaryConditionsForte;    }
        /// <summary>
        /// Monitor commands in Convergence tab
        /// </summary>
        public static Dictionary<string,string> GetMonitorSettingsForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).MonitorSettingsForte; } 
        public static void SetMonitorSettingsForte(DataReference entity, Dictionary<string,string> MonitorSettingsForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).MonitorSettingsForte = MonitorSettingsForte;    }
        /// <summary>
        /// Injection settings
        /// </summary>
        public static Dictionary<string,string> GetInjectionSettingsForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).InjectionSettingsForte; } 
        public static void SetInjectionSettingsForte(DataReference entity, Dictionary<string,string> InjectionSettingsForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).InjectionSettingsForte = InjectionSettingsForte;    }
        /// <summary>
        /// Only the construction step separates this helper from calling SparkSettingsForte on a
        /// reader directly.
        /// </summary>
        public static Dictionary<string,string> GetSparkSettingsForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).SparkSettingsForte; } 
        public static void SetSparkSettingsForte(DataReference entity, Dictionary<string,string> SparkSettingsForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).SparkSettingsForte = SparkSettingsForte;    }
        /// <summary>
        /// Follows the same pattern as the other dictionary Get helpers: a new reader, then one
        /// cast read.
        /// </summary>
        public static Dictionary<string,string> GetInitSettingsForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).InitSettingsForte; } 
        public static void SetInitSettingsForte(DataReference entity, Dictionary<string,string> InitSettingsForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).InitSettingsForte = InitSettingsForte;    }
        /// <summary>
        /// Stores Boundary Condition Names as keys and ProfileNames as values
        /// </summary>
        public static object GetConnections(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).Connections; } 
        /// <summary>
        /// Accepts any object, so nothing here constrains what GetConnections later returns. A
        /// caller expecting a particular collection must cast it and handle a mismatch itself.
        /// </summary>
        public static void SetConnections(DataReference entity, object Connections, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).Connections = Connections;    }
        /// <summary>
        /// Boundary Condition Guids of the boundary conditions
        /// </summary>
        public static object GetGuids(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).Guids; } 
        /// <summary>
        /// Like SetConnections, it is untyped, so no compile-time check ties the stored Guids to
        /// the connections data.
        /// </summary>
        public static void SetGuids(DataReference entity, object Guids, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).Guids = Guids;    }
        /// <summary>
        /// It throws NullReferenceException through the getter if the stored value is null.
        /// </summary>
        public static bool GetICResetMeshOnFailure(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).ICResetMeshOnFailure; } 
        public static void SetICResetMeshOnFailure(DataReference entity, bool ICResetMeshOnFailure, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).ICResetMeshOnFailure = ICResetMeshOnFailure;    }
        /// <summary>
        /// The string returns as stored, and null is possible.
        /// </summary>
        public static string GetUserBCProfileFile(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).UserBCProfileFile; } 
        public static void SetUserBCProfileFile(DataReference entity, string UserBCProfileFile, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).UserBCProfileFile = UserBCProfileFile;    }
        /// <summary>
        /// No path handling happens here; the string comes back exactly as the model returns it.
        /// </summary>
        public static string GetUserSettingsFilePath(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).UserSettingsFilePath; } 
        public static void SetUserSettingsFilePath(DataReference entity, string UserSettingsFilePath, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).UserSettingsFilePath = UserSettingsFilePath;    }
        /// <summary>
        /// Each call builds a reader, so a wrong entity fails here with ArgumentException rather
        /// than returning null.
        /// </summary>
        public static string GetPreIterationJournal(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).PreIterationJournal; } 
        public static void SetPreIterationJournal(DataReference entity, string PreIterationJournal, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).PreIterationJournal = PreIterationJournal;    }
        /// <summary>
        /// Independent of GetPreIterationJournal; each reads its own key.
        /// </summary>
        public static string GetPreIterationJournalForte(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).PreIterationJournalForte; } 
        public static void SetPreIterationJournalForte(DataReference entity, string PreIterationJournalForte, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).PreIterationJournalForte = PreIterationJournalForte;    }
        /// <summary>
        /// Throws ArgumentException before any read if the entity's type is not ICESetupData.
        /// </summary>
        public static string GetPostIterationJournal(DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {   return new ICESetupDataEntityReader(entity, project).PostIterationJournal; } 
        /// <summary>
        /// As with every setter here, the Project must be the concrete type, and the assignment
        /// goes through a new writer instance.
        /// </summary>
        public static void SetPostIterationJournal(DataReference entity, string PostIterationJournal, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
        {    new ICESetupDataEntityWriter(entity, project).PostIterationJournal = PostIterationJournal;    }
    }
}
