/*
 * Declares a COM interface whose methods are carried out by an unmanaged component that the
 * runtime reaches through an interface pointer. Callers set counts, the parameter set, an
 * evaluator or evaluator identifier, a repository and initialization data through properties. They
 * then call Run, which returns a matrix interface, and may call Stop. Several read-only properties
 * also return matrices.
 */
namespace Melmedex.DesignXplorer.OptimizationEngine
{
    using Melmedex.DesignXplorer.EvaluationManager;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With InterfaceIsIUnknown the runtime calls members by vtable slot in declaration order, so
    /// reordering, inserting or removing members makes calls land on the wrong native method, and
    /// the Guid must match the native interface identifier.
    /// </summary>
    [ComImport, Guid("f64cfa8b-9c14-429b-8a19-bf17286bb4c4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXMinMaxOpt
    {
        /// <summary>
        /// Each property takes consecutive slots, getter first and then setter.
        /// </summary>
        int InitialSamplesCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        int StartPointsCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        IDXEvaluator Evaluator { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDXMatrix2D Run([In, MarshalAs(UnmanagedType.Struct)] object vtEvalData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Stop();

        /// <summary>
        /// This property has only a getter, so it takes a single vtable slot.
        /// </summary>
        IDXMatrix2D InitialSamplesEvaluated { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        EvaluationManager.ISimulationDataRepository SDR { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        string EvaluatorProgId { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        IDXMatrix2D MinMaxDesignPoints { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        IDXMatrix2D AllMinMaxDesignPoints { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// A bool in a COM interface is marshaled as VARIANT_BOOL by default.
        /// </summary>
        bool UseIndependentParameterSweep { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        object EvaluatorInitData { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }
}
