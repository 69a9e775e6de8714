/*
 * Declares COM interop interfaces that let managed code call native objects for distribution
 * statistics, one-, two- and three-dimensional matrices of doubles, optimizer creation and
 * parameter-set queries. Each interface is IUnknown-based, so the runtime calls members by vtable
 * slot in declaration order, not by name, and each property or indexer accessor takes its own
 * slot. None uses PreserveSig, so a failing HRESULT surfaces as a managed exception, and the
 * declared return value is the native retval. The matrix interfaces share one shape: Create,
 * Destroy, ReDim, bound and value access, SaveData/ResumeData with an IUnknown, and an Array
 * exchanged as a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CIndex = System.Int32;

namespace Melmedex.DesignXplorer.Utils
{
    /// <summary>
    /// The Guid must equal the native interface ID, because casting a COM object to this interface
    /// issues QueryInterface with it and throws InvalidCastException when the object does not
    /// answer.
    /// </summary>
    [ComImport, Guid("5a8a729f-f04c-4357-9846-0a237fa0ad7c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXDistributionHelper
    {
        /// <summary>
        /// Settings arrive as a typed IDXSettings pointer, since MarshalAs Interface passes that
        /// interface itself rather than IUnknown or IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Init([In][MarshalAs(UnmanagedType.Interface)] IDXSettings pSettings);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvalMean();
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvalStdDev();
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvalSkewness();
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvalKurtosis();
        /// <summary>
        /// EvalPdf and EvalCdf each take one quantile and return a double, unlike the four moment
        /// getters above, which take no argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvalPdf([In] double dblQuantile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvalCdf([In] double dblQuantile);
    }
    [ComImport, Guid("bb09fba8-f950-4da9-9025-e3baceb3fcbe"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXMatrix1D
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Create([In] CIndex lSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Destroy();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReDim([In] CIndex lNewSize);
        /// <summary>
        /// Dimensions sits between ReDim and get_UBound, so its getter owns the slot after ReDim;
        /// moving it shifts every later slot in the interface.
        /// </summary>
        int Dimensions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// The bound is a method rather than a property because it takes the dimension number as an
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        CIndex get_UBound([In] CIndex lDim1Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Value([In] CIndex lIndex1Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_Value([In] CIndex lIndex1Based, [In] double pVal);
        /// <summary>
        /// SaveData and ResumeData accept any COM object as a plain IUnknown, so nothing on the
        /// managed side limits which object is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveData([In][MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResumeData([In][MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a VARIANT in both directions, so a
        /// managed array assigned here travels as a SAFEARRAY inside that VARIANT.
        /// </summary>
        object Array
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// A bool in a COM interface with no MarshalAs marshals as VARIANT_BOOL, a 16-bit value
        /// where true is -1, not as a 4-byte Win32 BOOL.
        /// </summary>
        bool IsPersistent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("2da432a4-c88d-4c54-8235-ce8c6b999b3e")]
    public interface IDXMatrix2D
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Create([In] CIndex lRows, [In] CIndex lCols);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Destroy();
        /// <summary>
        /// Only a new row count is passed, so this call has no parameter for a column count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReDim([In] CIndex lNewRowSize);
        int Dimensions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        CIndex get_UBound([In] CIndex lDim1Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Value([In] CIndex lRowIndex1Based, [In] CIndex lColIndex1Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_Value([In] CIndex lRowIndex1Based, [In] CIndex lColIndex1Based, [In] double pVal);
        /// <summary>The value at a row and a column (1-based), as get_Value/put_Value.</summary>
        double this[CIndex lRowIndex1Based, CIndex lColIndex1Based] { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>UBound[dim], as get_UBound.</summary>
        DXBoundIndexer UBound { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// SaveData comes after the indexer's getter and setter and the UBound getter, so those
        /// three slots lie between put_Value and SaveData; reordering those lines breaks every call
        /// from SaveData onward.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveData([In][MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResumeData([In][MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        object Array
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// CopyTo exists only on the two-dimensional matrix and takes the target as an IDXMatrix2D
        /// pointer; the pointer is [In], yet the callee can still change the object behind it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyTo([In][MarshalAs(UnmanagedType.Interface)] IDXMatrix2D pCopy);
        bool IsPersistent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("003b4505-aac9-48ba-b39d-5b4ddc327488")]
    public interface IDXMatrix3D
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Create([In] CIndex lNumDim1, [In] CIndex lNumDim2, [In] CIndex lNumDim3);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Destroy();
        /// <summary>
        /// The three-dimensional ReDim takes new sizes for the first two dimensions only, so the
        /// third dimension has no size parameter here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReDim([In] CIndex lNewDim1Size, [In] CIndex lNewDim2Size);
        int Dimensions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        CIndex get_UBound([In] CIndex lDim1Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Value([In] CIndex lDim1Index1Based, [In] CIndex lDim2Index1Based, [In] CIndex lDim3Index1Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_Value([In] CIndex lDim1Index1Based, [In] CIndex lDim2Index1Based, [In] CIndex lDim3Index1Based, [In] double pVal);
        /// <summary>Value[i, j, k] (1-based), as get_Value/put_Value.</summary>
        DXIndexer<double> Value { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveData([In][MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResumeData([In][MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        object Array
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        bool IsPersistent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
    [ComImport, Guid("34240011-f42f-4079-9db5-d29b288306fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXOptimizerFactory
    {
        /// <summary>
        /// The method name crosses as a BSTR, and the result returns as an IOptimizationMethod
        /// interface pointer rather than IUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melmedex.DesignXplorer.API.Optimization.IOptimizationMethod CreateOptimizer([In][MarshalAs(UnmanagedType.BStr)] string bsMethodName);
    }
    [ComImport, Guid("bb812553-1a1f-4301-982f-c6337698aae3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXParameterSetHelper
    {
        /// <summary>
        /// ParameterSet is declared first, so its getter and setter own the first two slots after
        /// IUnknown's own methods.
        /// </summary>
        Melmedex.DesignXplorer.ParameterManager.IParameterSetItf ParameterSet
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// Derived values can be recalculated from four inputs: a parameter ID as a BSTR, an
        /// IDesignSet, an IDXSettings of values, or with no argument, which returns an IListCpp.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CalculateDerived([In][MarshalAs(UnmanagedType.BStr)] string bsParamId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CalculateDerivedWithDesignSet([In][MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);
        IDXSettings ParameterValues
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// The IDXSettings passed here is a separate argument from the ParameterValues property
        /// declared just above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CalculateDerivedWithParameterValues([In][MarshalAs(UnmanagedType.Interface)] IDXSettings pParameterValues);
        int EnabledCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        int DisabledCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        int DerivedCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// get_InputCount and get_Count take the enabled-only flag as a VARIANT_BOOL, so one slot
        /// serves both the filtered and the unfiltered count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_InputCount([In] bool vbEnabledOnly);
        int OutputCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        int PDSOutputCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_Count([In] bool vbEnabledOnly);
        bool HasOnlyUncertaintyInputVariables
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// First takes the same int filter as get_FilteredCount; Next takes no arguments and
        /// returns the same parameter interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melmedex.DesignXplorer.ParameterManager.IParameterItf First([In] int iFilter);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melmedex.DesignXplorer.ParameterManager.IParameterItf Next();
        bool HasPDSInput
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        bool HasPDSOutput
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        bool HasDesignVariableInput
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        bool HasDesignVariableOutput
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_FilteredCount([In] int iFilter);
        /// <summary>
        /// pValues is an [In] interface pointer, so only the reference crosses the boundary; any
        /// values written go into the object that pointer refers to.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyToParameterValues([In][MarshalAs(UnmanagedType.Interface)] IDXSettings pValues);
        bool IsParetoGAAvailable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        /// <summary>
        /// This last member owns the final vtable slot, so any member added to the native interface
        /// must be declared after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Melviren.ComponentSystem.IListCpp CalculateDerivedWithDesignSetList();
    }
}
