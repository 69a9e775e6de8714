/*
 * Declares an unmanaged COM interface whose methods take either one design set or a list of them,
 * plus a settings-valued getter. Because it is InterfaceIsIUnknown, its members occupy vtable
 * slots directly after the three IUnknown methods, in declaration order. Reordering or inserting
 * members here would route calls to the wrong native method.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Melmedex.DesignXplorer.Utils
{
    #region ICalculateDesignSetHelper

    [Guid("33ce788f-dc82-44ac-bf57-8fd7fc512c3c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface ICalculateDesignSetHelper
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CalculateOneDesignSet([In, MarshalAs(UnmanagedType.Interface)]Melmedex.DesignXplorer.Utils.IDesignSet pDesignSet);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void CalculateDesignSets([In, MarshalAs(UnmanagedType.Interface)] Melviren.ComponentSystem.IListCpp pList);

        Melmedex.DesignXplorer.Utils.IDXSettings InputParametersByImportance
        { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        void OptimizeDesignSetsUpdateOrder([In, MarshalAs(UnmanagedType.Interface)] Melviren.ComponentSystem.IListCpp pList);
    }

    #endregion
 
}
