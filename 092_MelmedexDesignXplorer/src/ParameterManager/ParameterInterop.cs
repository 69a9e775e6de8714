/*
 * Declares the managed views of a native COM parameter store, so .NET code can call it through
 * runtime callable wrappers. IParameterManagerItf is the entry point. Its getters lead to a
 * collection of sets (IParameterSetsItf), to single sets (IParameterSetItf) and from there to
 * single parameters (IParameterItf), and each getter hands back another wrapped interface. Every
 * interface is dual: managed calls go through the vtable, while late-bound hosts find the same
 * members by DispId. The attributes only describe a native layout, so declaration order, GUIDs,
 * DispIds and marshaling must match it for each call to reach the right native slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>
    /// The runtime never implements this interface itself. Casting a COM object to it issues
    /// QueryInterface for this Guid, and the cast throws InvalidCastException if the object lacks
    /// it. Members map to vtable slots in declaration order after IDispatch's, so inserting or
    /// reordering members shifts every later call.
    /// </summary>
    [ComImport]
    [Guid("d693450a-936a-4196-8d9f-d813cb56d397")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IParameterItf
    {
        /// <summary>
        /// The value comes back marshaled as IDispatch with no typed interface, so callers can only
        /// reach its members late-bound, for example through dynamic or reflection.
        /// </summary>
        [DispId(1)]
        object ValueContainer { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(2)]
        IParameterTemplateItf Template { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Both accessors pass a raw interface pointer, so the object assigned must itself be a COM
        /// object that exposes IDistributionItf.
        /// </summary>
        [DispId(3)]
        IDistributionItf Distribution { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void DetachDistribution();
        /// <summary>
        /// Nature has no setter here, so within this interface it can be changed only through
        /// ChangeNature.
        /// </summary>
        [DispId(6)]
        ParameterNature Nature { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] get; }
        [DispId(7)]
        ParameterAccess Access { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] get; }
        /// <summary>
        /// Strings cross as BSTR: on set the managed string is copied into a new BSTR, and on get
        /// the returned BSTR is converted and freed by the marshaler. A null string is passed as a
        /// null BSTR.
        /// </summary>
        [DispId(8)]
        string Expression { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void ChangeNature([In] ParameterNature newNature);
        [DispId(11)]
        string ID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(12)]
        IAttributeCollectionItf Attributes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(13)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(13)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(13)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Without MarshalAs, bool in a COM interface marshals as VARIANT_BOOL, so true crosses as
        /// -1 and false as 0.
        /// </summary>
        [DispId(14)]
        bool Dirty { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] [param: In] set; }
        [DispId(15)]
        string ExpressionID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(16)]
        bool Disabled { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] [param: In] set; }
        [DispId(17)]
        bool UseLevels { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(17)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(17)] [param: In] set; }
        /// <summary>
        /// UnmanagedType.Struct means the result is a VARIANT converted to a boxed object. A VT_I4
        /// arrives as a boxed int, VT_R8 as double and VT_BSTR as string, so callers must test the
        /// runtime type before casting.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttributeValue([In] [MarshalAs(UnmanagedType.BStr)] string attributeName, [In] [MarshalAs(UnmanagedType.BStr)] string valueTypeName);
        /// <summary>
        /// The three AddOrChange methods differ only in the value argument. Pick the one matching
        /// the managed value, so it crosses as a 4-byte int, an 8-byte double or a BSTR.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddOrChangeIntegerAttribute([In] [MarshalAs(UnmanagedType.BStr)] string attributeName, [In] [MarshalAs(UnmanagedType.BStr)] string valueTypeName, [In] int newVal);
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddOrChangeDoubleAttribute([In] [MarshalAs(UnmanagedType.BStr)] string attributeName, [In] [MarshalAs(UnmanagedType.BStr)] string valueTypeName, [In] double newVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        void AddOrChangeStringAttribute([In] [MarshalAs(UnmanagedType.BStr)] string attributeName, [In] [MarshalAs(UnmanagedType.BStr)] string valueTypeName, [In] [MarshalAs(UnmanagedType.BStr)] string newVal);
        /// <summary>
        /// The name crosses as BSTR and the answer returns as VARIANT_BOOL, which is converted to
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        bool HasAttribute([In] [MarshalAs(UnmanagedType.BStr)] string attributeName);
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAttribute([In] [MarshalAs(UnmanagedType.BStr)] string attributeName);
        /// <summary>
        /// IsDuplicate and DuplicateID are read-only through this interface.
        /// </summary>
        [DispId(24)]
        bool IsDuplicate { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(24)] get; }
        [DispId(25)]
        string DuplicateID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(25)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    /// <summary>
    /// Root interface. The three getters below return the set collection, the templates and a set
    /// spanning all parameters, and most other work starts from those objects.
    /// </summary>
    [Guid("2a988b8b-8038-4f77-af83-4b5c83ef5a28")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IParameterManagerItf
    {
        [DispId(1)]
        IParameterSetsItf ParameterSets { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(2)]
        IParameterTemplatesItf ParameterTemplates { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(3)]
        IParameterSetItf AllParameters { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// No member uses PreserveSig, so a failing HRESULT from Dump, Save, Resume or any other
        /// call surfaces as a thrown exception, usually COMException, rather than as a return code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Dump([In] [MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void Save([In] [MarshalAs(UnmanagedType.BStr)] string bsFilePath);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void Resume([In] [MarshalAs(UnmanagedType.BStr)] string bsFilePath);
        [DispId(9)]
        bool DBIsDirty { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] get; }
        /// <summary>
        /// C# cannot declare a named property that takes arguments, so this parameterized getter
        /// appears as a method. DispId 10 keeps it the same member for late-bound callers.
        /// </summary>
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf get_FloatingParameterSet([In] [MarshalAs(UnmanagedType.BStr)] string bsId);
        [DispId(14)]
        string ActiveFileName { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(15)]
        bool ContainsParameterData { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)] get; }
        /// <summary>
        /// The parameter is identified by its ID string, passed as BSTR.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteDuplicateParameter([In] [MarshalAs(UnmanagedType.BStr)] string bsParamId);
    }
    /// <summary>
    /// A set of parameters. Set algebra, filtering and duplication each hand back another
    /// IParameterSetItf wrapper, so operations can be chained.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("020bd214-a9cd-4958-ba4a-873f456119de")]
    [ComImport]
    public interface IParameterSetItf
    {
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member for late-bound callers. The key marshals as
        /// a VARIANT, so a boxed int or a string both cross. Which kinds the native side accepts is
        /// decided there.
        /// </summary>
        [DispId(0)]
        IParameterItf this[[In] [MarshalAs(UnmanagedType.Struct)] object vnt0BasedIdxOrId] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        /// <summary>
        /// The enum is passed by value as its underlying integer. The returned parameter is wrapped
        /// like every other interface result.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterItf AddParameter([In] [MarshalAs(UnmanagedType.BStr)] string bsTemplateId, [In] ParameterNature pn);
        /// <summary>
        /// Remove takes the same VARIANT key form as the indexer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        void Remove([In] [MarshalAs(UnmanagedType.Struct)] object vnt0BasedIdxOrId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Clear();
        /// <summary>
        /// Union, Intersect and Difference take a second set as an interface pointer. The argument
        /// must therefore be a COM-backed IParameterSetItf, not a managed implementation.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf Union([In] [MarshalAs(UnmanagedType.Interface)] IParameterSetItf pParamSetIn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf Intersect([In] [MarshalAs(UnmanagedType.Interface)] IParameterSetItf pParamSetIn);
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf Difference([In] [MarshalAs(UnmanagedType.Interface)] IParameterSetItf pParamSetIn);
        /// <summary>
        /// Complement takes no argument, so the native side alone decides what the set is
        /// complemented against.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf Complement();
        [DispId(9)]
        string ID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// flags crosses as its integer value, the search text as BSTR and vbInverse as
        /// VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf Filter([In] FilterFlags flags, [In] [MarshalAs(UnmanagedType.BStr)] string bsSearchString, [In] bool vbInverse);
        [DispId(11)]
        bool Dirty { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] get; }
        /// <summary>
        /// This is a parameterized getter exposed as a method, for the same reason as
        /// get_FloatingParameterSet.
        /// </summary>
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IParameterItf get_ItemByExpressionID([In] [MarshalAs(UnmanagedType.BStr)] string bsVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf Duplicate();
        /// <summary>
        /// The depth is passed as a 32-bit int, and the XML returns as a BSTR that the marshaler
        /// converts and frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_XML([In] int depth);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void Reorder();
        /// <summary>
        /// All three identifying strings cross as BSTR, in the order code, ID, template ID,
        /// followed by the nature.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterItf AddLegacyParameter([In] [MarshalAs(UnmanagedType.BStr)] string bsCode, [In] [MarshalAs(UnmanagedType.BStr)] string bsId, [In] [MarshalAs(UnmanagedType.BStr)] string bsTemplateId, [In] ParameterNature pn);
        [DispId(17)]
        bool DBIsDirty { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(17)] get; }
        /// <summary>
        /// This method takes both the source parameter and the target set as interface pointers,
        /// and returns the wrapper of the resulting parameter.
        /// </summary>
        [DispId(18)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IParameterItf DuplicateParameter([In] [MarshalAs(UnmanagedType.Interface)] IParameterItf pParamItfFrom, [In] [MarshalAs(UnmanagedType.Interface)] IParameterSetItf pParamSetItfTo);
    }
    /// <summary>
    /// The collection of parameter sets. It is indexed and cleared like IParameterSetItf, but it
    /// holds sets rather than parameters.
    /// </summary>
    [Guid("eb491fe1-b23d-4617-90b5-a889c406d3cc")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IParameterSetsItf
    {
        /// <summary>
        /// This indexer is also the default member through DispId 0, and it takes the same VARIANT
        /// key form.
        /// </summary>
        [DispId(0)]
        IParameterSetItf this[[In] [MarshalAs(UnmanagedType.Struct)] object vnt0BasedIdxOrId] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2)]
        IParameterSetItf AddParameterSet();
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In] [MarshalAs(UnmanagedType.Struct)] object vnt0BasedIdxOrId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void Clear();
        /// <summary>
        /// The XML text crosses as BSTR, and the encoding is a plain 32-bit integer passed through
        /// unchanged.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf ResumeParameterSetXML([In] [MarshalAs(UnmanagedType.BStr)] string bsXML, [In] int lEncoding);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterSetItf CreateLegacyParameterSet([In] [MarshalAs(UnmanagedType.BStr)] string bsCode, [In] [MarshalAs(UnmanagedType.BStr)] string bsId);
        /// <summary>
        /// Both inputs and the result cross as BSTR, so the returned string is a managed copy that
        /// the caller owns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SynchronizeSets([In] [MarshalAs(UnmanagedType.BStr)] string bsParamSetId, [In] [MarshalAs(UnmanagedType.BStr)] string bsSetXML);
    }
}
