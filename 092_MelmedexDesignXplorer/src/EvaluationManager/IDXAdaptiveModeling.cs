using System;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.EvaluationManager
{
    /// <summary>
    /// IUnknown-only COM interface. The property order must match the native vtable, so do not
    /// reorder or insert members.
    /// </summary>
    [ComImport, Guid("ce1ef39b-7f6a-453e-ac66-d968fa0220aa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDXAdaptiveModeling
    {
        /// <summary>
        /// Design points that comprise the training dataset used in building this adaptive model
        /// </summary>
        Melmedex.DesignXplorer.Utils.IDXMatrix2D Points { [return: MarshalAs(UnmanagedType.Interface)]get; [param: In, MarshalAs(UnmanagedType.Interface)]set; }

        /// <summary>
        /// Design points that comprise the testing or goodness-of-fit dataset
        /// used to assess adaptive model quality
        /// </summary>
        Melmedex.DesignXplorer.Utils.IDXMatrix2D GOFPnts { [return: MarshalAs(UnmanagedType.Interface)]get; [param: In, MarshalAs(UnmanagedType.Interface)]set; }
    }
}
