// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base: the [Guid]s are made from their names, as COM interop needs one to call through an interface), and coclasses under the class identifier of the wrapper that derives from them.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.SessionManager
{
    /// <summary>The session manager: its design exploration contexts, their persistence and the design-set cache. Its interface identifier is not in the code base.</summary>
    [Guid("e760edb7-fcfb-5729-bddb-eb1c4c08f3ed")]
    public interface IDXSessionMgr
    {
        /// <summary>
        /// Takes no arguments and returns nothing. COM interop turns a failing HRESULT into a
        /// thrown exception, so that exception is the only way a caller learns of a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateMainObjects();

        /// <summary>
        /// Read-only and fetched from the native object on each access. If Item is given a
        /// zero-based position, as its parameter name says, the valid positions run from 0 to Count
        /// - 1: with Count 3 they are 0, 1 and 2.
        /// </summary>
        int Count
        { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The index crosses as a VARIANT, so this one method accepts either an int or a string.
        /// The native side decides which kinds it accepts and what an unknown value does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDXContext Item([In, MarshalAs(UnmanagedType.Struct)] object Index0BasedOrID);

        /// <summary>
        /// The ID goes in as a BSTR. Remove takes a string the same way, while Item receives its
        /// argument inside a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDXContext Add([In, MarshalAs(UnmanagedType.BStr)] string bsID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Save and Resume pass only a file name as a BSTR. The path is handed over unchanged, and
        /// no managed code checks it first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);

        /// <summary>
        /// Unlike Item, the argument is a plain BSTR rather than a VARIANT, so a numeric position
        /// cannot be passed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In, MarshalAs(UnmanagedType.BStr)] string bsID);

        /// <summary>
        /// This property, like the other helper and factory properties that have a setter, passes
        /// an interface pointer into the native object. What the object keeps or calls on that
        /// pointer is up to the native code.
        /// </summary>
        Melmedex.DesignXplorer.EvaluationManager.IDerivedParameterEvaluatorHelper DerivedParameterEvaluatorHelper
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        Melmedex.DesignXplorer.Utils.IDXSettings Preferences
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// The cache can be dumped in two ways: written to the named file here, or returned as one
        /// BSTR by DumpDesignSetCache below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DumpDesignSetCacheToFile([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);

        string DumpDesignSetCache
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearDesignSetCache();

        /// <summary>
        /// Push, Pull and CanPull all take the same pair, a parameter set and a design set, as
        /// interface pointers. Push returns nothing, while Pull and CanPull return a bool, which
        /// crosses as a VARIANT_BOOL in COM interop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Push([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.ParameterManager.IParameterSetItf pParamSet, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Pull([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.ParameterManager.IParameterSetItf pParamSet, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CanPull([In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.ParameterManager.IParameterSetItf pParamSet, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);

        /// <summary>
        /// A read-only count from the native object, kept separate from Count, which goes with the
        /// contexts that Item returns.
        /// </summary>
        int DesignSetCacheCount
        { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// The cache has its own persistence pair, SaveDesignSetCache and ResumeDesignSetCache, and
        /// each takes only a file name as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveDesignSetCache([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResumeDesignSetCache([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);

        /// <summary>
        /// Export takes a metamodel as well as the file name, while Import takes only a file name
        /// and returns an IDXContext.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Export([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In, MarshalAs(UnmanagedType.Interface)] Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel pMetaModel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IDXContext Import([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);

        Melmedex.DesignXplorer.Utils.IUnitConverterHelper UnitConverterHelper
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Get-only, unlike the neighbouring helper and factory properties, so managed code cannot
        /// replace the cache object.
        /// </summary>
        Melmedex.DesignXplorer.Utils.IDXDesignSetCache DesignSetCache
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

        Melmedex.DesignXplorer.Utils.IDXOptimizerFactory OptimizerFactory
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        Melmedex.DesignXplorer.Utils.IDXSamplingFactory SamplingFactory
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        Melmedex.DesignXplorer.EvaluationManager.IParameterRelationshipEvaluatorHelper ParameterRelationshipEvaluatorHelper
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Like CreateMainObjects, it takes nothing and returns nothing, so any failure surfaces
        /// only as an exception from the COM call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ConfigureDXCore();
    }

    /// <summary>One design exploration context of the session. Its members are not in the code base: written from the calls of 017.</summary>
    [Guid("48c78449-9d27-50b0-9a94-7a5b6f629883")]
    public interface IDXContext
    {
        /// <summary>
        /// Unlike IDXSessionMgr, these members carry no MarshalAs or InternalCall attributes, so
        /// default COM marshaling applies: the string crosses as a BSTR, the bool as a VARIANT_BOOL
        /// and the interface-typed values as interface pointers.
        /// </summary>
        string ID { get; }
        bool IsImported { get; }
        Melmedex.DesignXplorer.ParameterManager.IParameterSetItf ParameterSet { get; set; }
        Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel ActiveMetaModel { get; set; }
        Melmedex.DesignXplorer.MetaModelManager.IDXMetaModelMgr MetaModelManager { get; }
        Melmedex.DesignXplorer.Utils.IDXDesignSetMgr DesignSetManager { get; }
        Melmedex.DesignXplorer.EvaluationManager.IDXEvaluationMgr EvaluationManager { get; }
        Melmedex.DesignXplorer.EvaluationManager.ISimulationDataRepository SimulationDataRepository { get; }
        Melmedex.DesignXplorer.OptimizationEngine.IDXOptimizationEngineMgr OptimizationEngineManager { get; }
        Melmedex.DesignXplorer.Utils.IDXSettings Preferences { get; set; }
        Melmedex.DesignXplorer.Utils.ITimeStampProviderHelper TimeStampProviderHelper { get; set; }
        /// <summary>
        /// Both methods take no argument and return a 64-bit long. Whatever they count is kept on
        /// the native side.
        /// </summary>
        long NextTimeStamp();
        long TopTimeStamp();
    }

    /// <summary>
    /// With ComImport and FCanCreate, creating this class with new asks the COM runtime for the
    /// object registered under this Guid, which differs from IDXContext's. ClassInterfaceType.None
    /// generates no class interface, so callers reach the members through IDXContext.
    /// </summary>
    [ComImport, Guid("a300a0c6-d2c8-400d-8745-6e022c831629"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class _DXContextClass : IDXContext
    {
        /// <summary>
        /// Each member is virtual extern with InternalCall and has no managed body, so every call
        /// is forwarded to the native object. A derived wrapper can still override the members.
        /// </summary>
        public virtual extern string ID { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern bool IsImported { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Both accessors of a settable property are marked InternalCall, so a set hands the
        /// interface pointer to the native object rather than storing it in a managed field.
        /// </summary>
        public virtual extern Melmedex.DesignXplorer.ParameterManager.IParameterSetItf ParameterSet { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel ActiveMetaModel { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern Melmedex.DesignXplorer.MetaModelManager.IDXMetaModelMgr MetaModelManager { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern Melmedex.DesignXplorer.Utils.IDXDesignSetMgr DesignSetManager { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern Melmedex.DesignXplorer.EvaluationManager.IDXEvaluationMgr EvaluationManager { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern Melmedex.DesignXplorer.EvaluationManager.ISimulationDataRepository SimulationDataRepository { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern Melmedex.DesignXplorer.OptimizationEngine.IDXOptimizationEngineMgr OptimizationEngineManager { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        public virtual extern Melmedex.DesignXplorer.Utils.IDXSettings Preferences { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        public virtual extern Melmedex.DesignXplorer.Utils.ITimeStampProviderHelper TimeStampProviderHelper { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// NextTimeStamp and TopTimeStamp are methods rather than properties, both here and in
        /// IDXContext, so each use makes a separate call into the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern long NextTimeStamp();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern long TopTimeStamp();
    }
}
