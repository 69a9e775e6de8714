/*
 * Declares managed views of COM interfaces that the runtime binds to unmanaged objects by the GUID
 * on each one, so no member has a managed body. A caller can ask
 * IApplicationRepository.GetApplication for an application by context name, receive
 * IApplicationInterop, and cast it to IDMApplication or IDSApplication. Both of those interfaces
 * repeat the base properties with new, so their slot tables begin with the same two getters.
 * Entities come back as bare IUnknown objects that must be cast again before use. Declaration
 * order inside each interface fixes the vtable slot each call reaches, so members cannot be
 * reordered, inserted or removed without the same change on the unmanaged side.
 */
using System.Runtime.InteropServices;
namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// ComImport means the runtime supplies the implementation through a runtime-callable wrapper,
    /// and casting a COM object to this type sends a QueryInterface for the Guid below. Being dual,
    /// the interface derives from IDispatch, so its own methods start after the seven IUnknown and
    /// IDispatch slots.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("7132c363-e038-494d-9d29-092bd4fd5203")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IApplicationContextInterop
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetSimEntityById([System.Runtime.InteropServices.In] int simId);
    }

    /// <summary>
    /// Works as the common base that a repository lookup returns. Its two getters take the first
    /// two custom slots, in the order written.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("82a7498c-d551-467e-829b-9bfbbbf90c88")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IApplicationInterop
    {
        /// <summary>
        /// Marshaled as Interface, so the getter returns a typed wrapper for IPostProviderInterop
        /// rather than a bare object.
        /// </summary>
        Melmedex.ACT.Interop.IPostProviderInterop PostProvider
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Returns the context object, whose GetSimEntityById resolves numeric ids to entities.
        /// </summary>
        Melmedex.ACT.Interop.IApplicationContextInterop ApplicationContext
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Serves as the entry point to the application objects; its single method turns a context name
    /// into an application interface.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("38ae9a29-b03b-4ecd-92ec-f521b3275d5b")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IApplicationRepository
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Melmedex.ACT.Interop.IApplicationInterop GetApplication([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string contextName);
    }

    /// <summary>
    /// Groups two generator calls that take the same pair of arguments and one flag query.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("a570f164-d25f-4e8c-a0e6-a4424e01010d")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IAutomationTools
    {
        /// <summary>
        /// Each argument is marshaled as an IDispatch pointer. A COM object passes through as its
        /// own IDispatch, while a managed object is wrapped in a COM-callable wrapper first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GenerateReport(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object pWB,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object pDS);

        /// <summary>
        /// Has the same signature as GenerateReport but occupies its own slot, so swapping the two
        /// declarations would swap which native method runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GenerateWrapper(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object pWB,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object pDS);

        /// <summary>
        /// The I1 return reads a single byte, where zero is false and any other value is true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCont();
    }

    /// <summary>
    /// COM interop does not lay inherited members into a derived interface's vtable. For that
    /// reason the base properties are declared again here with new, in the base order, so they fill
    /// the first two slots just as in IApplicationInterop.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("7916428a-8a7d-4be8-a0cb-7630c64ad8e7")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IDMApplication : Melmedex.ACT.Interop.IApplicationInterop
    {
        /// <summary>
        /// The new modifier hides the base member in C#. Through an IDMApplication reference this
        /// getter's slot is called, and through an IApplicationInterop reference the base slot is
        /// called; both resolve on the same native object.
        /// </summary>
        new Melmedex.ACT.Interop.IPostProviderInterop PostProvider
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Mirrors the base ApplicationContext getter and must stay second among the custom slots.
        /// </summary>
        new Melmedex.ACT.Interop.IApplicationContextInterop ApplicationContext
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The wb and ag arguments are passed as IDispatch pointers and parentProcess as a 32-bit
        /// value. The marshaler adds no checks, so null objects reach the native side unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Initialize(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object wb,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object ag,
            [System.Runtime.InteropServices.In]
            int parentProcess);

        /// <summary>
        /// The feature id goes by value next to an IDispatch argument. Whatever mode this opens is
        /// held on the native object, not returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OpenCreationMode(
            [System.Runtime.InteropServices.In]
            int featureId,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object feature);

        /// <summary>
        /// Takes no arguments and returns nothing, so the only sign of failure is the exception
        /// raised from a failing HRESULT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CloseCreationMode();

        /// <summary>
        /// Has the same shape as IApplicationContextInterop.GetSimEntityById, and the result
        /// likewise needs a cast before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetSimEntityFromId([System.Runtime.InteropServices.In] int tid);

        /// <summary>
        /// The int travels as the method's retval. It is the only size reported on this interface,
        /// and GetSavedArray and LoadFromArray take no length of their own for a saved block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SaveAndGetSize();

        /// <summary>
        /// The nint is passed as a raw pointer-sized value with no length, so the marshaler neither
        /// sizes nor copies anything. The caller owns the memory and must keep it valid and large
        /// enough for what the callee writes. For example, if SaveAndGetSize returned 4096, a block
        /// from Marshal.AllocHGlobal(4096) can be passed here and released with Marshal.FreeHGlobal
        /// after the bytes are copied out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetSavedArray([System.Runtime.InteropServices.In] nint buffer);

        /// <summary>
        /// The array is passed In only, as a pointer to its bytes, and nothing is copied back.
        /// SizeParamIndex = 0 names size as the element count. On this managed-to-native call the
        /// callee reads as many bytes as size states, so passing buffer.Length keeps the two counts
        /// equal, for example size 10 with a 10-byte array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadFromArray(
            [System.Runtime.InteropServices.In] int size,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 0)]
            byte[] buffer);

        /// <summary>
        /// The getter returns one I1 byte, read as in GetCont.
        /// </summary>
        bool ExtensionsLoaded
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
        }

        /// <summary>
        /// The geo argument is marshaled as IDispatch and propName as a call-scoped BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnApplyButton(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object geo,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string propName);

        /// <summary>
        /// Takes the same argument pair as OnApplyButton but uses a separate slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnCancelButton(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object geo,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string propName);

        /// <summary>
        /// Only the integer tid crosses the boundary. It carries the same parameter name as
        /// GetSimEntityFromId's argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DeleteEntity([System.Runtime.InteropServices.In] int tid);

        /// <summary>
        /// Both objects are handed over as IDispatch pointers, with managed objects wrapped as
        /// described for GenerateReport.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DrawListView(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object listView,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object feature);

        /// <summary>
        /// Uses the same geo and propName pair, and the same marshaling, as OnApplyButton.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSelectProperty(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object geo,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string propName);

        /// <summary>
        /// Returns nothing on this interface, whereas IDSApplication's ExecuteCommand of the same
        /// name returns a VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExecuteCommand(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string extNAme,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string cmd);

        /// <summary>
        /// The extension name and file path both go over as BSTRs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExecuteCommandFile(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string extNAme,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string filePath);

        /// <summary>
        /// Holds the last slot of IDMApplication. Only members declared after it leave every
        /// earlier slot where it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();
    }

    /// <summary>
    /// Repeats the base properties in the same way and for the same vtable reason as
    /// IDMApplication. Its own members then follow in a separate order, and that order alone fixes
    /// this interface's slots.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("72959cb9-b017-4a20-bfa1-9484fb4f9971")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IDSApplication : Melmedex.ACT.Interop.IApplicationInterop
    {
        /// <summary>
        /// Must stay first so that it matches the base interface's first custom slot.
        /// </summary>
        new Melmedex.ACT.Interop.IPostProviderInterop PostProvider
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Must stay second, after PostProvider.
        /// </summary>
        new Melmedex.ACT.Interop.IApplicationContextInterop ApplicationContext
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Has the same layout as IDMApplication.Initialize, except that the second IDispatch
        /// argument is named ds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Initialize(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object wb,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            object ds,
            [System.Runtime.InteropServices.In]
            int parentProcess);

        /// <summary>
        /// Sits third here but last on IDMApplication, so a shared name implies no shared slot
        /// index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Takes no arguments, and any failure shows up only as a COMException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FireMeshChanged();

        /// <summary>
        /// Returns the entity as a bare IUnknown, as on IDMApplication.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        object GetSimEntityFromId([System.Runtime.InteropServices.In] int tid);

        /// <summary>
        /// Both ids travel as 32-bit values by value, and nothing comes back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RegisterIds(
            [System.Runtime.InteropServices.In] int actId,
            [System.Runtime.InteropServices.In] int appId);

        /// <summary>
        /// The new object is marshaled as IUnknown. A managed object passed here is exposed through
        /// a COM-callable wrapper, while an existing COM object passes through unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DuplicateEntity(
            [System.Runtime.InteropServices.In] int actId,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            object newAppObject);

        /// <summary>
        /// Returns the size through the retval, as in IDMApplication.SaveAndGetSize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SaveAndGetSize();

        /// <summary>
        /// Takes a caller-owned raw pointer with no length, under the same rules as
        /// IDMApplication.GetSavedArray.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetSavedArray([System.Runtime.InteropServices.In] nint buffer);

        /// <summary>
        /// SizeParamIndex = 0 again names size as the count. Keep it equal to buffer.Length, as on
        /// IDMApplication.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadFromArray(
            [System.Runtime.InteropServices.In] int size,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeParamIndex = 0)]
            byte[] buffer);

        /// <summary>
        /// The getter's return is marshaled as a single I1 byte.
        /// </summary>
        bool ExtensionsLoaded
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
        }

        /// <summary>
        /// Takes no arguments; the paired OnAfterGeometryUpdate occupies the next slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnBeforeGeometryUpdate();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnAfterGeometryUpdate();

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnAfterRemove();

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnReady();

        /// <summary>
        /// The folder path is passed as a call-scoped BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnLoad(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string currentFolder);

        /// <summary>
        /// Has the same signature as OnLoad, one slot later.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSave(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string currentFolder);

        /// <summary>
        /// Takes no arguments; OnDraw2D follows it in the next slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDraw();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDraw2D();

        /// <summary>
        /// The uint goes over as an unsigned 32-bit value. Because the flag is marked I1, it is
        /// sent as one byte: 1 for true and 0 for false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnBodySupressStateChange(
            [System.Runtime.InteropServices.In] uint refId,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            bool suppressed);

        /// <summary>
        /// The Struct return means the result arrives as a VARIANT, which the marshaler turns into
        /// a managed object by its type tag. For example, a VT_I4 becomes a boxed int, a VT_BSTR
        /// becomes a string, and VT_EMPTY becomes null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ExecuteCommand(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string extNAme,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string cmd);

        /// <summary>
        /// The whole buffer travels as one BSTR, so it is text rather than the byte array taken by
        /// LoadFromArray.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadFromString(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string buffer);

        /// <summary>
        /// The key is passed as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadAppData(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string key);

        /// <summary>
        /// The returned BSTR is copied into a managed string and the native copy is freed by the
        /// marshaler. environmentDSId goes over as an unsigned 32-bit value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCommands(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string location,
            [System.Runtime.InteropServices.In] uint environmentDSId);

        /// <summary>
        /// The default for value2 is filled in by the C# compiler at the call site, so COM always
        /// receives three ints. For example, SetSolverData(t, 5) sends (t, 5, 0).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetSolverData(
            [System.Runtime.InteropServices.In] int solverDataType,
            [System.Runtime.InteropServices.In] int value1,
            [System.Runtime.InteropServices.In] int value2 = (int)0);

        /// <summary>
        /// Carries a string beside the type and integer value, with the string sent as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetStringSolverData(
            [System.Runtime.InteropServices.In] int solverDataType,
            [System.Runtime.InteropServices.In] int _value,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string stringValue);

        /// <summary>
        /// The result comes back through the out parameter, not the return, so callers write
        /// GetSolverData(type, out var v).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetSolverData(
            [System.Runtime.InteropServices.In] int solverDataType,
            out int _value);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearSolverData();

        /// <summary>
        /// The getter returns one byte, read with the I1 rule.
        /// </summary>
        bool HasPendingBuffers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
        }

        /// <summary>
        /// Takes no arguments, and any failure raises a COMException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ProcessUIEvents();

        /// <summary>
        /// Converts a name passed as a BSTR into an int that comes back through the retval.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetQuantityTypeFromQuantityName(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string quantityName);

        /// <summary>
        /// Has the same signature as IDMApplication.ExecuteCommandFile but sits at this interface's
        /// own slot.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExecuteCommandFile(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string extNAme,
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string filePath);

        /// <summary>
        /// An int needs no MarshalAs, and the getter returns the count directly.
        /// </summary>
        int ExtensionsLoadedCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// This interface derives from IUnknown only, so its methods start right after IUnknown's three
    /// slots. Unlike the dual interfaces above, it cannot be called late-bound through IDispatch.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("3a0c4b06-96fd-492d-8feb-c847acc0efbb")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDefinitionIdentifier
    {
        /// <summary>
        /// Each string getter returns a BSTR that the marshaler copies into a managed string and
        /// then frees.
        /// </summary>
        string UniqueId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        string GUID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        string ShortId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        string Format
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Carries no MarshalAs, so the type's default interop marshaling applies.
        /// </summary>
        Melmedex.ACT.Interop.DefinitionVersion Version
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// The return is one I1 byte, read the same way as in GetCont.
        /// </summary>
        bool HasGUID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
        }
        /// <summary>
        /// Uses the same one-byte return as HasGUID.
        /// </summary>
        bool HasShortId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
            get;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsEqual(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            Melmedex.ACT.Interop.IDefinitionIdentifier other,
            [System.Runtime.InteropServices.In] bool matchFormat = true,
            [System.Runtime.InteropServices.In] bool matchVersion = true);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsEqualOrNewer(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            Melmedex.ACT.Interop.IDefinitionIdentifier other,
            [System.Runtime.InteropServices.In] bool matchFormat = true);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsOlder(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            Melmedex.ACT.Interop.IDefinitionIdentifier other,
            [System.Runtime.InteropServices.In] bool matchFormat = true);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Serialize();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Deserialize(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string _value);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InitializeFromName(
            [System.Runtime.InteropServices.In]
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            string name);
    }
}
