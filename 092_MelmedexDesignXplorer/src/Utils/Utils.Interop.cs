// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base), and coclasses under the class identifier of the wrapper that derives from them.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>The design sets of a context. Not in the code base: written from the calls of 017.</summary>
    public interface IDXDesignSetMgr
    {
        /// <summary>The design sets of a model and parameter set (the set as the engine object it is) whose kinds are in the mask, as a list.</summary>
        object get_DesignSets(MetaModelManager.IDXMetaModel metaModel, object parameterSet, uint typeMask);

        /// <summary>
        /// Creates a design set of the given group type for the parameter set and model, and
        /// returns it through IDesignSet. Callers then work with that returned object, for example
        /// by reading its values or passing it to the cache or to RemoveDesignSet.
        /// </summary>
        IDesignSet InsertDesignSet(ParameterManager.IParameterSetItf parameterSet, enumDesignGroupType groupType, MetaModelManager.IDXMetaModel metaModel);

        /// <summary>
        /// This overload is the same insertion with an explicit notify flag. The shorter overload
        /// leaves that choice to the implementing object.
        /// </summary>
        IDesignSet InsertDesignSet(ParameterManager.IParameterSetItf parameterSet, enumDesignGroupType groupType, MetaModelManager.IDXMetaModel metaModel, bool notify);

        /// <summary>Counts the model's design points of the groups in the mask that are not solved, and those of them edited by hand.</summary>
        void GetUnSolvedDesignPointsCount(MetaModelManager.IDXMetaModel metaModel, int typeMask, bool cleanDataForUnusableValuesAlso, out int unsolvedCount, out int editedCount);

        /// <summary>Checks the model's design sets against its parameter set, at a level of checking.</summary>
        void Validate(MetaModelManager.IDXMetaModel metaModel, int level);

        /// <summary>Removes the model's design sets (from the repository too).</summary>
        void Remove(object simulationDataRepository, MetaModelManager.IDXMetaModel metaModel);

        /// <summary>
        /// Removes one design set, where Remove covers all of a model's sets. The repository is
        /// typed as a plain object, so only the implementation decides what it must be.
        /// </summary>
        void RemoveDesignSet(object simulationDataRepository, IDesignSet designSet);
    }

    /// <summary>One design point: parameter values and results. Its members are not in the code base: written from the calls of 017.</summary>
    public interface IDesignSet
    {
        /// <summary>
        /// Read-only here, unlike IParameterRelationship.ID, so a design set's identity cannot be
        /// changed through this interface.
        /// </summary>
        string ID { get; }
        string Name { get; set; }
        string Caption { get; set; }
        string Comments { get; set; }
        /// <summary>
        /// Read-only, so the model a set belongs to cannot be reassigned through this interface.
        /// </summary>
        string MetaModelID { get; }
        /// <summary>
        /// Settable, so a set can change its group kind after insertion. The typeMask filters of
        /// IDXDesignSetMgr select sets by these kinds.
        /// </summary>
        enumDesignGroupType DesignGroupType { get; set; }
        /// <summary>
        /// A double rather than an int, so ordering keys need not be consecutive whole numbers.
        /// </summary>
        double UpdateOrder { get; set; }
        long TimeStamp { get; set; }
        /// <summary>
        /// InputCount and DerivedCount are read-only counts, and nothing here lets a caller resize
        /// them.
        /// </summary>
        int InputCount { get; }
        int DerivedCount { get; }
        /// <summary>
        /// Read-only, while DirectOutputsSolved and DerivedOutputsSolved below are settable. How
        /// those flags feed this one is left to the implementing object.
        /// </summary>
        bool IsSolved { get; }
        bool IsRemoved { get; set; }
        /// <summary>
        /// Failed and FailureMessage are separate properties, and this interface states no link
        /// between setting one and the other.
        /// </summary>
        bool Failed { get; set; }
        string FailureMessage { get; set; }
        bool DirectOutputsSolved { get; set; }
        bool DerivedOutputsSolved { get; set; }
        bool DerivedOutputsFailed { get; set; }
        /// <summary>
        /// OutputValuesEditable is settable, but AllEditableOutputValuesSet below is read-only.
        /// Callers can switch editing on but can only read whether every editable output has a
        /// value.
        /// </summary>
        bool OutputValuesEditable { get; set; }
        bool AllEditableOutputValuesSet { get; }
        /// <summary>
        /// Read-only. IDXDesignSetCache.Pull and IDXDataTable.AddRow are the cache-facing calls
        /// that can make a design set come from the cache.
        /// </summary>
        bool PulledFromCache { get; }
        /// <summary>
        /// Values are keyed by parameter id string and passed as object, so any type the engine
        /// accepts goes through unchecked at compile time.
        /// </summary>
        object GetParameterValue(string parameterId);
        void SetParameterValue(string parameterId, object value);
        bool IsContained(ParameterManager.IParameterSetItf parameterSet);
        /// <summary>
        /// Tags are string-keyed object values. HasTag tests a key before GetTag reads it, and
        /// AddTag and RemoveTag change the set.
        /// </summary>
        bool HasTag(string tag);
        object GetTag(string tag);
        void AddTag(string tag, object value);
        void RemoveTag(string tag);
    }

    /// <summary>Creates the sampling methods extensions provide. Its interface identifier is not in the code base.</summary>
    public interface IDXSamplingFactory
    {
        /// <summary>
        /// The method name goes in as a BSTR, and the sampling object comes back as a COM interface
        /// pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melmedex.DesignXplorer.API.Sampling.ISamplingMethod CreateSamplingObject([In, MarshalAs(UnmanagedType.BStr)] string bsMethodName);
    }

    /// <summary>The cache of solved design sets. Its interface identifier is not in the code base.</summary>
    public interface IDXDesignSetCache
    {
        /// <summary>
        /// Stores a design set against a parameter set, so later Pull and CanPull calls with a
        /// matching parameter set can find it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Push([In, MarshalAs(UnmanagedType.Interface)] ParameterManager.IParameterSetItf pParamSet, 
            [In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);

        /// <summary>
        /// Both arguments are In interface pointers, so any outputs Pull supplies land on the
        /// passed design set object itself. The bool reports whether the cache had a match.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Pull([In, MarshalAs(UnmanagedType.Interface)] ParameterManager.IParameterSetItf pParamSet, 
            [In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);

        /// <summary>
        /// Takes the same arguments as Pull and returns the same kind of answer, so callers can
        /// test for a hit before pulling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CanPull([In, MarshalAs(UnmanagedType.Interface)] ParameterManager.IParameterSetItf pParamSet, 
            [In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Save and Resume both take a bare IUnknown. Which interface is queried from it is decided
        /// on the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);

        /// <summary>
        /// WriteLog turns logging on or off, and LogFilename below names the file the log goes to.
        /// </summary>
        bool WriteLog {
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }

        string LogFilename {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }

        /// <summary>
        /// A float ratio, unlike the int Count below.
        /// </summary>
        float CacheHitRatio {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DumpToFile writes the cache's dump to the named file, while the Dump property returns it
        /// as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DumpToFile([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);

        string Dump {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        int Count {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Settable, so the cache can be given the converter it uses. IUnitConverterHelper declares
        /// no members of its own.
        /// </summary>
        IUnitConverterHelper UnitConverterHelper {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Takes a parameter id as a BSTR, the same string ids IDesignSet.GetParameterValue uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool HasParameter([In, MarshalAs(UnmanagedType.BStr)] string bsId);
    }

    /// <summary>A table of design values with named rows and columns. Its interface identifier is not in the code base.</summary>
    [Guid("a9d77250-ee38-5c2a-8776-05533140af1b")]
    public interface IDXDataTable
    {
        /// <summary>
        /// Fills the table from an opaque data object, an int filter and a parameter set.
        /// InitialObject below is also a bare IUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pData, [System.Runtime.InteropServices.In] int iFilter, [MarshalAs(UnmanagedType.Interface), System.Runtime.InteropServices.In] ParameterManager.IParameterSetItf pParameterSet);

        /// <summary>
        /// DimRow and DimCol give the row and column counts. Valid 0-based indices run from 0 to
        /// DimRow - 1 and from 0 to DimCol - 1.
        /// </summary>
        int DimRow { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        int DimCol { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Arguments declared as object with UnmanagedType.Struct are marshalled as VARIANTs. An
        /// int addresses by 0-based index and a string by id, as the parameter names say.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string get_NameRow([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId);

        /// <summary>
        /// Writes a row's name. The row can be addressed by index or by id, as with get_NameRow.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_NameRow([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId, [MarshalAs(UnmanagedType.BStr), System.Runtime.InteropServices.In] string pVal);

        /// <summary>
        /// Same VARIANT addressing as the row name accessors, applied to columns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string get_NameCol([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lColIndex0BasedOrId);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_NameCol([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lColIndex0BasedOrId, [MarshalAs(UnmanagedType.BStr), System.Runtime.InteropServices.In] string pVal);

        /// <summary>
        /// Both coordinates are VARIANTs and can be mixed. For example, get_Value(0, 2) reads the
        /// first row and third column, and the value comes back as a VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object get_Value([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId, [MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lColIndex0BasedOrId);

        /// <summary>
        /// Writes a VARIANT value at a row and column, each addressed by index or id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_Value([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object lRowIndex0BasedOrId, [MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices. In] object lColIndex0BasedOrId, [MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object pVal);

        /// <summary>The value of a row and a column (0-based index or id), as get_Value/put_Value; Value[row, column] the same.</summary>
        object this[object lRowIndex0BasedOrId, object lColIndex0BasedOrId] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// A second indexed view over the same cells as the indexer above.
        /// </summary>
        DXValueIndexer Value { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// Returned as a bare IUnknown, the same kind of object Init receives as pData.
        /// </summary>
        object InitialObject {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The flag decides whether the new row's outputs are taken from the design set cache.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddRow([System.Runtime.InteropServices.In] bool bPullOutputsFromCache);

        /// <summary>
        /// Takes a plain int index, not the VARIANT index-or-id that the name and value accessors
        /// accept.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveRow([System.Runtime.InteropServices.In] int lRowIndex);

        /// <summary>
        /// IsReadOnly is settable, so a caller can lock the table or unlock it again.
        /// </summary>
        bool IsReadOnly {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Copies into another IDXDataTable passed as a COM interface pointer. The target must
        /// already exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyTo([MarshalAs(UnmanagedType.Interface), System.Runtime.InteropServices.In] IDXDataTable pOther);

        /// <summary>
        /// Converts a 0-based row index to its id. get_ColumnId does the same for columns, so
        /// callers can move between the two addressing forms.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string get_RowId([System.Runtime.InteropServices.In] int lRowIndex0Based);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string get_ColumnId([System.Runtime.InteropServices.In] int lColIndex0Based);

        /// <summary>
        /// Save and Resume work on a bare IUnknown, in the same way as the cache's pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);
    }

    /// <summary>Converts values between unit systems for the engine. Its members are not in the code base.</summary>
    public interface IUnitConverterHelper
    {
    }

    /// <summary>One relationship between parameters: left expression, relation, right expression. Members as 017 calls them.</summary>
    public interface IParameterRelationship
    {
        /// <summary>
        /// Settable here, unlike IDesignSet.ID.
        /// </summary>
        string ID { get; set; }

        /// <summary>The model whose parameters the relationship ties.</summary>
        string ModelID { get; set; }

        /// <summary>
        /// A relationship can be kept in its set but switched off through this flag.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// The relation between the two expressions, taken from enumParameterRelationshipType.
        /// </summary>
        Melmedex.DesignXplorer.API.Common.enumParameterRelationshipType Type { get; set; }

        string LeftExpression { get; set; }

        string RightExpression { get; set; }

        /// <summary>The ids the expressions are known by to the expression evaluator.</summary>
        string LeftExpressionID { get; set; }

        /// <summary>
        /// RightExpressionID is the right-hand counterpart of LeftExpressionID.
        /// </summary>
        string RightExpressionID { get; set; }

        /// <summary>
        /// These two flags are stored separately from the expression strings, so nothing shown
        /// keeps them consistent with the text.
        /// </summary>
        bool HasConstantLeftExpression { get; set; }

        bool HasConstantRightExpression { get; set; }

        /// <summary>
        /// Each side has its own curve id, next to its expression and expression id.
        /// </summary>
        string LeftExpressionCurveID { get; set; }

        string RightExpressionCurveID { get; set; }

        /// <summary>The quantity both expressions measure.</summary>
        string QuantityName { get; set; }
    }

    /// <summary>
    /// With ComImport and FCanCreate, `new _DesignSetClass()` makes the runtime create the native
    /// object of this class id. Every member is extern virtual with InternalCall, so calls go
    /// through to that object, and ClassInterfaceType.None generates no extra class interface.
    /// </summary>
    [ComImport, Guid("6cc4c9cc-9c3c-436d-aae0-777ca32870c3"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DesignSetClass : IDesignSet
    {
        /// <summary>
        /// Properties with no MarshalAs use default COM marshalling, so strings cross as BSTRs.
        /// This holds for the rest of this class.
        /// </summary>
        public virtual extern string ID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string Caption { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string Comments { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string MetaModelID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern enumDesignGroupType DesignGroupType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern double UpdateOrder { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern long TimeStamp { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern int InputCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern int DerivedCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern bool IsSolved { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern bool IsRemoved { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool Failed { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string FailureMessage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool DirectOutputsSolved { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool DerivedOutputsSolved { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool DerivedOutputsFailed { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool OutputValuesEditable { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool AllEditableOutputValuesSet { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern bool PulledFromCache { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Without MarshalAs, the object value is marshalled as a VARIANT and the id as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object GetParameterValue(string parameterId);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetParameterValue(string parameterId, object value);

        /// <summary>
        /// Passes the parameter set as an interface pointer to the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsContained(ParameterManager.IParameterSetItf parameterSet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool HasTag(string tag);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object GetTag(string tag);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddTag(string tag, object value);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveTag(string tag);
    }

    /// <summary>
    /// Declares no interface and no members. Code reaches the created native object only by
    /// casting, which the runtime turns into a QueryInterface.
    /// </summary>
    [ComImport, Guid("18134b9d-d019-414b-9bfb-7644b1aaca19"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXDesignSetMgrClass
    {
    }

    /// <summary>
    /// Like _DXDesignSetMgrClass, this class exposes nothing until it is cast to an interface.
    /// </summary>
    [ComImport, Guid("2e8ac369-bceb-49bc-a015-6de23768fd52"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _TagMultiMapClass
    {
    }

    /// <summary>
    /// Every member is forwarded to the native relationship object through IParameterRelationship.
    /// </summary>
    [ComImport, Guid("17d5d6a0-8260-4268-beca-439761e9878c"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXParameterRelationshipClass : IParameterRelationship
    {
        public virtual extern string ID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string ModelID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern Melmedex.DesignXplorer.API.Common.enumParameterRelationshipType Type { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string LeftExpression { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string RightExpression { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string LeftExpressionID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string RightExpressionID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool HasConstantLeftExpression { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern bool HasConstantRightExpression { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string LeftExpressionCurveID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string RightExpressionCurveID { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern string QuantityName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    /// <summary>
    /// A creatable collection of relationships. Items are addressed by VARIANT index or id, like
    /// the data table.
    /// </summary>
    [ComImport, Guid("533d5ebb-12a2-4026-84a2-44f90e790931"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXParameterRelationshipSetClass : IParameterRelationshipSet
    {
        /// <summary>
        /// Creates a relationship inside the set and returns it, so callers fill its properties
        /// after adding it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern IParameterRelationship AddParameterRelationship();

        /// <summary>
        /// Removes an item addressed by a VARIANT, either an int 0-based index or a string id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Remove([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object vnt0BasedIdxOrId);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Clear();

        /// <summary>
        /// Read-only count. With 0-based indices, the valid range is 0 to Count - 1.
        /// </summary>
        public virtual extern int Count {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Looks an item up by id or 0-based index, passed as a VARIANT as Remove does.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern IParameterRelationship get_Item([MarshalAs(UnmanagedType.Struct), System.Runtime.InteropServices.In] object vt_IdOr0BasedIdx);

        /// <summary>
        /// Save and Resume persist the set through a bare IUnknown, in the same way as the table
        /// and the cache.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Save([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Resume([MarshalAs(UnmanagedType.IUnknown), System.Runtime.InteropServices.In] object pUnk);
    }
}
