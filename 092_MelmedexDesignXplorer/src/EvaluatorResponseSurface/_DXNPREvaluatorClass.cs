/*
 * Exposes a third native evaluator through IDXEvaluator. Managed code holds no fields, so Init,
 * Evaluate, get_GOF, Export, Clear and Stop are direct calls into the COM object. Any required
 * ordering or state lives in the native object. VARIANT arguments carry the init and evaluation
 * data.
 */
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// FCanCreate marks the coclass as creatable. Code can therefore instantiate it with `new`,
    /// rather than only receive it from another COM call.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("2E94D2E6-09DA-43F9-9948-D32FE9F24A4A")]
    [ComImport]
    public class _DXNPREvaluatorClass : EvaluationManager.IDXEvaluator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern EvaluationManager.IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [MarshalAs(UnmanagedType.Struct), In] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] EvaluationManager.IEvaluationObject pInVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Init([In] int flags, [In, MarshalAs(UnmanagedType.Struct)] object vtInitData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        /// <summary>
        /// Takes the same four arguments as Evaluate but returns an IDXGOF instead of an
        /// IEvaluationObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern EvaluationManager.IDXGOF get_GOF([In] int lFlags, [In] int lAddlFlags, [In, MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] EvaluationManager.IEvaluationObject pInVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Export([In] int lFormat, [In] int lFlags);

        public virtual extern EvaluationManager.IDXAdaptiveModeling AdaptiveModelingInterface
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Only a setter is marshaled: the IDXSettings pointer goes in and nothing comes back.
        /// </summary>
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
