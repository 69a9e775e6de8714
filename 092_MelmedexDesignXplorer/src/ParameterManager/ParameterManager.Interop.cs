// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base: where the jobs call through one, its [Guid] is made from its name, as COM interop needs one), and coclasses under the class identifier of the wrapper that derives from them.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Melmedex.DesignXplorer.ParameterManager
{
    /// <summary>A collection of parameter attributes. Its interface identifier is not in the code base.</summary>
    public interface IAttributeCollectionItf
    {
        [DispId(0)]
        IAttributeItf this[[In, MarshalAs(UnmanagedType.Struct)] object vt_Idx0BasedOrID]
        {
          [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
          [return: MarshalAs(UnmanagedType.Interface)]
          [DispId(0)]
          get; 
        }

        [DispId(1)]
        int Count
        {
          [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
          [DispId(1)]
          get; 
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2)]
        IAttributeItf AddAttribute();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        void Clear();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object vt_Idx0BasedOrID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5)]
        IAttributeCollectionItf Filter([In] FilterFlags flags, [In, MarshalAs(UnmanagedType.BStr)] string bsSearchString, [In] bool vbInverse);
    }

    /// <summary>The distributions of uncertain parameters. Its interface identifier is not in the code base.</summary>
    [Guid("eb54b7b2-7c39-58c8-8f43-f9dfa644e84b")]
    public interface IDistributionManagerItf
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IDistributionItf AddDistribution();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveDistribution([In, MarshalAs(UnmanagedType.BStr)] string bsId);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        void Clear();

        [DispId(4)]
        int Count
        {
          [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
          [DispId(4)]
          get; 
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5)]
        IDistributionItf get_Item([In, MarshalAs(UnmanagedType.Struct)] object vt_IdOr0BasedIdx);
    }

    /// <summary>The distribution of one uncertain parameter. Members as 017 calls them.</summary>
    public interface IDistributionItf
    {
        E_DistType Type { get; set; }

        /// <summary>Which bounds the distribution is read within (both, the pdf's range, ...).</summary>
        E_BoundType BoundType { get; set; }

        IDistributionAttributesItf DistributionAttributes { get; }

        double Mean { get; }

        double LowerBound { get; }

        double UpperBound { get; }

        /// <summary>The points of the probability density, x and density interleaved, PdfPointsCount pairs.</summary>
        double[] PdfPoints { get; }

        int PdfPointsCount { get; }
    }

    /// <summary>The attributes of a distribution (mean, deviation, bounds), by position or by type.</summary>
    public interface IDistributionAttributesItf
    {
        int Count { get; }

        IDistributionAttributeItf this[int index] { get; }

        IDistributionAttributeItf get_DistributionAttributeByType(E_DistAttrType type);

        /// <summary>While true, values are set one at a time without checking them against each other.</summary>
        bool ManualValidation { get; set; }
    }

    /// <summary>An array value. Its members are not in the code base.</summary>
    public interface IArrayItf
    {
    }

    /// <summary>The value of an array-based input parameter. Its members are not in the code base.</summary>
    public interface IArrayBasedItf
    {
    }

    /// <summary>A discrete input parameter: a list of levels, one of them current. Members as the parameter helper calls them; its interface identifier is not in the code base.</summary>
    public interface IDiscreteItf
    {
        int LowerBound { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        int UpperBound { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        int InitialValueIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        int CurrentLevelIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_IndexOfLevel([In, MarshalAs(UnmanagedType.Struct)] object vtLevel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_LevelByIndex([In] int lIndex, [In] bool bRepresentative);

        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_NumberOfLevels([In] bool bRepresentative);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddLevel([In, MarshalAs(UnmanagedType.Struct)] object vtLevel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearLevels();
    }

    /// <summary>
    /// The parameter manager wrapper: like the other wrappers, it creates its native object through MiniCom.
    /// </summary>
    [Guid("275480e2-6bab-4e40-be1f-bdf101e8ba4a")]
    public class ParameterManagerItf : _ParameterManagerItfClass
    {
        static ParameterManagerItf()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate));
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(ParameterManagerItf), IntPtr.Zero);
        }
    }

    /// <summary>
    /// The distribution manager wrapper (017 creates it to give a parameter a distribution): like the other wrappers, it
    /// creates its native object through MiniCom.
    /// </summary>
    [Guid("60f67f93-536d-4bbf-964b-05bcfc9d7b9d")]
    public class DistributionManagerItf : _DistributionManagerItfClass
    {
        static DistributionManagerItf()
        {
            ExtensibleClassFactory.RegisterObjectCreationCallback(new ObjectCreationDelegate(ClassFactoryCreateObjectDelegate));
        }

        private static IntPtr ClassFactoryCreateObjectDelegate(IntPtr aggr)
        {
            return Melviren.ComponentSystem.Interop.MiniCom.MelvirenCoCreateInstance(typeof(DistributionManagerItf), IntPtr.Zero);
        }
    }

    /// <summary>How an attribute collection is filtered. Its members are not in the code base: written from the calls of 017.</summary>
    public enum FilterFlags
    {
        /// <summary>The attributes whose ID is the search string.</summary>
        eById
    }
}
