using System;
using System.Collections.Generic;

using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Control
{
	/// <summary>
	/// <para>Card 1 is used to set the time step sizes</para>
	/// KeyWord: CONTROL_TIMESTEP
	/// <para>dtinit: Initial time step size. If positive, at least two cycles (three
	/// cycles for eigensolution) will be run in a transient analysis,
	/// regardless of the termination time.</para>
	/// <para>
	/// EQ.0.0: Use only initial time step for quasi-static stress
	/// initialization.
	/// </para>
	/// <para>LT.0.0: Include quasi-static analysis calculation prior to the transient
	/// analysis for stress initializations. The time step for the quasi-static
	/// analysis is the absolute value of DTINIT. This option is not available
	/// in MPP.</para>
	/// KeyWordValue: DTINIT
	/// <para>tssfac: Scale factor, , on default time step size (see Remarks) or
	/// minimum time step (see ISDO), ≤ 1.0.</para>
	/// KeyWordValue: TSSFAC
	/// <para>isdo: Basis for computational time step size:</para>
	/// <para>EQ.0: controlled by shell and 3D elements,</para>
	/// <para>EQ.1: controlled by 3D elements only.</para>
	/// KeyWordValue: ISDO
	/// <para>tslimt: Limit factor on minimum element time step when element
	/// stiffness is included (default is 0.1). This flag is only
	/// applicable for explicit time integration. Note that TSLIMT is
	/// related to a log scale, i.e. the default value 0.1 corresponds to
	/// a minimum time step that is reduced by two orders of magnitude
	/// compared to the value obtained without stiffness scaling</para>
	/// KeyWordValue: TSLIMT
	/// <para>dt2ms: Time step size for mass scaling (see remarks). If negative,
	/// mass scaling will be involved throughout the calculation and the
	/// absolute value of DT2MS is used as the time step.</para>
	/// KeyWordValue: DT2MS
	/// <para>lctm: Load curve number to scale the time step size after each
	/// computational cycle. This load curve can also be used to vary the
	/// mass scaling defined by DT2MS. This capability is useful in
	/// controlling the mass scaling added over the duration of the
	/// calculation while keeping the solution stable.</para>
	/// KeyWordValue: LCTM
	/// <para>erode: Delete solid elements with temperature above a
	/// material-dependent criterion. This feature can be useful in
	/// thermal metal cutting simulations.</para>
	/// <para>EQ.0: No deletion.</para>
	/// <para>EQ.1: Delete elements with temperature in excess of the values given in
	/// Table 37.1. Please consult the Appendix for compatible *MAT
	/// entries and other restrictions.</para>
	/// KeyWordValue: ERODE
	/// <para>ms1st: A flag for doing mass scaling during the first cycle for
	/// negative values of DT2MS</para>
	/// <para>EQ.0: On</para>
	/// <para>EQ.1: Off.</para>
	/// KeyWordValue: MS1ST
	/// <para>dt2msf: Optional input for reduced/delayed mass scaling. If input,
	/// mass scaling will be reduced throughout the calculation based on the combination of</para>
	/// <para>DT2MS and DT2MSF. If DT2MSF >=0, DT2MSF is the time value at
	/// which mass scaling will be terminated globally and DT2MS is the
	/// initial mass scaling time step size. If DT2MSF &lt; 0, mass scaling
	/// will be linearly reduced in the first 20% of the computational cycles
	/// to a limit, DT2MSR, determined by scaling DT2MS by the absolute
	/// value of DT2MSF. Thus, DT2MSR is the effective final mass scaling
	/// time step size. With DT2MF &lt; 0 mass scaling will always be active.</para>
	/// KeyWordValue: DT2MSF
	/// <para>dt2mslc: Optional load curve ID (see *DEFINE_CURVE_TZ) specifies a
	/// termination time for the mass scaling vs. time. This can be used for
	/// both positive and negative values of DT2MS.</para>
	/// KeyWordValue: DT2MSLC
	/// <para>imscl: This flag allows the body mass scaling of only 3-dimensional
	/// elements, i.e., solid, thick shell, and SPH elements, to be inhibited.</para>
	/// <para>EQ.0: The mass scaling is applied everywhere as defined.</para>
	/// <para>EQ.1: The menber of each element type are identified which
	/// individually determine the smallest time step size.
	/// If one element that is not a 3-dimensional element is a
	/// controlling element, the mass scaling will not be appled to the
	/// 3-dimensional elements.Thereby, body mass scaing will be
	/// inhibited.In massively parallel processing (MPP) this option
	/// is calculated for each processor domain.</para>
	/// KeyWordValue: IMSCL
	/// <para>unused: None used</para>
	/// KeyWordValue: UNUSED
	/// </summary>
	public class ControlTimestep: FemControl, IKeyWord, IKeyWordSubset
	{
		/// <summary>
		/// Get the object definition. Used in Write Dyna. 
		/// The order of this definition is also the order in the file.
		/// Format contains a (.Net-) Type (e.g. typeof(string) and a formating information
		/// </summary>
public System.Collections.Generic.List<System.Tuple<System.Type, string, int>> GetDefinition() {return Mydef; }
		/// <summary>
		/// Shared by every instance. The widths total 160 columns (11 × 10 + 50), which is two
		/// 80-column cards. The entry order is the write order.
		/// </summary>
		private static readonly System.Collections.Generic.List<System.Tuple<Type, string, int>> Mydef =
    new System.Collections.Generic.List<Tuple<Type, string, int>>
	        {
            Tuple.Create(typeof(double),"dtinit",10) ,
            Tuple.Create(typeof(double),"tssfac",10) ,
            Tuple.Create(typeof(Int64),"isdo",10) ,
            Tuple.Create(typeof(double),"tslimt",10) ,
            Tuple.Create(typeof(double),"dt2ms",10) ,
            Tuple.Create(typeof(Int64),"lctm",10) ,
            Tuple.Create(typeof(Int64),"erode",10) ,
            Tuple.Create(typeof(Int64),"ms1st",10) ,
            Tuple.Create(typeof(double),"dt2msf",10) ,
            Tuple.Create(typeof(Int64),"dt2mslc",10) ,
            Tuple.Create(typeof(Int64),"imscl",10) ,
            Tuple.Create(typeof(string),"unused",50) 
            };
        /// <summary>
        /// Negative values of dtinit, dt2ms and dt2msf carry their own meaning, per the class
        /// summary. They are kept as signed doubles and not clamped here.
        /// </summary>
        public double dtinit { get; set; }
        public double tssfac { get; set; }
        public Int64 isdo { get; set; }
        public double tslimt { get; set; }
        /// <summary>
        /// dt2ms and dt2msf are written as separate fields. This class does not check any relation
        /// between them.
        /// </summary>
        public double dt2ms { get; set; }
        /// <summary>
        /// lctm and dt2mslc are curve identifiers and are stored as integers, so a fractional value
        /// cannot be set.
        /// </summary>
        public Int64 lctm { get; set; }
        public Int64 erode { get; set; }
        public Int64 ms1st { get; set; }
        public double dt2msf { get; set; }
        public Int64 dt2mslc { get; set; }
        public Int64 imscl { get; set; }
        /// <summary>
        /// Null by default. It fills the last 50 columns of the second card.
        /// </summary>
        public string unused { get; set; }

		/// <summary>
		/// Same list instance on every call, holding the header string.
		/// </summary>
		public System.Collections.Generic.List<string> Names
		{
			get
			{
				return _names;
			}
		}

		/// <summary>
		/// Stores the caller's reference without copying, including null.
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
		/// The header comes before the field text from writeDyna.
		/// </summary>
		public override string ToString()
		{
			String ls = "*CONTROL_TIMESTEP\n";
			ls = ls + KeyWordExtensionMethodClass.writeDyna(this);
			return ls;
		}
		/// <summary>
		/// For UI
		/// </summary>
		public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// A new list each call. The lambdas capture this instance, and the names and widths
			// mirror Mydef.
			return new System.Collections.Generic.List<Tuple<System.Func<object>, string, int>>
			{
				Tuple.Create<System.Func<object>,string,int>(() => dtinit ,"dtinit",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tssfac ,"tssfac",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => isdo ,"isdo",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tslimt ,"tslimt",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => dt2ms ,"dt2ms",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => lctm ,"lctm",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => erode ,"erode",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => ms1st ,"ms1st",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => dt2msf ,"dt2msf",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => dt2mslc ,"dt2mslc",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => imscl ,"imscl",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => unused ,"unused",50) 
			};
		}
		private System.Collections.Generic.List<System.String> _options = new System.Collections.Generic.List<System.String>();

		private readonly System.Collections.Generic.List<System.String> _names = new System.Collections.Generic.List<System.String>
		{
			"*CONTROL_TIMESTEP"
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlTimestep"/> class.
		/// </summary>
		
    public ControlTimestep() {

        }
	}
}
