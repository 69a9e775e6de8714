using System;
using System.Collections.Generic;


using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Control
{
	/// <summary>
	/// <para>This command defines time step control parameters for both implicit
	/// and explicit time integration of heat transfer governing equations.</para>
	/// KeyWord: CONTROL_THERMAL_TIMESTEP
	/// <para>ts: Defines the time step size for this analysis (explicit solution
	/// only). TS defines a fixed time step size for the analysis. This value is
	/// automatically scaled internally in LS-DYNA by (speed of light)/(speed
	/// of sound in the material)</para>
	/// KeyWordValue: TS
	/// <para>tip: Initial time step size for first implicit thermal solution.
	/// Defaults to 1/50th of termination time. (Implicit solution only).</para>
	/// KeyWordValue: TIP
	/// <para>its: Initial time step size for structural solution for coupled
	/// structural/thermal stress analyses and the initial time step for
	/// implicit thermal analysis if CNTRL field = 0 on
	/// *CONTROL_THERMAL_TIMESTEP (the default), defaults to</para>
	/// <para>1/50th of termination time. (Implicit solution only).</para>
	/// KeyWordValue: ITS
	/// <para>tmin: Minimum allowable time step size for the next thermal implicit
	/// run if CNTRL = 0 on *CONTROL_THERMAL_TIMESTEP. If the time step
	/// size is below TMIN for 10 consecutive steps, the code terminates. (Implicit
	/// solution only.)</para>
	/// KeyWordValue: TMIN
	/// <para>tmax: Maximum allowable time step size for the next thermal. (Implicit
	/// solution only)</para>
	/// KeyWordValue: TMAX
	/// <para>dtemp: Maximum allowable temperature change in a time step. If DTEMP
	/// is greater than zero, time step sizes will be adjusted so that no
	/// temperature changes exceed its absolute value. If DTEMP is less than
	/// zero internally generated heat (Chemical reaction or phase change
	/// with the latent heat options) will be included, but when the
	/// maximum change is reached implicit time step sizes will again be
	/// adjusted for the next run. (Implicit time step control only with</para>
	/// <para>ABS(DTEMP) > 0.001.).</para>
	/// KeyWordValue: DTEMP
	/// <para>tscp: Time step scale factor for explicit thermal time integration;
	/// scales the default time step size by the TSCP factor. Maximum
	/// allowable value is 1.0,which is default. A smaller factor may be
	/// needed for stability for particular elements, such as</para>
	/// KeyWordValue: TSCP
	/// <para>lcts: Time step size vs. time curve for the explicit time step size. The
	/// time step size is determined by the curve and is inversely
	/// proportional to the square root of the input values. This feature is
	/// NOT available in MPP. (Explicit solution only.)
	/// </para>
	/// KeyWordValue: LCTS
	/// </summary>
	public class ControlThermalTimeStep: FemControl, IKeyWord, IKeyWordSubset
	{
		/// <summary>
		/// ts is Int64 while the other step sizes are doubles. The Mydef entry matches this, so
		/// both must change together if the type changes.
		/// </summary>
		public Int64 ts { get; set; }
		/// <summary>
		/// Step sizes and limits default to 0.0 when unset. This class keeps no ordering between
		/// tmin and tmax.
		/// </summary>
		public double tip { get; set; }
		public double its { get; set; }
		public double tmin { get; set; }
		public double tmax { get; set; }
		/// <summary>
		/// The sign of dtemp selects behaviour, per the class summary, so it stays a signed double.
		/// </summary>
		public double dtemp { get; set; }
		public double tscp { get; set; }
		/// <summary>
		/// Curve identifier, stored as an integer.
		/// </summary>
		public Int64 lcts { get; set; }

		/// <summary>
		/// Eight fields of 10 fill exactly one 80-column card. This card has no unused field.
		/// </summary>
		private static readonly System.Collections.Generic.List<System.Tuple<Type, string, int>> Mydef =
new System.Collections.Generic.List<Tuple<Type, string, int>>
		{
            Tuple.Create(typeof(Int64),"ts",10) ,
            Tuple.Create(typeof(double),"tip",10) ,
            Tuple.Create(typeof(double),"its",10) ,
            Tuple.Create(typeof(double),"tmin",10) ,
            Tuple.Create(typeof(double),"tmax",10) ,
            Tuple.Create(typeof(double),"dtemp",10) ,
            Tuple.Create(typeof(double),"tscp",10) ,
            Tuple.Create(typeof(Int64),"lcts",10) 
        };

		/// <summary>
		/// Same instance on every call, containing the header written by ToString.
		/// </summary>
		public System.Collections.Generic.List<string> Names
		{
			get
			{
				return _names;
			}
		}

		/// <summary>
		/// The reference is stored without a copy, and null is accepted.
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
		/// Header first, then the field text from writeDyna in Mydef order.
		/// </summary>
		public override string ToString()
		{
			String ls = "*CONTROL_THERMAL_TIMESTEP\n";
			ls = ls + KeyWordExtensionMethodClass.writeDyna(this);
			return ls;
		}
		/// <summary>
		/// For UI
		/// </summary>
		public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// A new list each call. The lambdas read live values, and the names and widths mirror
			// Mydef.
			return new System.Collections.Generic.List<Tuple<System.Func<object>, string, int>>
			{
				Tuple.Create<System.Func<object>,string,int>(() => ts ,"ts",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tip ,"tip",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => its ,"its",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tmin ,"tmin",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tmax ,"tmax",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => dtemp ,"dtemp",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => tscp ,"tscp",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => lcts ,"lcts",10) 
			};
		}
		private System.Collections.Generic.List<System.String> _options = new System.Collections.Generic.List<System.String>();

		private readonly System.Collections.Generic.List<System.String> _names = new System.Collections.Generic.List<System.String>
		{
			"*CONTROL_THERMAL_TIMESTEP"
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlThermalTimeStep"/> class.
		/// </summary>
		public ControlThermalTimeStep()
		{

		}
	}
}
