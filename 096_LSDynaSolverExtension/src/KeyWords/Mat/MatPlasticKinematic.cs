/*
 * Models the *MAT_PLASTIC_KINEMATIC keyword card, plus a variant that differs in its reported
 * strength model, its keyword name and the beta value Create writes. Create copies density,
 * elastic modulus, Poisson's ratio and the first yield strength and tangent modulus values from an
 * engineering-data material. It also adds a failure strain when the material has a "Plastic Strain
 * Failure" property. IsCompletelyDefinedBy checks these inputs beforehand. Both classes share the
 * Mydef layout, the getter list from GetDefinition2 and ToString.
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
	public class MatPlasticKinematic : Material, IMaterialKeyWord
	{
		private List<string> _options = new List<string>();

		private readonly List<string> _names = new List<string>()
		{
			"*MAT_PLASTIC_KINEMATIC"
		};

		/// <summary>
		/// Thirteen fields. unused1 and unused2 are string placeholders; unused2 is width 40 and
		/// every other field is width 10.
		/// </summary>
		private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
		{
		Tuple.Create(typeof(long), "ID", 10),
		Tuple.Create(typeof(double), "ro", 10),
		Tuple.Create(typeof(double), "E", 10),
		Tuple.Create(typeof(double), "pr", 10),
		Tuple.Create(typeof(double), "sigy", 10),
		Tuple.Create(typeof(double), "Etan", 10),
		Tuple.Create(typeof(double), "beta", 10),
		Tuple.Create(typeof(string), "unused1", 10),
		Tuple.Create(typeof(double), "src", 10),
		Tuple.Create(typeof(double), "srp", 10),
		Tuple.Create(typeof(double), "fs", 10),
		Tuple.Create(typeof(double), "vp", 10),
		Tuple.Create(typeof(string), "unused2", 40)
		};

		public List<Tuple<Type, string, int>> GetDefinition()
		{
			return Mydef;
		}

		public double ro { get; set; }

		public double E { get; set; }

		public double pr { get; set; }

		public double sigy { get; set; }

		public double Etan { get; set; }

		public double beta { get; set; }

		/// <summary>
		/// Placeholders are never assigned here, so they stay null.
		/// </summary>
		public String unused1 { get; set; }

		public double src { get; set; }

		public double srp { get; set; }

		public double fs { get; set; }

		public double vp { get; set; }

		public String unused2 { get; set; }


		/// <summary>
		/// Virtual so that MatPlasticKinematic2 can report its own keyword name; the base returns
		/// the same _names list each time.
		/// </summary>
		public virtual List<string> Names => _names;

		public List<string> Options
		{
			get => _options;
			set => _options = value;
		}

		public override string ToString()
		{
			return "*MAT_PLASTIC_KINEMATIC\n" + KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			return new List<Tuple<Func<object>, string, int>>
			{
				Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
				Tuple.Create<Func<object>, string, int>(() => ro, "ro", 10),
				Tuple.Create<Func<object>, string, int>(() => E, "E", 10),
				Tuple.Create<Func<object>, string, int>(() => pr, "pr", 10),
				Tuple.Create<Func<object>, string, int>(() => sigy, "sigy", 10),
				Tuple.Create<Func<object>, string, int>(() => Etan, "Etan", 10),
				Tuple.Create<Func<object>, string, int>(() => beta, "beta", 10),
				Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 10),
				Tuple.Create<Func<object>, string, int>(() => src, "src", 10),
				Tuple.Create<Func<object>, string, int>(() => srp, "srp", 10),
				Tuple.Create<Func<object>, string, int>(() => fs, "fs", 10),
				Tuple.Create<Func<object>, string, int>(() => vp, "vp", 10),
				Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 40)
			};
		}

		public string DeviatoriqueBehavior => "Isotropic";

		/// <summary>
		/// Virtual so that the subclass can report kinematic instead of isotropic hardening; the
		/// other descriptors are shared.
		/// </summary>
		public virtual string StrengthModel => "Isotropic Hardening";

		public string PlasticityMethod => "Bilinear";

		public string FailureModel => "Plastic Strain Failure";

		public bool HasTemperatureDependency => false;

		public bool NeedEos => false;

		/// <summary>
		/// Reported as true; Create fills fs from the material's failure data when that data is
		/// present.
		/// </summary>
		public bool HasOwnFailureModel => true;

		/// <summary>
		/// Returns true if the elastic modulus, Poisson's ratio, density, yield strength and tangent
		/// modulus are defined in the material.
		/// </summary>
		public bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api)
		{
			// Yield strength and tangent modulus are checked too, since Create reads element [0]
			// of both.
			return material.HasDensityAndElasticity()
				&& material.HasPlasticityValues(PlasticityProperties.YieldStrength, PlasticityProperties.TangentModulus);
		}

		/// <summary>
		/// Regardless of bodytype this material is suited for all body types.
		/// </summary>
		public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main)
		{
			return true;
		}

		/// <summary>
		/// Create an instance of this material using the given EDSomething material.
		/// </summary>
		public virtual IMaterialKeyWord Create(IMaterial material)
		{
			// Builds a new instance with beta 1 (the subclass uses 0); src, srp, vp and the
			// placeholders keep their defaults. An empty or null result for yield strength or
			// tangent modulus makes its [0] read throw.
			MatPlasticKinematic mat = new MatPlasticKinematic()
			{
				ro = material.GetDensity(),
				E = material.E(),
				pr = material.pr(),
				sigy = material.GetpropertyForPlasticity(PlasticityProperties.YieldStrength)[0],
				Etan = material.GetpropertyForPlasticity(PlasticityProperties.TangentModulus)[0],
				beta=1

			}; 

			// fs is set only when the material has this property type; otherwise it stays 0.
			// IsCompletelyDefinedBy does not check this failure read.
			if (material.GetPropertyByType("Plastic Strain Failure") != null)
			{
				double fsval = material.GetFailureProperty(FailurePropertiesEnum.MaximumEquivalentPlasticStrain)[0];
				mat.fs = fsval;
			}

			return mat;
		}

		/// <summary>
		/// Ignored; no field of this card is set from a curve id.
		/// </summary>
		public void SetCurveId(int myid, int curveid)
		{
		}

	}

	/// <summary>
	/// Inherits every field, both layouts and ToString, and overrides only StrengthModel, Create
	/// and Names.
	/// </summary>
	public class MatPlasticKinematic2 : MatPlasticKinematic
   {
		public override string StrengthModel => "Kinematic Hardening";

		/// <summary>
		/// Create an instance of this material using the given EDSomething material.
		/// </summary>
		public override IMaterialKeyWord Create(IMaterial material)
		{
			// ToString is inherited, so it still writes "*MAT_PLASTIC_KINEMATIC" even though
			// Names reports the other keyword.
			MatPlasticKinematic mat = new MatPlasticKinematic2()
			{
				ro = material.GetDensity(),
				E = material.E(),
				pr = material.pr(),
				sigy = material.GetpropertyForPlasticity(PlasticityProperties.YieldStrength)[0],
				Etan = material.GetpropertyForPlasticity(PlasticityProperties.TangentModulus)[0],
				beta=0

			}; 

			// Same optional failure-strain read as the base Create.
			if (material.GetPropertyByType("Plastic Strain Failure") != null)
			{
				double fsval = material.GetFailureProperty(FailurePropertiesEnum.MaximumEquivalentPlasticStrain)[0];
				mat.fs = fsval;
			}

			return mat;
		}

		/// <summary>
		/// Builds a new list on every access, so changes a caller makes to the returned list are
		/// not kept, unlike the base _names.
		/// </summary>
		public override List<string> Names => new List<string>{"*MAT_PLASTIC_KINEMATIC2"};
	}
}
