/*
 * Declares managed wrappers for COM classes of the design exploration engine, plus enums used
 * alongside them. Each wrapper carries ComImport and a Guid, so constructing it with new asks COM
 * to create the object with that class identifier. Each extern member marked InternalCall has no
 * managed body, and the runtime routes the call to the matching member of the interface the class
 * lists. Item, Add and Remove on a sets object hand back IDesignSet, and on a collection they hand
 * back IDesignSets, giving a two-level hierarchy. Both levels read and write their content through
 * a node passed as a raw IUnknown.
 */
namespace Melmedex.DesignXplorer.Utils {
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	
	
	/// <remarks> <para>Wrapper class for the Design Point Sets</para>  <para>This interface wraps the design point sets and expose methods to  add a new design point sets, clear an existing design point sets and  Resume from design set points.</para> </remarks>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("84F3E8A2-8D1A-4876-925D-FC45C874C278")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport()]
	public class _DesignSetsClass : IDesignSets {
		
		/// <summary>
		/// The index is marshalled as a VARIANT, so the managed object is converted to the VARIANT
		/// type its runtime type maps to before the call, and the native side decides which kinds
		/// of index it accepts.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDesignSet Item([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDesignSet Add();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Clear();
		
		/// <summary>
		/// The node is passed as a bare IUnknown, so the managed side checks no interface type and
		/// any COM object compiles here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDesignSet Remove([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);
		
		/// <summary>
		/// Besides the node, Export takes a settings object marshalled as an interface pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Export([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode, [In, MarshalAs(UnmanagedType.Interface)] IDXSettings pMapParameters);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Insert([In, MarshalAs(UnmanagedType.Interface)] IDesignSet pDesignSet);
		
		/// <summary>
		/// The InternalCall attribute sits on each accessor rather than on the property, since it
		/// applies to methods, and each accessor maps to its own property call on the COM object.
		/// </summary>
		public virtual extern int Count {
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// The string crosses as a BSTR in both directions, and the setter's value is marked In, so
		/// it is only passed into the object.
		/// </summary>
		public virtual extern string Name {
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}
	}
	
	/// <remarks> <para>Wrapper class for the Design Point Sets Collection</para>  <para>This interface wraps the design sets collection and exposes methods to add new design sets, clear and existing design set collection and save a design set collection</para> </remarks>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("41356B6F-83B1-4B22-942A-65B1A95F9132")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport()]
	public class _DesignSetsCollectionClass : IDesignSetsCollection, IExportableObject {
		
		/// <summary>
		/// Same VARIANT index marshalling as on the sets wrapper, but the result here is a whole
		/// IDesignSets rather than a single entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDesignSets Item([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDesignSets Add();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Clear();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDesignSets Remove([In, MarshalAs(UnmanagedType.Struct)] object i_vntIndex);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Export([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkNode, [In, MarshalAs(UnmanagedType.Interface)] IDXSettings pMapParameters);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddDesignSets([In, MarshalAs(UnmanagedType.Interface)] IDesignSets pIDesignSets);
		
		/// <summary>
		/// Each of these three calls returns a list interface from another component namespace,
		/// wrapped as a runtime callable wrapper around the native pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Melviren.ComponentSystem.IListCpp RowNames();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Melviren.ComponentSystem.IListCpp ColumnNames();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Melviren.ComponentSystem.IListCpp DataArray();
		
		public virtual extern int Count {
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		public virtual extern string Name {
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}
		
		/// <summary>
		/// This property comes from IExportableObject, the second interface the collection
		/// implements.
		/// </summary>
		public virtual extern bool CanExport {
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
	
	/// <remarks> <para>Wrapper class for the UnitTestUtilities interface</para>  <para>This interface wraps the UnitTestUtilities interface and contain methods for Sampling Factory and Optimization Factory</para> </remarks>
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("64FCEA9E-EDA8-4F7C-A183-6FA0C0CABDAA")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport()]
	public class _UnitTestUtilitiesClass : IDXSamplingFactory, IDXOptimizerFactory {
		
		/// <summary>
		/// Both factories take the method name as a BSTR and return an interface pointer, and which
		/// names are accepted is decided on the native side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Melmedex.DesignXplorer.API.Sampling.ISamplingMethod CreateSamplingObject([In, MarshalAs(UnmanagedType.BStr)] string bsMethodName);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Melmedex.DesignXplorer.API.Optimization.IOptimizationMethod CreateOptimizer([In, MarshalAs(UnmanagedType.BStr)] string bsMethodName);
	}
	
	public enum eCorrelationCoefficientCalculationType {
		
		enCCCTRankBased = 0,
		
		enCCCTSampleBased = 1,
	}
	
	/// <summary>
	/// Standard shares the value 0 with eCCD_STANDARD_TEMPLATE, so the two compare equal and
	/// Enum.ToString on 0 may yield either name.
	/// </summary>
	public enum enumCCDTemplateType {
		
		eCCD_STANDARD_TEMPLATE = 0,
		
		eCCD_ENHANCED_TEMPLATE = 1,
		// Other spellings of these members that 017 names.
		Standard = eCCD_STANDARD_TEMPLATE,
	}
	
	/// <summary>
	/// NONE is 0, so a default or unset field of this type reads as eCCDTYPE_NONE.
	/// </summary>
	public enum enumCCDType {
		
		eCCDTYPE_NONE = 0,
		
		eCCDTYPE_ONE_INPUT = 1,
		
		eCCDTYPE_FACE_CENT = 2,
		
		eCCDTYPE_ROT = 3,
		
		eCCDTYPE_VIF_OPT = 4,
		
		eCCDTYPE_G_OPT = 5,
		
		eCCDTYPE_AUTO = 6,
		
		eCCDTYPE_USER = 7,
	}
	
	/// <summary>
	/// Values start at 1, so default(enumCdfPlotTypes) is 0, which has no name, and Enum.IsDefined
	/// on 0 returns false. The alias enumCdfPlotTypeNormal equals 2, the same as eCDFPlotTypeGauss.
	/// </summary>
	public enum enumCdfPlotTypes {
		
		eCDFPlotTypeEmp = 1,
		
		eCDFPlotTypeGauss = 2,
		
		eCDFPlotTypeLogn = 3,
		
		eCDFPlotTypeExpo = 4,
		
		eCDFPlotTypeWeib = 5,
		// Other spellings of these members that 017 names.
		enumCdfPlotTypeNormal = eCDFPlotTypeGauss,
	}
}
