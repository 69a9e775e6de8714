using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.Utils {
    /// <summary>
    /// DXDesignSetCache coclass
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("117e8724-230e-40b0-9f22-335c9163dbb8")]
    public class _DXDesignSetCacheClass : IDXDesignSetCache {
        /// <summary>
        /// Save a DesignSet to cache
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Push([In, MarshalAs(UnmanagedType.Interface)] ParameterManager.IParameterSetItf pParamSet, 
            [In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);
        
        /// <summary>
        /// Load a DesignSet from cache
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Pull([In, MarshalAs(UnmanagedType.Interface)] ParameterManager.IParameterSetItf pParamSet, 
            [In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);
        
        /// <summary>
        /// Can pull a design set from cache
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanPull([In, MarshalAs(UnmanagedType.Interface)] ParameterManager.IParameterSetItf pParamSet, 
            [In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);
        
        /// <summary>
        /// Clear the cache
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        
        /// <summary>
        /// Save cache to a store
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        
        /// <summary>
        /// Resumes cache from a store
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        
        /// <summary>
        /// WriteLog property
        /// </summary>
        public virtual extern bool WriteLog {
            // Each accessor needs its own InternalCall attribute; an extern accessor without one
            // has no body and fails to load.
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }
        
        /// <summary>
        /// Log file name
        /// </summary>
        public virtual extern string LogFilename {
            // Strings cross as BSTR in both directions, so the native side allocates and frees
            // them with the BSTR rules.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        
        /// <summary>
        /// Cache hit ratio
        /// </summary>
        public virtual extern float CacheHitRatio {
            // The hit ratio is a single-precision float computed on the native side; no range is
            // enforced here.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Dump to given file
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DumpToFile([In, MarshalAs(UnmanagedType.BStr)] string bsFilename);
        
        /// <summary>
        /// Get a dump string
        /// </summary>
        public virtual extern string Dump {
            // Dump returns the whole cache as one BSTR, so it can be large for a full cache;
            // DumpToFile writes the same content to a named file.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Return the number of entries stored in the cache
        /// </summary>
        public virtual extern int Count {
            // Count is the number of stored entries, and Clear should bring it to zero.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Unit converter helper
        /// </summary>
        public virtual extern IUnitConverterHelper UnitConverterHelper {
            // The unit converter is a settable COM interface, so the cache keeps a reference to
            // whatever helper is assigned.
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Search if cache contains a parameter with the given ID
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool HasParameter([In, MarshalAs(UnmanagedType.BStr)] string bsId);
    }
}
