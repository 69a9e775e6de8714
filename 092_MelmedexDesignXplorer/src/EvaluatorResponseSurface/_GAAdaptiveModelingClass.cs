/*
 * Wraps a native COM class implementing IDXAdaptiveModeling, the type returned by the evaluators'
 * AdaptiveModelingInterface property. Its two read-write matrix properties, Points and GOFPnts,
 * pass IDXMatrix2D interface pointers into and out of the native object.
 */
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("A3F44C7F-711C-429E-A9DD-E43AABD68AC3")]
    [ComImport]
    public class _GAAdaptiveModelingClass : EvaluationManager.IDXAdaptiveModeling
    {
        public virtual extern Utils.IDXMatrix2D Points
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Uses the same marshaling as Points: IDXMatrix2D travels as a COM interface pointer in
        /// both directions, and failed HRESULTs are raised as exceptions.
        /// </summary>
        public virtual extern Utils.IDXMatrix2D GOFPnts
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
}
