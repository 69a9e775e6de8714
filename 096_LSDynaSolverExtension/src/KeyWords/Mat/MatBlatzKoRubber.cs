/*
 * Models the *MAT_BLATZ-KO_RUBBER keyword card, holding a density and an initial shear modulus
 * taken from an engineering-data material. IsCompletelyDefinedBy probes the same two values Create
 * reads, so a material that passes can be converted without those reads failing. The card layout
 * is kept twice: as types and widths in Mydef, and as live getters in GetDefinition2. ToString
 * writes the header followed by writeDyna's output for the instance.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.Core.Units;
using Melmedex.ACT.Common;
using Melmedex.EngineeringData;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using Microsoft.Scripting.Utils;
using Material = LSDynaSolverExtension.FEM.Material;


namespace LSDynaSolverExtension.KeyWords.Mat
{
	public class MatBlatzKoRubber : Material, IMaterialKeyWord
	{
		private List<string> _options = new List<string>();

		private readonly List<string> _names = new List<string>()
		{
			"*MAT_BLATZ-KO_RUBBER"
		};

		/// <summary>
		/// Five fields; the trailing string placeholder takes width 40 where the others take 10.
		/// </summary>
		private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
		{
		Tuple.Create(typeof(long), "ID", 10),
		Tuple.Create(typeof(double), "ro", 10),
		Tuple.Create(typeof(double), "G", 10),
		Tuple.Create(typeof(double), "ref1", 10),
		Tuple.Create(typeof(string), "unused", 40)
		};

		public List<Tuple<Type, string, int>> GetDefinition()
		{
			return Mydef;
		}

		public double ro { get; set; }

		public double G { get; set; }

		public double ref1 { get; set; }

		/// <summary>
		/// Never assigned here, so it stays null.
		/// </summary>
		public String unused { get; set; }

		public List<string> Names => _names;

		public List<string> Options
		{
			get => _options;
			set => _options = value;
		}

		public override string ToString()
		{
			return "*MAT_BLATZ-KO_RUBBER\n" + KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

		/// <summary>
		/// Unlike the other descriptors this one is virtual, so a subclass can report a different
		/// behaviour name.
		/// </summary>
		public virtual string DeviatoriqueBehavior => "Blatz-Ko";

		public string StrengthModel => "";

		public string PlasticityMethod => "";

		public string FailureModel => "";

		public bool HasTemperatureDependency => false;

		public bool NeedEos => false;

		public bool HasOwnFailureModel => false;

		/// <summary>
		/// Regardless of bodytype this material is suited for all body types.
		/// </summary>
		public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
		{
			return true;
		}

		public void SetCurveId(int myid, int curveid)
		{
		}

		/// <summary>
		/// Returns true if the density and the initial shear modulus are defined in the material.
		/// </summary>
		public bool IsCompletelyDefinedBy(IMaterial material , IMechanicalExtAPI api)
		{
			// Density is checked, and the initial shear modulus must have an element [0], which Create
			// reads.
			if (!material.HasDensity())
				return false;
			// Any exception from the lookup or from reading element 0, such as a missing or empty
			// result, counts as not defined. The value read is discarded.
			try
			{
				double g = material.GetpropertyForHyperElasticity(HyperElasticityProperties.InitialShearModulus)[0];
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Create an instance of this material using the given EDSomething material.
		/// </summary>
		public IMaterialKeyWord Create(IMaterial material)
		{
			// Builds a new instance; ref1, unused and ID keep their defaults.
			MatBlatzKoRubber mat = new MatBlatzKoRubber()
			{
				ro = material.GetDensity(),
				G = material.GetpropertyForHyperElasticity(HyperElasticityProperties.InitialShearModulus)[0],

			};

			return mat;
		}

		/// <summary>
		/// The getters read the current property values when invoked; names and widths match Mydef
		/// entry for entry.
		/// </summary>
		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			return new List<Tuple<Func<object>, string, int>>
			{
				Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
				Tuple.Create<Func<object>, string, int>(() => ro, "ro", 10),
				Tuple.Create<Func<object>, string, int>(() => G, "G", 10),
				Tuple.Create<Func<object>, string, int>(() => ref1, "ref1", 10),
				Tuple.Create<Func<object>, string, int>(() => unused, "unused", 40)
			};
		}
	}
}
