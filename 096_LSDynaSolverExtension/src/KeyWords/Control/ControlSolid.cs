using System;
using System.Collections.Generic;

using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Control
{
	/// <summary>
	/// <para>The solid element processing
	/// options.</para>
	/// KeyWord: CONTROL_SOLID
	/// <para>esort: Automatic sorting of triangular and tetrahedral
	/// elements:</para>
	/// <para>EQ.0: no sorting,</para>
	/// <para>
	/// <para>EQ.1: sort as necessary prior to initialization. This is a
	/// one-time sort which–once done–will not be repeated if the problem is
	/// restarted.</para>
	/// </para>
	/// KeyWordValue: ESORT
	/// <para>fmatrx: Four-noded tetrahedron mass matrix formulation for
	/// implicit eigenvalue calculations:</para>
	/// <para>EQ.0: lumped,</para>
	/// <para>EQ.1: lumped and plus rotational masses using momentum
	/// integration,</para>
	/// <para>EQ.2: lumped and plus rotational masses.</para>
	/// KeyWordValue: FMATRX
	/// <para>niptets: Number of integration points for 4 noded
	/// linear tetrahedron elements. If the number of integration points is
	/// 4, an average volumetric stress method is used to reduce the
	/// tendency to volumetric locking.</para>
	/// EQ.4: four-point (default).
	/// KeyWordValue: NIPTETS
	/// <para>swlocl: Local coordinate system updating for solid elements:</para>
	/// <para>EQ.-3: Orthogonalize locally element by element. This option tends to
	/// smooth out the directional cosines in a region of very distorted
	/// elements. It also preserves the angle between the three orthogonal
	/// directions.</para>
	/// <para>EQ.-2: Orthogonalize globally at the start of calculations</para>
	/// <para>EQ.-1: Orthogonalize locally and globally</para>
	/// <para>EQ.0: No orthogonalization</para>
	/// <para>
	/// EQ.1: Local coordinate system based on material properties0,
	/// orthotropic coordinates on a per material basis. This option is
	/// effective only for:
	/// </para>
	/// <para>
	/// *MAT_ORTHOTROPIC_ELASTIC, *MAT_COMPOSITE_DAMAGE,
	/// *MAT_FABRIC,*MAT_ENHANCED_COMPOSITE_DAMAGE, and
	/// *MAT_FHWA_WOOD.
	/// </para>
	/// <para>
	/// EQ.1: Local coordinate system based on adaptivity. That is, the
	/// three coordinate directions are continuously updated based on the
	/// whatever adaptive process the element has been subjected to or
	/// stress values in the element.
	/// </para>
	/// <para>
	/// EQ.2: Local coordinate system based on beta angle. This option is
	/// effective only for *MAT_FABRIC material. The beta angle is assumed
	/// constant in the time domain and the longitudinal direction of the
	/// fabric lies on the reference surface.
	/// </para>
	/// <para>
	/// EQ.3: Like SWLOCL = 2, except the beta angle is not taken constant
	/// and it is updated over the time based on the out-of-plane warpage and
	/// membrane strain in fiber direction.
	/// </para>
	/// KeyWordValue: SWLOCL
	/// <para>unused: None used</para>
	/// KeyWordValue: UNUSED
	/// <para>pm1: Specifies the percent material damping in mode 1 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM1
	/// <para>pm2: Specifies the percent material damping in mode 2 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM2
	/// <para>pm3: Specifies the percent material damping in mode 3 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM3
	/// <para>pm4: Specifies the percent material damping in mode 4 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM4
	/// <para>pm5: Specifies the percent material damping in mode 5 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM5
	/// <para>pm6: Specifies the percent material damping in mode 6 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM6
	/// <para>pm7: Specifies the percent material damping in mode 7 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM7
	/// <para>pm8: Specifies the percent material damping in mode 8 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM8
	/// <para>pm9: Specifies the percent material damping in mode 9 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM9
	/// <para>pm10: Specifies the percent material damping in mode 10 used with the
	/// *CONSTRAINED_NODAL_RIGID_BODY_DAMPING_{OPTION}.</para>
	/// KeyWordValue: PM10
	/// </summary>
	public class ControlSolid: FemControl, IKeyWord, IKeyWordSubset
	{

		/// <summary>
		/// Get the object definition. Used in Write Dyna. 
		/// The order of this definition is also the order in the file.
		/// Format contains a (.Net-) Type (e.g. typeof(string) and a formating information
		/// </summary>
public System.Collections.Generic.List<System.Tuple<System.Type, string, int>> GetDefinition() {return Mydef; }
		/// <summary>
		/// The get definition
		/// </summary>
		private static readonly System.Collections.Generic.List<System.Tuple<Type, string, int>> Mydef =
    new System.Collections.Generic.List<Tuple<Type, string, int>>
	        {
            Tuple.Create(typeof(Int64),"esort",10) ,
            Tuple.Create(typeof(Int64),"fmatrx",10) ,
            Tuple.Create(typeof(Int64),"niptets",10) ,
            Tuple.Create(typeof(Int64),"swlocl",10) ,
            Tuple.Create(typeof(string),"unused",40) ,
            Tuple.Create(typeof(Int64),"pm1",8) ,
            Tuple.Create(typeof(Int64),"pm2",8) ,
            Tuple.Create(typeof(Int64),"pm3",8) ,
            Tuple.Create(typeof(Int64),"pm4",8) ,
            Tuple.Create(typeof(Int64),"pm5",8) ,
            Tuple.Create(typeof(Int64),"pm6",8) ,
            Tuple.Create(typeof(Int64),"pm7",8) ,
            Tuple.Create(typeof(Int64),"pm8",8) ,
            Tuple.Create(typeof(Int64),"pm9",8) ,
            Tuple.Create(typeof(Int64),"pm10",8) 
            };
         /// <summary>
         /// Each property name matches its entry in Mydef and GetDefinition2 exactly, in the same
         /// case. Rename or reorder all three together so the names, types and widths stay aligned.
         /// </summary>
         public Int64 esort { get; set; }
         public Int64 fmatrx { get; set; }
         public Int64 niptets { get; set; }
         public Int64 swlocl { get; set; }
         /// <summary>
         /// Placeholder text field. It stays null unless assigned, because nothing in this class
         /// sets it.
         /// </summary>
         public string unused { get; set; }
         /// <summary>
         /// The ten damping fields are 8 wide, not 10, so they fit on a single 80-column card (10 ×
         /// 8 = 80). Widening any of them would push later fields out of that card.
         /// </summary>
         public Int64 pm1 { get; set; }
         public Int64 pm2 { get; set; }
         public Int64 pm3 { get; set; }
         public Int64 pm4 { get; set; }
         public Int64 pm5 { get; set; }
         public Int64 pm6 { get; set; }
         public Int64 pm7 { get; set; }
         public Int64 pm8 { get; set; }
         public Int64 pm9 { get; set; }
         public Int64 pm10 { get; set; }

		/// <summary>
		/// This returns the same list instance every time. It holds the keyword header used by
		/// ToString, and callers can modify its contents even though the field is readonly.
		/// </summary>
		public System.Collections.Generic.List<string> Names
		{
			get
			{
				return _names;
			}
		}

		/// <summary>
		/// The setter accepts any list, including null. A null assigned here is returned as is by
		/// the getter.
		/// </summary>
		public System.Collections.Generic.List<string> Options
		{
			get
			{
				return _options;
			}
			set
			{
				_options = value;
			}
		}
		/// <summary>
		/// The keyword header goes first, on its own line ending in '\n'. The field text produced
		/// by writeDyna is appended after it.
		/// </summary>
		public override string ToString()
		{
			String ls = "*CONTROL_SOLID\n";
			ls = ls + KeyWordExtensionMethodClass.writeDyna(this);
			return ls;
		}
		/// <summary>
		/// For UI
		/// </summary>
		public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// A new list is built on every call. Each lambda captures this instance, so it reads
			// the property's value at the moment it is invoked, not when the list was built. The
			// names and widths repeat Mydef and must be kept equal to it.
			return new System.Collections.Generic.List<Tuple<System.Func<object>, string, int>>
			{
				Tuple.Create<System.Func<object>,string,int>(() => esort ,"esort",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => fmatrx ,"fmatrx",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => niptets ,"niptets",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => swlocl ,"swlocl",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => unused ,"unused",40) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm1 ,"pm1",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm2 ,"pm2",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm3 ,"pm3",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm4 ,"pm4",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm5 ,"pm5",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm6 ,"pm6",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm7 ,"pm7",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm8 ,"pm8",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm9 ,"pm9",8) ,
				Tuple.Create<System.Func<object>,string,int>(() => pm10 ,"pm10",8) 
			};
		}
		/// <summary>
		/// Starts empty rather than null, so reading Options on a new instance gives an empty list.
		/// </summary>
		private System.Collections.Generic.List<System.String> _options = new System.Collections.Generic.List<System.String>();

		/// <summary>
		/// One entry, identical to the header string written by ToString.
		/// </summary>
		private readonly System.Collections.Generic.List<System.String> _names = new System.Collections.Generic.List<System.String>
		{
			"*CONTROL_SOLID"
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlSolid"/> class.
		/// </summary>
		
    public ControlSolid() {

        }
	}
}
