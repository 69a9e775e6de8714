/*
 * Declares a .NET view of a COM optimization-engine manager so managed code can drive an unmanaged
 * implementation through its interface pointer. It exposes lifecycle methods, configuration
 * properties and read-only result counters. The marshaling attributes fix how each argument and
 * return value crosses the boundary.
 */
namespace Melmedex.DesignXplorer.OptimizationEngine
{
    using Melmedex.DesignXplorer.API.Optimization;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With InterfaceIsIUnknown, members map in declaration order to vtable slots after the three
    /// IUnknown methods, so reordering, inserting or removing any member here misroutes every later
    /// call.
    /// </summary>
    [ComImport, Guid("b2b6738f-e013-4f32-a0fe-0b8d9a489f33"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXOptimizationEngineMgr
    {
        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT, so the native side receives the
        /// boxed managed value in that form.
        /// </summary>
        void Initialize([In, MarshalAs(UnmanagedType.Struct)] object InitData);
        void Clear();
        void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pNode);
        void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pNode);
        void Run([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.EvaluationManager.ISampleSet pSampleSet);
        IOptimizationMethod Optimizer { [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Each property accessor takes its own vtable slot, so adding or dropping a get or set
        /// shifts all members below.
        /// </summary>
        Melmedex.DesignXplorer.EvaluationManager.IDXEvaluationMgr EvaluationMgr { [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        Melmedex.DesignXplorer.EvaluationManager.ISimulationDataRepository SDR { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        void GoalDrivenOptimization([In] bool vbGDO);
        IParameterSetItf ParameterSet { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        IParameterRelationshipSet ParameterRelationshipSet { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        enumOptimType OptimizationType { get; [param: In] set; }
        /// <summary>
        /// Strings cross as BSTRs, which the interop marshaler allocates and frees on each call.
        /// </summary>
        string OptimizationName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        int InitialSamples { get; [param: In] set; }
        Melmedex.DesignXplorer.EvaluationManager.ISampleSet SampleSet { [return: MarshalAs(UnmanagedType.Interface)] get; }
        bool CanRun([In] enumOptimType eOptimType);
        string Evaluator { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        IDXSettings GoalSet { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        int NumberOfEvaluations { get; }
        int NumberOfFailures { get; }
        int NumberOfDuplicates { get; }
        /// <summary>
        /// A managed optimizer passed here reaches native code through a COM-callable wrapper as an
        /// interface pointer.
        /// </summary>
        void AddExternalOptimizer([In, MarshalAs(UnmanagedType.Interface)] IOptimizationMethod pMethod);
        string ModelID { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
