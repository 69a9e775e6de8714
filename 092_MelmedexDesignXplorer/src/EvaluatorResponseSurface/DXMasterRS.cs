/*
 * Declares a managed wrapper for a native COM evaluator. Constructing it creates the registered
 * coclass, and each member is an extern call that the runtime forwards to that object through
 * IDXEvaluator. Callers pass flags and VARIANT data in and get evaluation objects or IDXGOF
 * objects back. They can also export the model as a string. No managed state is kept, so any call
 * order that is needed is enforced, if at all, by the native object.
 */
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ComImport and this Guid, `new` creates the COM object registered under that Guid. If no
    /// class is registered, construction throws a COMException.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [Guid("63623F5F-FCCA-4EA6-9BE9-F4F984B007FC")]
    public class _DXMasterRSEvaluatorClass : EvaluationManager.IDXEvaluator
    {
        /// <summary>
        /// vtEvalData is marshaled as a VARIANT and pInVal as an interface pointer. A failing
        /// HRESULT from the native call comes back as a managed exception.
        /// </summary>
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
        /// This property has only a setter, so the value cannot be read back through this wrapper.
        /// Callers must keep their own reference if they need it later.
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
