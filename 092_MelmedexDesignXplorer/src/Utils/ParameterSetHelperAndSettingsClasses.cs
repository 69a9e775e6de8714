/*
 * Declares two COM classes that managed code can create with new: each is ComImport with a Guid
 * and FCanCreate, so constructing one creates the registered COM object. Every member is extern
 * InternalCall, so each call goes straight to that object and no logic runs in managed code. The
 * helper class works over a parameter set and its derived calculations. The settings class is a
 * keyed collection of values that the helper accepts through ParameterValues,
 * CalculateDerivedWithParameterValues and CopyToParameterValues. Strings cross the boundary as
 * BSTR, object values as VARIANT and interface arguments as COM interface pointers.
 */
namespace Melmedex.DesignXplorer.Utils
{
    using Melviren.ComponentSystem;

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #pragma warning disable 1591

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM clients reach these
    /// members only through IDXParameterSetHelper. Calls are dispatched through that interface,
    /// which is why every member is virtual extern with matching marshaling.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("34605138-4629-4d95-8d0d-716e3c92ced4"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class _DXParameterSetHelperClass : IDXParameterSetHelper
    {
        /// <summary>
        /// Each accessor carries its own attributes because marshaling is set per accessor: the
        /// getter returns a COM interface pointer and the setter takes one.
        /// </summary>
        public virtual extern ParameterManager.IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalculateDerived([In, MarshalAs(UnmanagedType.BStr)] string bsParamId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalculateDerivedWithDesignSet([In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);
        public virtual extern IDXSettings ParameterValues { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalculateDerivedWithParameterValues([In, MarshalAs(UnmanagedType.Interface)] IDXSettings pParameterValues);
        public virtual extern int EnabledCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int DisabledCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int DerivedCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Takes an argument, so it is a parameterised COM property exposed as a get_ method, which
        /// a C# property cannot express; the same holds for get_Count and get_FilteredCount. The
        /// bool crosses as VARIANT_BOOL, the COM interop default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_InputCount([In] bool vbEnabledOnly);
        public virtual extern int OutputCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int PDSOutputCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_Count([In] bool vbEnabledOnly);
        public virtual extern bool HasOnlyUncertaintyInputVariables { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ParameterManager.IParameterItf First([In] int iFilter);
        /// <summary>
        /// Next takes no filter or position, so the enumeration it continues is state the COM
        /// object keeps from the preceding First call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ParameterManager.IParameterItf Next();
        public virtual extern bool HasPDSInput { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool HasPDSOutput { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool HasDesignVariableInput { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool HasDesignVariableOutput { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int get_FilteredCount([In] int iFilter);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IListCpp CalculateDerivedWithDesignSetList();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyToParameterValues([In, MarshalAs(UnmanagedType.Interface)] IDXSettings pValues);
        public virtual extern bool IsParetoGAAvailable { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// Same coclass pattern as the helper: new _DXSettingsClass() creates the COM object, which can
    /// then be filled and passed wherever an IDXSettings is expected, such as ParameterValues.
    /// </summary>
    [ComImport, Guid("2b00bae5-51e7-45db-9750-5eba69dcc886"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class _DXSettingsClass : IDXSettings
    {
        /// <summary>
        /// vtSetting is marshaled as a VARIANT (UnmanagedType.Struct), so a boxed primitive or a
        /// string reaches the COM side as the matching variant type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void put_Setting([In, MarshalAs(UnmanagedType.BStr)] string bsKey, [In, MarshalAs(UnmanagedType.Struct)] object vtSetting);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Setting([In, MarshalAs(UnmanagedType.BStr)] string bsKey);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_Exists([In, MarshalAs(UnmanagedType.BStr)] string bsKey);
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Default indexed property that reads by zero-based position rather than by key. Pair it
        /// with get_Key at the same index to learn which key the value belongs to.
        /// </summary>
        public virtual extern object this[[In] int index0Based] { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Key([In] int index0Based);
        /// <summary>
        /// pUnk is marshaled as a bare IUnknown pointer, so any COM-visible object can be passed;
        /// which further interface it must support is decided on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveToFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ResumeFromFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveSetting([In, MarshalAs(UnmanagedType.BStr)] string bsKey);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IDXSettings pOther);
        /// <summary>
        /// Returns both the key and its value through out parameters, as a BSTR and a VARIANT, in
        /// one call across the boundary instead of separate get_Key and indexer calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void get_KeySetting([In] int index0Based, [Out, MarshalAs(UnmanagedType.BStr)] out string bsKey, [Out, MarshalAs(UnmanagedType.Struct)] out object vtSetting);
    }

    #pragma warning restore 1591
}
