/*
 * Declares the COM wrapper class for an unmanaged evaluator: creating it with new instantiates the
 * component registered under its GUID, and each extern InternalCall member forwards through
 * IDXEvaluator with no managed logic. Evaluate and get_GOF take the same four arguments: two
 * integers by value, a VARIANT built from the boxed object, and an input evaluation object passed
 * as an interface pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Melmedex.DesignXplorer.EvaluationManager;

namespace Melmedex.DesignXplorer.SimulationEngineEvaluator
{
    #region _Evaluator_Simulation2Class

    [ComImport, Guid("83e9f9f9-94b2-41c1-a4ea-50a39378596a"),
    TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _Evaluator_Simulation2Class : IDXEvaluator
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual IEvaluationObject Evaluate([In] int lFlags, [In] int lAddlFlags, [In, MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] IEvaluationObject pInVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Init([In] int flags, [In, MarshalAs(UnmanagedType.Struct)] object vtInitData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Clear();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual IDXGOF get_GOF([In] int lFlags, [In] int lAddlFlags, [In, MarshalAs(UnmanagedType.Struct)] object vtEvalData, [In, MarshalAs(UnmanagedType.Interface)] IEvaluationObject pInVal);

        /// <summary>
        /// Returns a BSTR that the marshaller converts to a managed string and then frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string Export([In] int lFormat, [In] int lFlags);
        public extern virtual Melmedex.DesignXplorer.EvaluationManager.IDXAdaptiveModeling AdaptiveModelingInterface { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Only a setter is declared, so managed code can hand the evaluator a settings object but
        /// cannot read it back through this wrapper.
        /// </summary>
        public extern virtual Melmedex.DesignXplorer.Utils.IDXSettings CurrentParameterValues { [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Stop();
    }

    #endregion
}
