/*
 * Emits the *STRESS_INITIALIZATION keyword as its header line followed by writeDyna's text for
 * this object; both field layouts are empty, so this class defines no card fields of its own.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Stress
{
	public class StressInitialization : FemControl, IKeyWord, IKeyWordSubset
	{
		private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
		{
		};
		public List<Tuple<Type, string, int>> GetDefinition()
		{
			return Mydef;
		}

		private List<string> _options = new List<string>();
		private readonly List<string> _names = new List<string>() { "*STRESS_INITIALIZATION" };
		public List<string> Names
		{
			get
			{
				return _names;
			}
		}

		public List<string> Options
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
		/// No ID rows are appended here; the output is only the header line and writeDyna's text.
		/// </summary>
		public override string ToString()
		{
			return
				  "*STRESS_INITIALIZATION\n" +
				  this.writeDyna();
		}

		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			return new List<Tuple<Func<object>, string, int>>
			{
			};
		}
	}
}
