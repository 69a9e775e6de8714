using System;
using System.Collections.Generic;

using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Control
{
	/// <summary>
	/// <para>Defines the nonlinear solution procedure and the plotting
	/// frequency.</para>
	/// KeyWord: CONTROL_SOLUTION
	/// <para>soln: Defines structural analysis procedure.</para>
	/// <para>EQ.0: dynamic transient structural analysis,</para>
	/// <para>EQ.1: static analysis,</para>
	/// <para>
	/// EQ.2: coupled structural thermal analysis or implicit nonlinear thermal
	/// analysis if CNTRL field = 1 on *CONTROL_THERMAL_TIMESTEP
	/// </para>
	/// <para>Some features are not available for static analysis, i.e. ID
	/// assignment for different components (parts, nodes, etc.), output of
	/// data consistent with time (state data, d3part, d3drlf, etc.)
	/// Currently, this option may be used with DT2MS=0.0.</para>
	/// KeyWordValue: SOLN
	/// <para>nlq: Number of quasi-Newton iterations at the start of problem
	/// before checking for convergence (static analysis only).</para>
	/// KeyWordValue: NLQ
	/// <para>isnan: NaN (not-a-number) checking option on element variables for
	/// solids, shells, etc. (activated if isnan not equal to zero). Because
	/// eroding elements feature is disabled when this option is activated, it
	/// may create artificial discontinuities, altering the solution and
	/// changing contact behavior. An archive will be stored, messag file will
	/// be dumped, and an error termination will be invoked if NaN is caught in
	/// the calculation.</para>
	/// <para><para>
	/// EQ.0:	no checking</para>
	/// <para>EQ.1:	element checking</para>
	/// <para>EQ.2:	element plus node checking on nodal coordinates.</para>
	/// 	</para>
	/// KeyWordValue: ISNAN
	/// <para>lcint: The interval size for implicit creep and springback solutions
	/// is defined by the curve number here. Its abscissa defines the
	/// time values and its ordinate defines the size of the time steps
	/// starting at those times. If zero, the create evolution via an
	/// adaptive stress solution is used. This option is available for
	/// implicit solutions only.</para>
	/// KeyWordValue: LCINT
	/// <para>unused: None used</para>
	/// KeyWordValue: UNUSED
	/// </summary>
	public class ControlSolution: FemControl, IKeyWord, IKeyWordSubset
	{
		/// <summary>
		/// All numeric fields default to 0 when unset. With soln at 0, the card requests the first
		/// analysis choice listed in the summary.
		/// </summary>
		public Int64 soln { get; set; }
		public Int64 nlq { get; set; }
		public Int64 isnan { get; set; }
		/// <summary>
		/// Declared as double here, while the Mydef entry for the same name gives Int64. The writer
		/// receives the type from Mydef and the value from this property.
		/// </summary>
		public double lcint { get; set; }
		public string unused { get; set; }

		/// <summary>
		/// The widths total one 80-column card (4 × 10 + 40 = 80). The entries must keep the same
		/// order as GetDefinition2.
		/// </summary>
		private static readonly System.Collections.Generic.List<System.Tuple<Type, string, int>> Mydef =
new System.Collections.Generic.List<Tuple<Type, string, int>>
		{
            Tuple.Create(typeof(Int64),"soln",10) ,
            Tuple.Create(typeof(Int64),"nlq",10) ,
            Tuple.Create(typeof(Int64),"isnan",10) ,
            Tuple.Create(typeof(Int64),"lcint",10) ,
            Tuple.Create(typeof(string),"unused",40) 
        };

		/// <summary>
		/// Returns the same instance every time, holding the header written by ToString.
		/// </summary>
		public System.Collections.Generic.List<string> Names
		{
			get
			{
				return _names;
			}
		}

		/// <summary>
		/// The setter stores the given list by reference, including null.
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
		/// Get the object definition. Used in Write Dyna. 
		/// The order of this definition is also the order in the file.
		/// Format contains a (.Net-) Type (e.g. typeof(string) and a formating information
		/// </summary>
		public System.Collections.Generic.List<System.Tuple<System.Type, string, int>> GetDefinition() { return Mydef; }
		/// <summary>
		/// The header line is written first, followed by the field text from writeDyna.
		/// </summary>
		public override string ToString()
		{
			String ls = "*CONTROL_SOLUTION\n";
			ls = ls + KeyWordExtensionMethodClass.writeDyna(this);
			return ls;
		}
		/// <summary>
		/// For UI
		/// </summary>
		public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// A new list each call. The lambdas read the current values, with the names and widths
			// copied from Mydef.
			return new System.Collections.Generic.List<Tuple<System.Func<object>, string, int>>
			{
				Tuple.Create<System.Func<object>,string,int>(() => soln ,"soln",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => nlq ,"nlq",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => isnan ,"isnan",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => lcint ,"lcint",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => unused ,"unused",40) 
			};
		}
		private System.Collections.Generic.List<System.String> _options = new System.Collections.Generic.List<System.String>();

		private readonly System.Collections.Generic.List<System.String> _names = new System.Collections.Generic.List<System.String>
		{
			"*CONTROL_SOLUTION"
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlSolution"/> class.
		/// </summary>
		public ControlSolution()
		{

		}
	}
}
