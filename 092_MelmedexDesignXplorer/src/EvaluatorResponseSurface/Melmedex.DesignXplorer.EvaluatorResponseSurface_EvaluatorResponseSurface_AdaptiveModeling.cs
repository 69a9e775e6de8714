/*
 * Declares two COM-imported classes that implement IDXAdaptiveModeling with no managed logic:
 * every member is an extern InternalCall accessor, so the runtime forwards each get and set to the
 * native object. Both classes expose the same pair of IDXMatrix2D properties, Points and GOFPnts,
 * passed as COM interface pointers. Constructing either class with new asks COM to create the
 * registered class for its Guid, which FCanCreate allows.
 */
namespace Melmedex.DesignXplorer.EvaluatorResponseSurface {
    using System;
    using System.Dynamic;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Guid is the class identifier COM uses to create the native object.
    /// ClassInterfaceType.None generates no managed class interface, so callers reach the object
    /// through IDXAdaptiveModeling.
    /// </summary>
    [ComImport()]
    [Guid("095ff62d-3fa8-4abf-adce-6f41b2dcc885")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class _KrigingAdaptiveModelingClass : Melmedex.DesignXplorer.EvaluationManager.IDXAdaptiveModeling {
        
        /// <summary>
        /// The getter returns the native matrix as an interface reference. The setter passes it In
        /// only, so the native side receives a reference and nothing is marshaled back.
        /// </summary>
        public virtual extern Melmedex.DesignXplorer.Utils.IDXMatrix2D Points {
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Marshaled the same way as Points, but holds the GOFPnts matrix.
        /// </summary>
        public virtual extern Melmedex.DesignXplorer.Utils.IDXMatrix2D GOFPnts {
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
    
    /// <summary>
    /// Same shape as the class above but bound to a different class identifier. Which native
    /// implementation runs depends only on which class is constructed.
    /// </summary>
    [ComImport()]
    [Guid("927663a1-15cd-48b8-996c-7aa460ad1c2e")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class _SparseGridAdaptiveModelingClass : Melmedex.DesignXplorer.EvaluationManager.IDXAdaptiveModeling {
        
        public virtual extern Melmedex.DesignXplorer.Utils.IDXMatrix2D Points {
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        public virtual extern Melmedex.DesignXplorer.Utils.IDXMatrix2D GOFPnts {
            [return: MarshalAs(UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }
}
