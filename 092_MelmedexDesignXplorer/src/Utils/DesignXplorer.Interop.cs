/*
 * Declares three COM interfaces that managed code calls through their native vtables. The first is
 * a keyed store of VARIANT values with copy and persistence calls. The second is a statistics
 * object fed with matrix samples and queried by index. The third is a column-oriented settings
 * object that the statistics interface exposes through two properties. None has a managed body:
 * the runtime builds each call from the attributes, so every member's position, signature and
 * marshaling must match the native interface exactly. Because PreserveSig is not applied, a
 * failing HRESULT surfaces as an exception, and each declared return value is the native
 * out-retval argument.
 */
namespace Melmedex.DesignXplorer.Utils
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Being IUnknown-based, this interface is called only by vtable slot, and slots follow
    /// declaration order right after the three IUnknown methods. Inserting, removing or reordering
    /// a member shifts every later slot, so calls land on the wrong native function. The Guid is
    /// the identity used when a COM object is cast to this type.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("d3172765-4281-4bac-a9d4-fcd4f61a515c")]
    public interface IDXSettings
    {
        /// <summary>
        /// Both arguments are converted on each call: the string becomes a BSTR that the marshaler
        /// allocates and frees, and the object becomes a VARIANT. Only values that a VARIANT can
        /// represent can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_Setting([In, MarshalAs(UnmanagedType.BStr)] string bsKey, [In, MarshalAs(UnmanagedType.Struct)] object vtSetting);
        /// <summary>
        /// The returned VARIANT is converted back into a managed object; an empty VARIANT arrives
        /// as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Setting([In, MarshalAs(UnmanagedType.BStr)] string bsKey);
        /// <summary>
        /// With no MarshalAs, the bool result uses the COM-interop default, a two-byte
        /// VARIANT_BOOL, so the native side must return that type rather than a four-byte BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_Exists([In, MarshalAs(UnmanagedType.BStr)] string bsKey);
        /// <summary>
        /// A get-only property takes a single vtable slot for its getter; adding a setter here
        /// would add a slot and move every member below.
        /// </summary>
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The indexer getter occupies one slot and returns the entry at a position, converted from
        /// a VARIANT. DispId(0) marks it as the default member but does not change its slot.
        /// </summary>
        [DispId(0)]
        object this[[In] int index0Based] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)][return: MarshalAs(UnmanagedType.Struct)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Key([In] int index0Based);
        /// <summary>
        /// Save and Resume pass any managed object as a raw IUnknown pointer, so no type check
        /// happens on the managed side; the other two interfaces use the same pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveToFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResumeFromFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveSetting([In, MarshalAs(UnmanagedType.BStr)] string bsKey);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        /// <summary>
        /// The destination is marshaled as an interface pointer of this same type, so the argument
        /// must implement IDXSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IDXSettings pOther);
        /// <summary>
        /// Key and value for one position come back together through two out parameters instead of
        /// a return value; the marshaler converts the returned BSTR and VARIANT into the two out
        /// arguments after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void get_KeySetting([In] int index0Based, [MarshalAs(UnmanagedType.BStr)] out string bsKey, [MarshalAs(UnmanagedType.Struct)] out object vtSetting);
    }

    /// <summary>
    /// Each read-write property declares a getter and a setter, which occupy two consecutive slots
    /// in that order. The layout therefore interleaves property accessors with methods exactly as
    /// written here.
    /// </summary>
    [ComImport, Guid("e9f271be-daf7-49c0-98e5-1a5b8d2ac8be"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXStatistics
    {
        int InputVariablesCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        int OutputVariablesCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Samples crosses as an IDXMatrix2D interface pointer in both directions. The getter names
        /// its marshaling explicitly, while the setter relies on the default interface marshaling.
        /// </summary>
        IDXMatrix2D Samples { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The evaluation type is a plain int with no enum on the managed side, so callers pass the
        /// raw native value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Compute([In] int evalType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Mean([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_StandardDeviation([In] int lIndex0Based);
        /// <summary>
        /// Histogram and Cdf data come back as VARIANTs converted to object, so the caller has to
        /// cast the result to whatever managed type the VARIANT held.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Histogram([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Cdf([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_NumberOfHistogramClasses([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_NumberOfHistogramClasses([In] int lIndex0Based, [In] int plHistogramClass);
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_NumberOfCdfPlotPoints([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_NumberOfCdfPlotPoints([In] int lIndex0Based, [In] int plCdfPlotPoints);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_PXTable([In] int lIndex0Based);
        /// <summary>
        /// The table setters mirror the getters and pass the value back as a VARIANT built from the
        /// supplied object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_PXTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Struct)] object pvntPXTable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_XPTable([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_XPTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Struct)] object pvntXPTable);
        /// <summary>
        /// EvaluateQuantile and EvaluateProbability take and return doubles directly, so the only
        /// marshaling involved is for the index and the double arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvaluateQuantile([In] int lIndex0Based, [In] double dblProbability);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double EvaluateProbability([In] int lIndex0Based, [In] double dblQuantile);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Min([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Max([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Skewness([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_Kurtosis([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddQuantToTable([In] int lIndex0Based, [In] double dVal);
        /// <summary>
        /// Deleting from a table takes an IDXMatrix1D interface pointer, while the matching Add
        /// methods take one double each.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteFromXPTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D pMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProbToTable([In] int lIndex0Based, [In] double dVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteFromPXTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D pMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddSigmaToTable([In] int lIndex0Based, [In] double dVal);
        /// <summary>
        /// An enum-typed property marshals as its underlying integer, so the managed enum's values
        /// and size must match the native definition.
        /// </summary>
        eCorrelationCoefficientCalculationType CorrelationCoefficientCalculationType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix2D get_SignificantStatus([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix2D get_SensitivityValues([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix2D get_NormalizedSensitivityValues([In] int lIndex0Based);
        double SignificantLevel { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        IDXStatisticsSettings StatisticsSettings { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_ShannonAbs([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_SNSmall([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_SNLarge([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_SNNominal([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_SigmaMin([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_SigmaMax([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix2D get_SigmaSamplePoints([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StopCompute();
        /// <summary>
        /// This property uses an interface type from another namespace, whose own interop
        /// declaration must be a COM interface for the pointer to marshal.
        /// </summary>
        Melmedex.DesignXplorer.ParameterManager.IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        IDXMatrix2D Samples3D { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Compute3D([In] int evalType);
        IDXStatisticsSettings StatisticsSettings3D { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The enum parameter marshals as its underlying integer, and Sigma is passed as an
        /// interface pointer to the caller's matrix object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TransformSigma([In] enumCdfPlotTypes CdfPlotType, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix2D Sigma);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSigmaSamplePoints([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix2D pMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_ProbabilityMin([In] int lIndex0Based);
        [MethodImpl(MethodImplOptions.InternalCall)]
        double get_ProbabilityMax([In] int lIndex0Based);
        /// <summary>
        /// The three Can checks return bool with the VARIANT_BOOL default noted above, and take the
        /// same index and double as the matching Add methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CanAddQuantToTable([In] int lIndex0Based, [In] double dVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CanAddProbToTable([In] int lIndex0Based, [In] double dVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CanAddSigmaToTable([In] int lIndex0Based, [In] double dVal);
    }

    /// <summary>
    /// The same slot-order rule applies here; IDXStatistics refers to this interface through both
    /// StatisticsSettings and StatisticsSettings3D.
    /// </summary>
    [ComImport, Guid("6f5503f9-0813-4879-b2e3-4fc69c3cb8a5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXStatisticsSettings
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        /// <summary>
        /// Columns and ids are exchanged as IDXMatrix1D pointers through get and put pairs declared
        /// as plain methods, not indexed properties, so each accessor is its own slot in the listed
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix1D get_XPColumn([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_XPColumn([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix1D get_XPId([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_XPId([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix1D get_PXColumn([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_PXColumn([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix1D get_PXId([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void put_PXId([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D ppMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IDXStatisticsSettings pOther);
        /// <summary>
        /// NumSamples is read-write and takes two slots, getter first; NumColumns is get-only,
        /// takes one slot and is the last member of the interface.
        /// </summary>
        int NumSamples { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        int NumColumns { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
