/*
 * Models the *MAT_ELASTIC_FLUID keyword card as a plain set of properties, with two field layouts
 * and a ToString that writes the header and then writeDyna's output. It implements only IKeyWord
 * and has no Create, material check or descriptor members, so its values come only from a caller
 * assigning the properties directly.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.Core.Units;
using Melmedex.ACT.Common;
using Microsoft.Scripting.Utils;
using Material = LSDynaSolverExtension.FEM.Material;

namespace LSDynaSolverExtension.KeyWords.Mat
{
	public class MatElasticFluid : Material, IKeyWord
	{
		private List<string> _options = new List<string>();

		private readonly List<string> _names = new List<string>()
		{
			"*MAT_ELASTIC_FLUID"
		};

		/// <summary>
		/// Eleven fields in write order. The two string placeholders are unused1 at width 10 and
		/// unused2 at width 60; every other field is width 10.
		/// </summary>
		private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
		{
		Tuple.Create(typeof(long), "ID", 10),
		Tuple.Create(typeof(double), "ro", 10),
		Tuple.Create(typeof(double), "E", 10),
		Tuple.Create(typeof(double), "pr", 10),
		Tuple.Create(typeof(double), "da", 10),
		Tuple.Create(typeof(double), "db", 10),
		Tuple.Create(typeof(double), "k", 10),
		Tuple.Create(typeof(string), "unused1", 10),
		Tuple.Create(typeof(double), "vc", 10),
		Tuple.Create(typeof(double), "cp", 10),
		Tuple.Create(typeof(string), "unused2", 60)


		};

		public List<Tuple<Type, string, int>> GetDefinition()
		{
			return Mydef;
		}

		public double ro { get; set; }

		public double E { get; set; }

		public double pr { get; set; }

		public double da { get; set; }

		public double db { get; set; }

		public double k { get; set; }

		/// <summary>
		/// The string placeholders are never assigned here, so both stay null.
		/// </summary>
		public String unused1 { get; set; }

		public double vc { get; set; }

		public double cp { get; set; }

		public String unused2 { get; set; }

		public List<string> Names => _names;

		public List<string> Options
		{
			get => _options;
			set => _options = value;
		}

		/// <summary>
		/// Writes the header line, then writeDyna's text for this instance viewed as
		/// IKeyWordSubset.
		/// </summary>
		public override string ToString()
		{
			return "*MAT_ELASTIC_FLUID\n" + KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

		/// <summary>
		/// Same names, order and widths as Mydef, but as getters that read the properties when
		/// invoked.
		/// </summary>
		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			return new List<Tuple<Func<object>, string, int>>
			{
				Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
				Tuple.Create<Func<object>, string, int>(() => ro, "ro", 10),
				Tuple.Create<Func<object>, string, int>(() => E, "E", 10),
				Tuple.Create<Func<object>, string, int>(() => pr, "pr", 10),
				Tuple.Create<Func<object>, string, int>(() => da, "da", 10),
				Tuple.Create<Func<object>, string, int>(() => db, "db", 10),
				Tuple.Create<Func<object>, string, int>(() => k, "k", 10),
				Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 10),
				Tuple.Create<Func<object>, string, int>(() => vc, "vc", 10),
				Tuple.Create<Func<object>, string, int>(() => cp, "cp", 10),
				Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 60)
			};
		}

	}
}
