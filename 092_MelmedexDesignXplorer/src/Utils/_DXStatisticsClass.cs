/*
 * Exposes a COM statistics object to managed code. Creating this class with new activates the
 * coclass registered under the attribute's GUID. Every member is an extern InternalCall stub that
 * the runtime forwards through IDXStatistics, so no logic runs in managed code. Callers supply
 * sample matrices, settings and a parameter set. They call Compute or Compute3D with an integer
 * evaluation type and read per-index results back as doubles, VARIANT-typed objects or IDXMatrix2D
 * objects. Indexed values appear as get_/put_ method pairs because C# cannot declare named indexed
 * properties.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.ParameterManager;
namespace Melmedex.DesignXplorer.Utils
{
	/// <summary>
	/// ComImport with ClassInterfaceType.None means no class interface is generated, so callers
	/// work through the IDXStatistics interface this class lists. A ComImport class cannot carry
	/// managed state or method bodies, so new members must stay extern.
	/// </summary>
	[Guid("b65f7dd2-8dd5-4c23-ae8b-5aaea71c5805"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
	public class _DXStatisticsClass : IDXStatistics
	{
		/// <summary>
		/// Each get or set is a call into the native object, and nothing is cached on the managed
		/// side, so repeated reads cost a COM call each time.
		/// </summary>
		public virtual extern int InputVariablesCount
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		public virtual extern int OutputVariablesCount
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// Marshalled as a COM interface pointer in both directions, so the getter returns a
		/// runtime callable wrapper around whatever matrix object the native side holds.
		/// </summary>
		public virtual extern IDXMatrix2D Samples
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Compute([In] int evalType);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_Mean([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_StandardDeviation([In] int lIndex0Based);
		/// <summary>
		/// Returned as a VARIANT (UnmanagedType.Struct) converted to object. Its CLR type depends
		/// on the VARIANT type the native side fills in; for example, a SAFEARRAY arrives as a
		/// managed array, so callers must check or cast the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Histogram([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Cdf([In] int lIndex0Based);
		/// <summary>
		/// Accepts any object, marshalled as a raw IUnknown pointer, so the compiler checks nothing
		/// about its type; Resume takes the same kind of argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Resume([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk);
		/// <summary>
		/// This getter and put_NumberOfHistogramClasses form one indexed property split into two
		/// methods. The index selects the entry and the second int is the value stored for it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int get_NumberOfHistogramClasses([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_NumberOfHistogramClasses([In] int lIndex0Based, [In] int plHistogramClass);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int get_NumberOfCdfPlotPoints([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_NumberOfCdfPlotPoints([In] int lIndex0Based, [In] int plCdfPlotPoints);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_PXTable([In] int lIndex0Based);
		/// <summary>
		/// The table goes in as a VARIANT, so a managed array passed here is converted to a
		/// SAFEARRAY on the way in.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_PXTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Struct)] object pvntPXTable);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_XPTable([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void put_XPTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Struct)] object pvntXPTable);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double EvaluateQuantile([In] int lIndex0Based, [In] double dblProbability);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double EvaluateProbability([In] int lIndex0Based, [In] double dblQuantile);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_Min([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_Max([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_Skewness([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_Kurtosis([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddQuantToTable([In] int lIndex0Based, [In] double dVal);
		/// <summary>
		/// Unlike put_XPTable, which takes a VARIANT, this method takes an IDXMatrix1D interface
		/// pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DeleteFromXPTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D pMatrix);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddProbToTable([In] int lIndex0Based, [In] double dVal);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DeleteFromPXTable([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix1D pMatrix);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddSigmaToTable([In] int lIndex0Based, [In] double dVal);
		/// <summary>
		/// The enum crosses the boundary as its underlying integer value.
		/// </summary>
		public virtual extern eCorrelationCoefficientCalculationType CorrelationCoefficientCalculationType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix2D get_SignificantStatus([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix2D get_SensitivityValues([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix2D get_NormalizedSensitivityValues([In] int lIndex0Based);
		public virtual extern double SignificantLevel
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// StatisticsSettings and StatisticsSettings3D are separate interface-valued properties.
		/// Assigning one does nothing to the other on the managed side.
		/// </summary>
		public virtual extern IDXStatisticsSettings StatisticsSettings
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_ShannonAbs([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_SNSmall([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_SNLarge([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_SNNominal([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_SigmaMin([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_SigmaMax([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IDXMatrix2D get_SigmaSamplePoints([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void StopCompute();
		/// <summary>
		/// Qualified with ParameterManager so the name binds to the interface in that imported
		/// namespace.
		/// </summary>
		public virtual extern ParameterManager.IParameterSetItf ParameterSet
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
		public virtual extern IDXMatrix2D Samples3D
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Compute3D([In] int evalType);
		public virtual extern IDXStatisticsSettings StatisticsSettings3D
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
		/// Passes the enum by value and the matrix as an interface pointer, and unlike most members
		/// here it takes no index.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void TransformSigma([In] enumCdfPlotTypes CdfPlotType, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix2D Sigma);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetSigmaSamplePoints([In] int lIndex0Based, [In, MarshalAs(UnmanagedType.Interface)] IDXMatrix2D pMatrix);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_ProbabilityMin([In] int lIndex0Based);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double get_ProbabilityMax([In] int lIndex0Based);
		/// <summary>
		/// Returns bool, which COM interop marshals as VARIANT_BOOL by default, so any nonzero
		/// native value becomes true.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool CanAddQuantToTable([In] int lIndex0Based, [In] double dVal);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool CanAddProbToTable([In] int lIndex0Based, [In] double dVal);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool CanAddSigmaToTable([In] int lIndex0Based, [In] double dVal);
	}
}
