using System;
using System.Collections.Generic;

using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Control
{
	/// <summary>
	/// <para>This command defines convergence criteria for nonlinear heat
	/// conduction problems solved implicitly. This command is used if
	/// CNTRL = 1 on *CONTROL_THERMAL_TIMESTEP.</para>
	/// KeyWord: CONTROL_THERMAL_NONLINEAR
	/// <para>refmax: Maximum number of thermal conduction iterations to be done
	/// per time step.</para>
	/// KeyWordValue: REFMAX
	/// <para>tol: Tolerance for relative temperature change per iteration. If
	/// NLTHPR = 1, 3 or 5 TOL is the Penalty Magnitude. A value of
	/// 1.0E+10 is very good for squeezing out a solution, while a low value
	/// is better if there is a converged solution and high internal
	/// generation.</para>
	/// KeyWordValue: TOL
	/// <para>dcp: Minimum number of consecutive diverging cycles to be done before
	/// time step adjustments. Default is zero for none. If positive, time step
	/// size must be smaller to reduce the change in already converged
	/// solutions. If negative, it must be smaller overall to speed up
	/// convergence, not just for already differing solutions.</para>
	/// KeyWordValue: DCP
	/// <para>lumpbc: Activates Implicit Thermal Time Step Boundary Lumping.
	/// CCShat calcs and lumps 50% of element heat flux to neighboring
	/// nodes. This should help with small time step issues for some
	/// thermal calcs.</para>
	/// <para>EQ.0: no boundary lumping (default)</para>
	/// <para>EQ.1: activate boundary lumping.</para>
	/// KeyWordValue: LUMPBC
	/// <para>thlstl: The thermal solution switches between a linear and nonlinear
	/// heat conduction matrix based on the percentage of element
	/// temperature changes reaching the maximum allowable number of
	/// iterations (per time step as defined by IREF). If 90% or more of the
	/// elements are reaching the maximum allowable nonlinear iterations,
	/// the thermal solution becomes linear after THLSTL time steps. The
	/// thermal solution will return to nonlinear if the nonlinear
	/// convergence improves and the convergence test is met for a few time
	/// steps. The thermal convergence parameters are changed to improve
	/// convergence if 90% or more of the elements are reaching the
	/// maximum allowable nonlinear iterations. The TOL parameter may be
	/// reset from .001 to .01 if nonlinear iterations are problematic. The
	/// maximum nonlinear iterations (IREF) may also be reset from 5 to 10
	/// if needed. Thermal convergence parameters will not be changed if
	/// THLSTL is less than zero.</para>
	/// 
	/// <para>LE.0: No thermal implicit convergence parameter adjustment. (default)</para>
	/// 
	/// <para>GT.0: Thermal implicit convergence parameter adjustment.</para>
	/// KeyWordValue: THLSTL
	/// <para>nlthpr: Nonlinear thermal heat conduction solution convergence test:</para>
	/// <para>EQ.0: Adaptive Penalty Can be used for difficult
	/// convergence where other
	/// methods fail</para>
	/// <para>EQ.1: Adaptive Penalty with GMRES (without restarts) Matrix solver
	/// switches to nonlinear pre-conditioned GMRES iterative equation
	/// Solver if the percentage of elements exceed the THLSTL</para>
	/// <para>EQ.2 Relative temperature change convergence (i.e., consecutive
	/// iterations) Can also be used for difficult convergence where other
	/// methods fail.</para>
	/// <para>EQ.3: Relative temperature convergence test with GMRES (without
	/// restart) solver implemented. Matrix solver is switched based on
	/// THLSTL.</para>
	/// <para>EQ.4: Absolute error convergence test based on Lpq NORM described
	/// in “Error Estimators...Computational Methods for NL Heat
	/// Implicit Conduction”. Temperature difference between constant (Lp)
	/// and Linear (Lq) element shape functions averaged element by
	/// element. Allows Max (EXPO*current time step temperature change)
	/// for mesh refinement for a fixed TOL. EXPO is related to exponent
	/// of shape functions. For triangular shape shapes EXPO=Alfa=1.50.
	/// Must be used with GMRES solvers if ILU preconditioning is
	/// SET=5.</para>
	/// <para>EQ.5 : This penalty convergence test is the same as NLTHPR=1
	/// with GMRES=5.This is a penalty convergence test based on
	/// errors in the Lp or Constant shape function element averaged
	/// temperature.For moderately thick solids is defined by Eq. 63 and
	/// Eq.67“Error Estimators...ComputationalMethods for NL
	/// ImplicitHeat Conduction”.</para>
	/// 
	/// <para>Must be used with GMRES solvers if STC is used(ILU Preconditioning is SET=5).</para>
	/// 
	/// <para>LT.0: Uses the absolute value of GPH for the penalty magnitude, collision</para>
	/// <para>convergence factor. Expert use only</para>
	/// KeyWordValue: NLTHPR
	/// <para>phchpn: Phase change temperature penalty factor. When phase changes occur
	/// the relative tolerance change can go through large changes due to latent
	/// heat release or absorbtion. A penalty factor on the order of the latent
	/// heat may be used here to penalize temperature changes that divert from a
	/// consistent path around the moving front. This feature is only active for
	/// NLTHPR = 2 and 3.</para>
	/// KeyWordValue: PHCHPN
	/// <para>unused: None used</para>
	/// KeyWordValue: UNUSED
	/// </summary>
	public class ControlThermalNonlinear: FemControl, IKeyWord, IKeyWordSubset
	{
		/// <summary>
		/// refmax and nlthpr are integers and the tolerances are doubles. These types must match
		/// the type column in Mydef.
		/// </summary>
		public Int64 refmax { get; set; }
		public double tol { get; set; }
		/// <summary>
		/// dcp, thlstl and nlthpr take meaning from their sign, per the class summary. No range is
		/// enforced here.
		/// </summary>
		public double dcp { get; set; }
		public Int64 lumpbc { get; set; }
		/// <summary>
		/// thlstl is a double, although the summary describes it in time steps. Mydef gives it the
		/// same type.
		/// </summary>
		public double thlstl { get; set; }
		public Int64 nlthpr { get; set; }
		public double phchpn { get; set; }
		/// <summary>
		/// Null by default. Unlike the other cards, this placeholder is only 10 wide.
		/// </summary>
		public string unused { get; set; }

		/// <summary>
		/// Shared by all instances. The widths total 80 columns (8 × 10), one card.
		/// </summary>
		private static readonly System.Collections.Generic.List<System.Tuple<Type, string, int>> Mydef =
	  new System.Collections.Generic.List<Tuple<Type, string, int>>
			{
            Tuple.Create(typeof(Int64),"refmax",10) ,
            Tuple.Create(typeof(double),"tol",10) ,
            Tuple.Create(typeof(double),"dcp",10) ,
            Tuple.Create(typeof(Int64),"lumpbc",10) ,
            Tuple.Create(typeof(double),"thlstl",10) ,
            Tuple.Create(typeof(Int64),"nlthpr",10) ,
            Tuple.Create(typeof(double),"phchpn",10) ,
            Tuple.Create(typeof(string),"unused",10) 
            };

		/// <summary>
		/// Returns the same list instance, holding the header string.
		/// </summary>
		public System.Collections.Generic.List<string> Names
		{
			get
			{
				return _names;
			}
		}

		/// <summary>
		/// The setter accepts any reference, including null, and stores it as given.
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
		/// The header line comes first, then the fields written by writeDyna.
		/// </summary>
		public override string ToString()
		{
			String ls = "*CONTROL_THERMAL_NONLINEAR\n";
			ls = ls + KeyWordExtensionMethodClass.writeDyna(this);
			return ls;
		}
		/// <summary>
		/// For UI
		/// </summary>
		public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// A new list each call. The lambdas capture this instance and the widths repeat Mydef.
			return new System.Collections.Generic.List<Tuple<System.Func<object>, string, int>>
			{
				Tuple.Create<System.Func<object>,string,int>(() => refmax ,"refmax",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tol ,"tol",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => dcp ,"dcp",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => lumpbc ,"lumpbc",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => thlstl ,"thlstl",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => nlthpr ,"nlthpr",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => phchpn ,"phchpn",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => unused ,"unused",10) 
			};
		}
		private System.Collections.Generic.List<System.String> _options = new System.Collections.Generic.List<System.String>();

		private readonly System.Collections.Generic.List<System.String> _names = new System.Collections.Generic.List<System.String>
		{
			"*CONTROL_THERMAL_NONLINEAR"
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlThermalNonlinear"/> class.
		/// </summary>
		public ControlThermalNonlinear()
		{

		}
	}
}
