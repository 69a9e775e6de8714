using System;
using System.Collections.Generic;

using Melmedex.Core.Units;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Control
{
	/// <summary>
	/// <para>One may terminate the analysis for different reasons, but one and
	/// only one variable may be set on any termination card.</para>
	/// KeyWord: CONTROL_TERMINATION
	/// <para>endtim: Termination time. Note that this value must be explicitly
	/// defined.</para>
	/// KeyWordValue: ENDTIM
	/// <para>endcyc: Termination cycle, defaults to 100000000 (in previous
	/// versions the default was 0).</para>
	/// KeyWordValue: ENDCYC
	/// <para>dtmin
	/// : Terminate run if time step falls below this value provided such a
	/// time step would occur 50 times in succession. If input as a negative
	/// value, it is multiplied by the initial time step size and then
	/// taken as the minimum time step permitted. A negative value is always
	/// recommended since a termination situation will preclude the features
	/// that were desired.</para>
	/// KeyWordValue: DTMIN
	/// <para>endeng: Terminate run with kinetic energy exceeds (unlikely to use).</para>
	/// KeyWordValue: ENDENG
	/// <para>endmas: Terminate run if mass increases by more than this value
	/// (unlikely to use).</para>
	/// KeyWordValue: ENDMAS
	/// <para>unused: None used</para>
	/// KeyWordValue: UNUSED
	/// </summary>
	public class ControlTermination: FemControl, IKeyWord, IKeyWordSubset
	{
		/// <summary>
		/// Get the object definition. Used in Write Dyna. 
		/// The order of this definition is also the order in the file.
		/// Format contains a (.Net-) Type (e.g. typeof(string) and a formating information
		/// </summary>
public System.Collections.Generic.List<System.Tuple<System.Type, string, int>> GetDefinition() {return Mydef; }
		/// <summary>
		/// Shared static definition. The widths total exactly one 80-column card (5 × 10 + 30 =
		/// 80).
		/// </summary>
		private static readonly System.Collections.Generic.List<System.Tuple<Type, string, int>> Mydef =
    new System.Collections.Generic.List<Tuple<Type, string, int>>
	        {
            Tuple.Create(typeof(double),"endtim",10) ,
            Tuple.Create(typeof(Int64),"endcyc",10) ,
            Tuple.Create(typeof(double),"dtmin",10) ,
            Tuple.Create(typeof(double),"endeng",10) ,
            Tuple.Create(typeof(double),"endmas",10) ,
            Tuple.Create(typeof(string),"unused",30) 
            };
        /// <summary>
        /// All fields default to zero when unset. The class summary notes that endtim must be given
        /// explicitly, and nothing here enforces that.
        /// </summary>
        public double endtim { get; set; }
        public Int64 endcyc { get; set; }
        /// <summary>
        /// A negative value is meaningful, per the class summary, so this field is a signed double.
        /// </summary>
        public double dtmin { get; set; }
        public double endeng { get; set; }
        public double endmas { get; set; }
        /// <summary>
        /// Null by default. It fills the last 30 columns of the card.
        /// </summary>
        public string unused { get; set; }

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
		/// The setter stores the given reference unchanged, including null.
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
		/// Header first, then the field text from writeDyna.
		/// </summary>
		public override string ToString()
		{
			String ls = "*CONTROL_TERMINATION\n";
			ls = ls + KeyWordExtensionMethodClass.writeDyna(this);
			return ls;
		}
		/// <summary>
		/// For UI
		/// </summary>
		public System.Collections.Generic.List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// Built new on every call. The lambdas read current values and must keep the same
			// names and widths as Mydef.
			return new System.Collections.Generic.List<Tuple<System.Func<object>, string, int>>
			{
				Tuple.Create<System.Func<object>,string,int>(() => endtim ,"endtim",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => endcyc ,"endcyc",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => dtmin ,"dtmin",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => endeng ,"endeng",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => endmas ,"endmas",10) ,
				Tuple.Create<System.Func<object>,string,int>(() => unused ,"unused",30) 
			};
		}
		private System.Collections.Generic.List<System.String> _options = new System.Collections.Generic.List<System.String>();

		private readonly System.Collections.Generic.List<System.String> _names = new System.Collections.Generic.List<System.String>
		{
			"*CONTROL_TERMINATION"
		};
		/// <summary>
		/// Initializes a new instance of the <see cref="ControlTermination"/> class.
		/// </summary>
		
    public ControlTermination() {

        }
	}
}
