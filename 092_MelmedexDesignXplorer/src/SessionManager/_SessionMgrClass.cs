/*
 * Declares the runtime-callable wrapper for an unmanaged session manager: constructing
 * _SessionMgrClass with new creates the COM object registered under the class's GUID, and every
 * member call is forwarded to it through IDXSessionMgr. No member has a managed body. Each member
 * is extern with InternalCall, and its marshalling attributes decide how arguments cross the
 * boundary: strings as BSTRs, object arguments as VARIANTs and interface arguments as interface
 * pointers. Because no member sets PreserveSig, a failing HRESULT from any call is raised as a
 * managed exception instead of being returned.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Melmedex.DesignXplorer.SessionManager
{
    #region _SessionMgrClass

    /// <summary>
    /// ClassInterfaceType.None gives the class no class interface of its own. Calls are resolved
    /// through IDXSessionMgr, so the native slot each member reaches is fixed by that interface's
    /// declaration order, not by the order of members here.
    /// </summary>
    [ComImport, Guid("fc63eed9-41fe-43e9-8982-bf49059d1895"),
    TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _SessionMgrClass : IDXSessionMgr
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void CreateMainObjects();

        // Properties and Methods
        public extern virtual int Count
        { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The argument is marshalled as a VARIANT, so the boxed value's type travels with it.
        /// Passing 0 arrives as VT_I4 and passing a string arrives as VT_BSTR, which lets the
        /// component distinguish the two. The returned context comes back wrapped in a
        /// runtime-callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual IDXContext Item([In, MarshalAs(UnmanagedType.Struct)] object Index0BasedOrID);

        /// <summary>
        /// The identifier is copied into a BSTR for the duration of the call, and a null string is
        /// passed as a null BSTR. How the component handles a null or duplicate identifier is
        /// decided on the unmanaged side and reported only as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual IDXContext Add([In, MarshalAs(UnmanagedType.BStr)] string bsID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Clear();

        /// <summary>
        /// The file name is passed as a BSTR that the marshaller allocates before the call and
        /// frees after it returns. The callee must not keep it beyond the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Save([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);

        /// <summary>
        /// Takes its file name the same way as Save; a failure to read the file comes back as a
        /// failing HRESULT and therefore as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Resume([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Remove([In, MarshalAs(UnmanagedType.BStr)] string bsID);

        /// <summary>
        /// This is a read/write interface property. Setting it hands the component an interface
        /// pointer to the managed or native helper, and getting it returns the pointer wrapped in a
        /// runtime-callable wrapper.
        /// </summary>
        public extern virtual Melmedex.DesignXplorer.EvaluationManager.IDerivedParameterEvaluatorHelper DerivedParameterEvaluatorHelper
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public extern virtual Melmedex.DesignXplorer.Utils.IDXSettings Preferences
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void DumpDesignSetCacheToFile([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);

        /// <summary>
        /// The getter returns a BSTR, which the marshaller copies into a managed string and then
        /// frees. Each read makes a fresh native call and a fresh copy.
        /// </summary>
        public extern virtual string DumpDesignSetCache
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ClearDesignSetCache();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Push([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.ParameterManager.IParameterSetItf pParamSet, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);

        /// <summary>
        /// In COM interop a bool return defaults to VARIANT_BOOL. A component result of
        /// VARIANT_TRUE (-1) becomes true, and 0 becomes false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool Pull([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.ParameterManager.IParameterSetItf pParamSet, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);

        /// <summary>
        /// Takes the same parameter set and design set pair as Pull and Push, and returns a
        /// VARIANT_BOOL marshalled the same way as Pull's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool CanPull([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.ParameterManager.IParameterSetItf pParamSet, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);

        public extern virtual int DesignSetCacheCount
        { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void SaveDesignSetCache([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ResumeDesignSetCache([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void Export([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel pMetaModel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual IDXContext Import([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);

        public extern virtual Melmedex.DesignXplorer.Utils.IUnitConverterHelper UnitConverterHelper
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Only a getter is declared, so the cache object can be obtained and used through its
        /// interface but not replaced from managed code.
        /// </summary>
        public extern virtual Melmedex.DesignXplorer.Utils.IDXDesignSetCache DesignSetCache
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

        public extern virtual Melmedex.DesignXplorer.Utils.IDXOptimizerFactory OptimizerFactory
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public extern virtual Melmedex.DesignXplorer.Utils.IDXSamplingFactory SamplingFactory
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        public extern virtual Melmedex.DesignXplorer.EvaluationManager.IParameterRelationshipEvaluatorHelper ParameterRelationshipEvaluatorHelper
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual void ConfigureDXCore();
    }

    #endregion
}
