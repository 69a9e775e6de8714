/*
 * Declares managed views of native dual COM interfaces so .NET code can reach the
 * parameter-manager objects through runtime-callable wrappers. The path runs from
 * IAttributeManagerItf, which indexes and filters attributes, to IAttributeItf, which exposes a
 * template and named values. Each value hands back an untyped container. The Boolean, continuous
 * and output interfaces describe single parameters. No managed state is kept: every getter, setter
 * and method forwards to the native object, and a failing HRESULT comes back as an exception.
 */
namespace Melmedex.DesignXplorer.ParameterManager
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because the interface is ComImport and dual, the order of its members sets the vtable slots
    /// used for early-bound calls. Reordering or inserting members sends calls to the wrong slot,
    /// even though late-bound calls by DispId would still work.
    /// </summary>
    [ComImport, Guid("1ebc3849-7de4-4258-9234-9e98f2fe4c34"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAttributeItf
    {
        /// <summary>
        /// The name crosses as a BSTR both ways; the marshaller allocates and frees the native
        /// string, so callers see only managed strings.
        /// </summary>
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        int Count { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Parent returns another wrapper of the same interface, so ancestors are reached by
        /// repeated calls.
        /// </summary>
        [DispId(3)]
        IAttributeItf Parent { [return: MarshalAs(UnmanagedType.Interface)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void CommitTemplate();
        /// <summary>
        /// CopyTo writes into a destination supplied by the caller rather than returning a new
        /// object; the parameter name asks for an empty attribute.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void CopyTo([In, MarshalAs(UnmanagedType.Interface)] ParameterManager.IAttributeItf pEmptyAttributeTo);
        [DispId(6)]
        ParameterManager.IAttributeTemplateItf AttributeTemplate { [return: MarshalAs(UnmanagedType.Interface)] [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// A parameterized property getter appears as a plain method named get_AttributeValue. The
        /// object argument is passed as a VARIANT, so the caller picks its runtime type, a number
        /// or a string as the parameter name describes.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ParameterManager.IAttributeValueItf get_AttributeValue([In, MarshalAs(UnmanagedType.Struct)] object vtIndex0BasedOrValueName);
        [DispId(8)]
        string ID { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    [ComImport, Guid("182e3c79-400c-4798-b516-e545203d278d"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAttributeTemplateItf
    {
        /// <summary>
        /// Adds one typed, named slot to the template; the getters below read a slot back by its
        /// zero-based position, from 0 up to Count minus one.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void AddAttributeValueType([In] ParameterManager.Types t, [In, MarshalAs(UnmanagedType.BStr)] string bsName);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        ParameterManager.Types get_AttributeValueType([In] int lIndex0Based);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AttributeValueName([In] int lIndex0Based);
        [DispId(4)]
        int Count { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        /// <summary>
        /// Removal and Clear change Count, so indexes cached before the call may no longer match
        /// the same slot.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAttributeValueType([In] int lIndex0Based);
    }

    [ComImport, Guid("f54d8061-829d-4648-929b-7db634cf80d0"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAttributeManagerItf
    {
        /// <summary>
        /// DispId 0 makes the indexer the default member, so late-bound clients can call manager(x)
        /// without naming it; the key is a VARIANT, as with get_AttributeValue.
        /// </summary>
        [DispId(0)]
        ParameterManager.IAttributeItf this[[In, MarshalAs(UnmanagedType.Struct)] object vt_Idx0BasedOrID] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The managed bool vbInverse is marshalled as a VARIANT_BOOL, the default for bool on COM
        /// interface methods.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ParameterManager.IAttributeCollectionItf Filter([In] FilterFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string bsSearchString, [In] bool vbInverse);
        [DispId(2)]
        int Count { [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [ComImport, Guid("65beb535-4d3d-4d72-9a8c-e85e6e1060f1"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAttributeValueItf
    {
        [DispId(1)]
        string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        ParameterManager.Types AttributeValueType { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// ValueContainer is typed as object and marshalled as IDispatch, so callers cast it to the
        /// specific parameter interface they need. That cast performs a QueryInterface and throws
        /// InvalidCastException when the native object lacks the interface.
        /// </summary>
        [DispId(3)]
        object ValueContainer { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Configurations are handled as strings throughout: the getters return BSTRs and
    /// ActivateConfiguration takes one.
    /// </summary>
    [ComImport, Guid("bfbc17f0-1eff-4db3-82eb-a489cd792753"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IConfigurationManagerItf
    {
        [DispId(1)]
        string NewConfiguration { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void ActivateConfiguration([In, MarshalAs(UnmanagedType.BStr)] string bsConfigId);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void SaveCurrentConfiguration();
        [DispId(4)]
        string ActiveConfiguration { [return: MarshalAs(UnmanagedType.BStr)] [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void RestoreBaseConfiguration();
    }

    [ComImport, Guid("a2695372-3b0f-4de5-8414-3d2c6dabcdc9"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBooleanItf
    {
        /// <summary>
        /// All four value properties are plain 32-bit ints rather than bool, so no VARIANT_BOOL
        /// conversion happens; the native object decides which numbers they hold.
        /// </summary>
        [DispId(1)]
        int FirstValue { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        int SecondValue { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        int CurrentValue { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        int InitialValue { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Nature and Access are read-only and carry DispIds 5 and 6 here but 2 and 3 on the output
        /// interfaces, so late-bound code cannot reuse one cached DispId across these interfaces.
        /// </summary>
        [DispId(5)]
        ParameterManager.ParameterNature Nature { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(6)]
        ParameterManager.ParameterAccess Access { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; }
    }

    [ComImport, Guid("2257ef02-9aa5-4ef2-a42f-e1a28eab6862"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContinuousItf
    {
        /// <summary>
        /// Every value and bound is a double; LowerBound and UpperBound are set separately, and
        /// nothing on the managed side checks their order.
        /// </summary>
        [DispId(1)]
        double CurrentValue { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        double UpperBound { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        double LowerBound { [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        double InitialValue { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(5)]
        ParameterManager.ParameterNature Nature { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(6)]
        ParameterManager.ParameterAccess Access { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; }
        /// <summary>
        /// AddLevel, ClearLevels and RemoveLevel change the list that NumberOfLevels counts and
        /// that the index getters read.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void AddLevel([In] double dLevel);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void ClearLevels();
        [DispId(9)]
        int CurrentLevelIndex { [DispId(9), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(9)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The level lookups are parameterized getters and so appear as get_ methods; one maps a
        /// double level to its int index, the other maps an index back to the level.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        int get_IndexOfLevel([In] double dLevel);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        double get_LevelByIndex([In] int lIndex);
        [DispId(12)]
        int NumberOfLevels { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; }
        /// <summary>
        /// NumberOfSteps, StepInterval and StepDefinition are separate settable properties; the
        /// enum is the only one here that can tell which of the first two applies.
        /// </summary>
        [DispId(13)]
        int NumberOfSteps { [DispId(13), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] [param: In] set; }
        [DispId(14)]
        double StepInterval { [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(14)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(15)]
        ParameterManager.StepDefinition StepDefinition { [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] [param: In] set; }
        /// <summary>
        /// 0x10 and 0x11 are DispIds 16 and 17, continuing the sequence after 15.
        /// </summary>
        [DispId(0x10)]
        bool UseLevels { [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)] [param: In] set; }
        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveLevel([In] int index);
    }

    [ComImport, Guid("42d0e5cd-7ace-44bd-a1fc-14328f5472aa"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContinuousOutputItf
    {
        /// <summary>
        /// Unlike IContinuousItf, an output has a single Value with no bounds or levels, and its
        /// Value uses DispId 1.
        /// </summary>
        [DispId(1)]
        double Value { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        ParameterManager.ParameterNature Nature { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(3)]
        ParameterManager.ParameterAccess Access { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("2fc511d6-e959-46af-b64d-7d84a4802815")]
    public interface IDerivedOutputItf
    {
        /// <summary>
        /// The equation is a BSTR that can be read and replaced; Value below is also settable, with
        /// DispId 4 rather than 1 as on IContinuousOutputItf.
        /// </summary>
        [DispId(1)]
        string Equation { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2)]
        ParameterManager.ParameterNature Nature { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; }
        [DispId(3)]
        ParameterManager.ParameterAccess Access { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; }
        /// <summary>
        /// Nature and Access sit at DispIds 2 and 3 here, so Value comes last in both vtable and
        /// DispId order, and it must stay last to keep the early-bound slots aligned.
        /// </summary>
        [DispId(4)]
        double Value { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In] set; }
    }
}
