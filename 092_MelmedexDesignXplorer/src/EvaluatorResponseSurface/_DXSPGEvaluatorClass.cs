/*
 * Provides one more native evaluator as a creatable COM class implementing IDXEvaluator. Creating
 * it with `new` activates the coclass with this Guid, and each member call is forwarded to that
 * object. Parameter settings go in through the set-only CurrentParameterValues and data goes in
 * through VARIANT arguments. Results come back as COM interfaces.
 */
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [Guid("EC966CB3-07A4-4548-BE29-525949D7BC58")]
    public class _DXSPGEvaluatorClass : EvaluationManager.IDXEvaluator
    {
        /// <summary>
        /// A null pInVal is passed on as a null interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern EvaluationManager.IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [MarshalAs(UnmanagedType.Struct), In] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] EvaluationManager.IEvaluationObject pInVal);
        /// <summary>
        /// flags is passed as a plain 32-bit integer and vtInitData as a VARIANT. Neither is
        /// checked in managed code.
        /// </summary>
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

        /// <summary>
        /// Each read is a fresh call into the native object, because the wrapper caches nothing.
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
