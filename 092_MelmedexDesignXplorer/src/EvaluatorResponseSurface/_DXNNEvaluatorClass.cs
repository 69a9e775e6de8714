/*
 * Wraps another native evaluator coclass behind the same IDXEvaluator contract as the other
 * evaluator wrappers in this folder. Callers holding an IDXEvaluator can therefore use it in their
 * place. No member has a managed body: the runtime marshals the arguments, forwards the call to
 * the COM object and turns failed HRESULTs into exceptions.
 */
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM sees this type only
    /// through IDXEvaluator.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [Guid("A6BE040B-4C2B-4BD2-BD1B-3B2CC02047E0")]
    public class _DXNNEvaluatorClass : EvaluationManager.IDXEvaluator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern EvaluationManager.IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [MarshalAs(UnmanagedType.Struct), In] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] EvaluationManager.IEvaluationObject pInVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Init([In] int flags, [In, MarshalAs(UnmanagedType.Struct)] object vtInitData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern EvaluationManager.IDXGOF get_GOF([In] int lFlags, [In] int lAddlFlags, [In, MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] EvaluationManager.IEvaluationObject pInVal);
        /// <summary>
        /// The BSTR returned by the native side is converted into a managed string by the
        /// marshaler. lFormat and lFlags pass through as plain integers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Export([In] int lFormat, [In] int lFlags);

        /// <summary>
        /// Read-only. It returns the native object's IDXAdaptiveModeling pointer wrapped as a
        /// runtime callable wrapper, or null if the native side returns a null pointer.
        /// </summary>
        public virtual extern EvaluationManager.IDXAdaptiveModeling AdaptiveModelingInterface
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        public virtual extern Utils.IDXSettings CurrentParameterValues
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Stop();
    }
}
