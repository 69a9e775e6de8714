/*
 * Declares managed views of COM interfaces implemented outside .NET, each bound by its Guid to a
 * native interface. IMechanicalAPI receives COM objects for initialization, returns command text
 * as strings and takes notifications. Three entity interfaces repeat one validation trio from
 * their base. IObjectDefinition only sets values, and IPostProviderInterop reads mesh and result
 * data, partly through raw pointers. No member has a managed body: each call goes to the COM
 * object behind the interface, and the MarshalAs attributes fix how strings and booleans cross the
 * boundary.
 */
namespace Melmedex.ACT.Interop
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Melmedex.Common.Interop.WBResultReaderPlugIn;

    /// <summary>
    /// Dual interface: a caller can bind through vtable slots in declaration order or late-bind
    /// through IDispatch, so reordering or inserting members moves slots and breaks binding to the
    /// native object.
    /// </summary>
    [ComImport, Guid("c05e9d9f-0559-412c-947c-fea1fa452da6"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMechanicalAPI
    {
        /// <summary>
        /// The object argument is marshaled as an IDispatch pointer, so the callee reaches whatever
        /// is passed through late binding rather than through a typed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitAddin([In, MarshalAs(UnmanagedType.IDispatch)] object addin);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitMesh([In, MarshalAs(UnmanagedType.IDispatch)] object mesh);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitGeometry([In, MarshalAs(UnmanagedType.IDispatch)] object p);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitSimulation([In, MarshalAs(UnmanagedType.IDispatch)] object p);
        /// <summary>
        /// pBranch crosses as a bare IUnknown, unlike the IDispatch arguments of the Init methods,
        /// so the callee must query it for the interface it needs; extension crosses as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CallButtonCB([In, MarshalAs(UnmanagedType.BStr)] string extension, [In] int id, [In, MarshalAs(UnmanagedType.IUnknown)] object pBranch);
        /// <summary>
        /// The BSTR returned by the callee is turned into a managed string by the marshaler, which
        /// also frees the native BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPreCommands([In, MarshalAs(UnmanagedType.IUnknown)] object branch);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSolveCommands([In, MarshalAs(UnmanagedType.IUnknown)] object branch, int step);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPostCommands([In, MarshalAs(UnmanagedType.IUnknown)] object branch);
        /// <summary>
        /// The result is a plain int, not a bool, while firstCheck is sent as a one-byte boolean
        /// because of MarshalAs I1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int IsAnalysisValid([In, MarshalAs(UnmanagedType.IUnknown)] object branch, [In, MarshalAs(UnmanagedType.I1)] bool firstCheck);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CleanResults();
        /// <summary>
        /// Marshaled as a one-byte boolean (I1), so the native side returns a single byte, where
        /// zero means false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDeleteEntity([In, MarshalAs(UnmanagedType.IUnknown)] object entity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnClickContextMenu([In, MarshalAs(UnmanagedType.BStr)] string arg);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FillLoadEntries([In, MarshalAs(UnmanagedType.IUnknown)] object entries);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FillResultEntries([In, MarshalAs(UnmanagedType.IUnknown)] object entries);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FillActionEntries([In, MarshalAs(UnmanagedType.IUnknown)] object entries, [In] int i);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCurrentProgress([In, MarshalAs(UnmanagedType.IUnknown)] object p);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopCurrentProgress();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnMeshCleaned();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnMeshGenerated();
    }

    /// <summary>
    /// Base for the load, result and solver interfaces, which redeclare these three members in this
    /// same order.
    /// </summary>
    [ComImport, Guid("34744683-7126-44cf-962e-3908d91ba1fc"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMechanicalEntityInterop
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidParent([In, MarshalAs(UnmanagedType.IUnknown)] object parent);
        /// <summary>
        /// previousTypeEnum is passed by reference, so the native side receives the address of the
        /// int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UpdateAfterSimulationTypeChange([In] ref int previousTypeEnum);
        /// <summary>
        /// This bool has no MarshalAs, so it uses the default COM boolean marshaling (VARIANT_BOOL)
        /// rather than the one-byte form used by IsValidParent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsObjectValid();
    }

    /// <summary>
    /// A ComImport interface does not place its base interface's members in its own vtable, so the
    /// three members are declared again in the base's order and fill this interface's first slots;
    /// they hide the base members, and a call through the base type goes to the base interface
    /// instead.
    /// </summary>
    [ComImport, Guid("5cb16dce-72d4-4cf8-83fb-e18b1e14b958"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMechanicalLoadInterop : IMechanicalEntityInterop
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidParent([In, MarshalAs(UnmanagedType.IUnknown)] object parent);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UpdateAfterSimulationTypeChange([In] ref int previousTypeEnum);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsObjectValid();
    }

    /// <summary>
    /// Same three members redeclared so that they occupy this interface's first slots in the base's
    /// order.
    /// </summary>
    [ComImport, Guid("1fb5ae90-2bce-47a8-b7a8-800ff43dd590"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMechanicalResultInterop : IMechanicalEntityInterop
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidParent([In, MarshalAs(UnmanagedType.IUnknown)] object parent);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UpdateAfterSimulationTypeChange([In] ref int previousTypeEnum);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsObjectValid();
    }

    /// <summary>
    /// Same three members redeclared so that they occupy this interface's first slots in the base's
    /// order.
    /// </summary>
    [ComImport, Guid("1d4eb164-28e7-43d9-82bc-28fecdd353f7"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMechanicalSolverInterop : IMechanicalEntityInterop
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidParent([In, MarshalAs(UnmanagedType.IUnknown)] object parent);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UpdateAfterSimulationTypeChange([In] ref int previousTypeEnum);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsObjectValid();
    }

    /// <summary>
    /// IUnknown-only, with no IDispatch, so callers can bind only through the vtable; its three
    /// properties are write-only.
    /// </summary>
    [ComImport, Guid("8cfab1f2-e4b4-4254-997e-06b063b4eb1f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectDefinition
    {
        /// <summary>
        /// Each set copies the managed string into a BSTR for the duration of the call.
        /// </summary>
        string Name { [MethodImpl(MethodImplOptions.InternalCall)]
    [param: In, MarshalAs(UnmanagedType.BStr)]
    set; }
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)]
    [param: In, MarshalAs(UnmanagedType.BStr)]
    set; }
        int Version { [MethodImpl(MethodImplOptions.InternalCall)]
    [param: In]
    set; }
    }

    /// <summary>
    /// Reads mesh and result data from the COM object behind it, through counts, ID and name
    /// lookups, and raw native buffers.
    /// </summary>
    [ComImport, Guid("30e96242-33f0-4656-873e-17d891697ef2"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPostProviderInterop
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetFileName([In, MarshalAs(UnmanagedType.BStr)] string filename);
        int ResultSetCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// ResultSet can be read and written, so the selected set is state kept by the COM object
        /// across calls.
        /// </summary>
        int ResultSet { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
    set; }
        /// <summary>
        /// pData is a raw address that the callee writes through, and nothing in the signature
        /// carries its length, so the caller owns and sizes that memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetFileInfo([In] IntPtr pData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsResultOnFile(WBResult resultType);
        int NodeCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        int ElementCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        int ElementTypeCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Four ints come back through ref parameters, so C# requires each variable to be assigned
        /// before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetElementType(int etypeNum, ref int pShape, ref int pOrder, ref int pShell, ref int pStif);
        /// <summary>
        /// Hidden from editor completion by EditorBrowsable Never; both arguments are raw addresses
        /// the callee writes through.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void GetNodes(IntPtr ppNodeIDs, IntPtr ppNodeXYZs);
        /// <summary>
        /// pXYZ gives the callee the address of a double that it writes into.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetNodeByID(int NodeID, ref double pXYZ);
        /// <summary>
        /// Outputs use ref, unlike the out parameters of GetElementByID, so each must be
        /// initialized before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetElement(int elemNum, ref int pElemID, ref int pEtypeNum, ref int pRtypeNum, ref int pMtypeNum, ref int pNumNodes, ref int pNodes);
        /// <summary>
        /// The caller supplies the pNodes array; with [Out] its contents are not sent in, only
        /// filled on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetElementByID([In] int elemID, out int pEtypeNum, out int pRtypeNum, out int pMtypeNum, out int pNumNodes, [Out] int[] pNodes);
        /// <summary>
        /// Same query as GetResultSetInfoDP, with the answer returned as an int rather than a
        /// double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetResultSetInfo([In] WBResultSetInfoType type);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetResultSetInfoDP([In] WBResultSetInfoType type);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPseudoShapeData(int etypeNum, int rtypeNum, WBPseudoShapeData type, ref double pData);
        /// <summary>
        /// Settable like ResultSet, so the time is state kept by the COM object between calls.
        /// </summary>
        double ResultTime { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
    set; }
        /// <summary>
        /// Count of result types, used with GetResultNameByIndex to enumerate result names by
        /// index.
        /// </summary>
        int ResultTypeCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetResultNameByIndex([In] int index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetResultNameById([In] int id);
        /// <summary>
        /// Lookup in the opposite direction from GetResultNameById: a name sent as a BSTR returns
        /// an int id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetResultIdByName([In, MarshalAs(UnmanagedType.BStr)] string ResultName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComponentName([In, MarshalAs(UnmanagedType.BStr)] string ResultName, [In] int inum);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetComponentCount([In, MarshalAs(UnmanagedType.BStr)] string ResultName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetMechanicalComponentCount([In, MarshalAs(UnmanagedType.BStr)] string ResultName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        WBResultDataType GetMechanicalResultDataType([In, MarshalAs(UnmanagedType.BStr)] string ResultName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        WBResultDataStyle GetMechanicalResultDataStyle([In, MarshalAs(UnmanagedType.BStr)] string ResultName);
        /// <summary>
        /// Three raw addresses with no lengths, so the callee writes into buffers that the caller
        /// must size.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetStepInfo([In] IntPtr loadSteps, [In] IntPtr subSteps, [In] IntPtr cumIter);
        /// <summary>
        /// Marshaled as a one-byte boolean (I1) when read and when written, and settable, so the
        /// flag is state held by the COM object.
        /// </summary>
        bool Imaginary { [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
    get; [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In, MarshalAs(UnmanagedType.I1)]
    set; }
        /// <summary>
        /// Read-only one-byte boolean.
        /// </summary>
        bool UseExternalReader { [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
    get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetResultUnitType([In, MarshalAs(UnmanagedType.BStr)] string ResultName, [In, MarshalAs(UnmanagedType.BStr)] string ComponentName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetInfo([In] WBResultReaderInfoType type);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInfo([In] WBResultReaderInfoType type, [In] int newVal);
        /// <summary>
        /// hasImaginary comes back as a one-byte boolean; infoSize and valueSize are out ints with
        /// no input value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetValuesInfo([In, MarshalAs(UnmanagedType.BStr)] string resultName, [MarshalAs(UnmanagedType.I1)] out bool hasImaginary, out int infoSize, out int valueSize);
        /// <summary>
        /// Like GetValuesInfo but also takes a meshId and reports no imaginary flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBodyValuesInfo([In, MarshalAs(UnmanagedType.BStr)] string resultName, [In] int meshId, out int infoSize, out int valueSize);
        /// <summary>
        /// Takes only four raw pointers and no sizes, so any buffer lengths have to come from
        /// elsewhere; GetValuesInfo and GetBodyValuesInfo are the members here that return sizes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetValues([In] IntPtr ids, [In] IntPtr indices, [In] IntPtr lengths, [In] IntPtr values);
        /// <summary>
        /// One-byte boolean return (I1) for the result named by a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContactResult([MarshalAs(UnmanagedType.BStr)] string ResultName);
    }
}
