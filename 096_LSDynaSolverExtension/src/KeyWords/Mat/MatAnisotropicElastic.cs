/*
 * Models the *MAT_ANISOTROPIC_ELASTIC keyword card as a material object whose density and 21
 * stiffness terms are copied from an engineering-data material. IsCompletelyDefinedBy uses
 * HasStiffnessData to check that every value Create will read exists. Create then builds a new
 * instance from those values rather than filling the current one. The card is described twice:
 * Mydef gives each field's type, name and width, and GetDefinition2 gives getters for the same
 * names in the same order. ToString writes the keyword header and then whatever writeDyna produces
 * for this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.Core.Units;
using Melmedex.ACT.Common;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Material;
using Microsoft.Scripting.Utils;
using Material = LSDynaSolverExtension.FEM.Material;

namespace LSDynaSolverExtension.KeyWords.Mat
{
	/// <summary>
	/// Also implements IOrientedMaterialKeyWord, which brings in setCoordinateSystemId. Every card
	/// field is a public property, so a caller can fill or override it after Create.
	/// </summary>
	public class MatAnisotropicElastic : Material, IOrientedMaterialKeyWord
	{
		/// <summary>
		/// Starts empty. The Options setter replaces it wholesale, so the instance then holds the
		/// caller's own list rather than a copy.
		/// </summary>
		private List<string> _options = new List<string>();

		/// <summary>
		/// The single keyword name reported by Names; ToString writes the same text as its header.
		/// </summary>
		private readonly List<string> _names = new List<string>()
		{
			"*MAT_ANISOTROPIC_ELASTIC"
		};

		/// <summary>
		/// Static layout shared by all instances: 40 entries, each with a type, a name and width
		/// 10. The stiffness terms run column by column over the upper triangle (C11, C12, C22,
		/// C13, C23, C33, ...), not row by row, and GetDefinition2 lists the same names in the same
		/// order.
		/// </summary>
		private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
		{
		 Tuple.Create(typeof(long), "ID", 10),
		 Tuple.Create(typeof(double), "ro", 10),
		 Tuple.Create(typeof(double), "C11", 10),
		 Tuple.Create(typeof(double), "C12", 10),
		 Tuple.Create(typeof(double), "C22", 10),
		 Tuple.Create(typeof(double), "C13", 10),
		 Tuple.Create(typeof(double), "C23", 10),
		 Tuple.Create(typeof(double), "C33", 10),
		 Tuple.Create(typeof(double), "C14", 10),
		 Tuple.Create(typeof(double), "C24", 10),
		 Tuple.Create(typeof(double), "C34", 10),
		 Tuple.Create(typeof(double), "C44", 10),
		 Tuple.Create(typeof(double), "C15", 10),
		 Tuple.Create(typeof(double), "C25", 10),
		 Tuple.Create(typeof(double), "C35", 10),
		 Tuple.Create(typeof(double), "C45", 10),
		 Tuple.Create(typeof(double), "C55", 10),
		 Tuple.Create(typeof(double), "C16", 10),
		 Tuple.Create(typeof(double), "C26", 10),
		 Tuple.Create(typeof(double), "C36", 10),
		 Tuple.Create(typeof(double), "C46", 10),
		 Tuple.Create(typeof(double), "C56", 10),
		 Tuple.Create(typeof(double), "C66", 10),
		 Tuple.Create(typeof(double), "aopt", 10),
		 Tuple.Create(typeof(double), "xp", 10),
		 Tuple.Create(typeof(double), "yp", 10),
		 Tuple.Create(typeof(double), "zp", 10),
		 Tuple.Create(typeof(double), "A1", 10),
		 Tuple.Create(typeof(double), "A2", 10),
		 Tuple.Create(typeof(double), "A3", 10),
		 Tuple.Create(typeof(double), "macf", 10),
		 Tuple.Create(typeof(string), "unused1", 10),
		 Tuple.Create(typeof(double), "V1", 10),
		 Tuple.Create(typeof(double), "V2", 10),
		 Tuple.Create(typeof(double), "V3", 10),
		 Tuple.Create(typeof(double), "D1", 10),
		 Tuple.Create(typeof(double), "D2", 10),
		 Tuple.Create(typeof(double), "D3", 10),
		 Tuple.Create(typeof(double), "beta", 10),
		 Tuple.Create(typeof(double), "Ref", 10)
		};

		public double ro { get; set; }

		/// <summary>
		/// Create fills each Cij from the material's Dji term, e.g. C12 from D21 and C36 from D63.
		/// </summary>
		public double C11 { get; set; }

		public double C12 { get; set; }

		public double C22 { get; set; }

		public double C13 { get; set; }

		public double C23 { get; set; }

		public double C33 { get; set; }

		public double C14 { get; set; }

		public double C24 { get; set; }

		public double C34 { get; set; }

		public double C44 { get; set; }

		public double C15 { get; set; }

		public double C25 { get; set; }

		public double C35 { get; set; }

		public double C45 { get; set; }

		public double C55 { get; set; }

		public double C16 { get; set; }

		public double C26 { get; set; }

		public double C36 { get; set; }

		public double C46 { get; set; }

		public double C56 { get; set; }

		public double C66 { get; set; }

		/// <summary>
		/// Create leaves this at 0; setCoordinateSystemId writes the negated coordinate system id
		/// here.
		/// </summary>
		public double aopt { get; set; }

		/// <summary>
		/// xp through macf, and V1 through Ref below, are never set by Create and stay 0 unless a
		/// caller assigns them.
		/// </summary>
		public double xp { get; set; }

		public double yp { get; set; }

		public double zp { get; set; }

		public double A1 { get; set; }

		public double A2 { get; set; }

		public double A3 { get; set; }

		public double macf { get; set; }

		/// <summary>
		/// A string placeholder in the layout; nothing here assigns it, so it stays null.
		/// </summary>
		public String unused1 { get; set; }

		public double V1 { get; set; }

		public double V2 { get; set; }

		public double V3 { get; set; }

		public double D1 { get; set; }

		public double D2 { get; set; }

		public double D3 { get; set; }


		public double beta { get; set; }
		public double Ref { get; set; }

		public List<string> Names => _names;

		public List<string> Options
		{
			get => _options;
			set => _options = value;
		}

		/// <summary>
		/// Returns the shared static list itself, so any change a caller makes to it affects every
		/// instance.
		/// </summary>
		public List<Tuple<Type, string, int>> GetDefinition()
		{
			return Mydef;
		}

		/// <summary>
		/// Fixed descriptors: anisotropic deviatoric behaviour, empty strength, plasticity and
		/// failure model names, and no temperature dependency, equation of state or own failure
		/// model.
		/// </summary>
		public string DeviatoriqueBehavior => "Anisotropic";

		public string StrengthModel => "";

		public string PlasticityMethod => "";

		public string FailureModel => "";

		public bool HasTemperatureDependency => false;

		public bool NeedEos => false;

		public bool HasOwnFailureModel => false;


		

		/// <summary>
		/// Returns true if the density and the stiffness terms are defined in the material.
		/// </summary>
		public bool IsCompletelyDefinedBy(IMaterial material , IMechanicalExtAPI api)
		{
			// Density and all 21 stiffness terms read by Create are checked.
			return material.HasDensity() && HasStiffnessData(material);
		}

		private static bool HasStiffnessData(IMaterial material)
		{
			// The 21 lower-triangle terms, in the order Create reads them.
			ElasticityProperties[] props =
			{
				ElasticityProperties.D11, ElasticityProperties.D21, ElasticityProperties.D31, ElasticityProperties.D41,
				ElasticityProperties.D51, ElasticityProperties.D61, ElasticityProperties.D22, ElasticityProperties.D32,
				ElasticityProperties.D42, ElasticityProperties.D52, ElasticityProperties.D62, ElasticityProperties.D33,
				ElasticityProperties.D43, ElasticityProperties.D53, ElasticityProperties.D63, ElasticityProperties.D44,
				ElasticityProperties.D54, ElasticityProperties.D64, ElasticityProperties.D55, ElasticityProperties.D65,
				ElasticityProperties.D66
			};
			// The element index Create reads from each property above, position for position. It
			// is the first digit of the property name minus one, so D11 needs element 0 and D53
			// needs element 4.
			int[] indices = { 0, 1, 2, 3, 4, 5, 1, 2, 3, 4, 5, 2, 3, 4, 5, 3, 4, 5, 4, 5, 5 };
			for (int i = 0; i < props.Length; i++)
			{
				var values = material.GetPropertyForElasticity(props[i]);
				// A null result or too few values fails the check, and the loop stops at the first
				// gap. For example, D66 with only 5 values fails, because element 5 needs 6
				// entries.
				if (values == null || values.Count() <= indices[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Regardless of bodytype this material is suited for all body types.
		/// </summary>
		public bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype , IMaterial edaMat , IMechanicalExtAPI main)
		{
			return true;
		}

		/// <summary>
		/// Create an instance of this material using the given EDSomething material.
		/// </summary>
		public IMaterialKeyWord Create(IMaterial material)
		{
			// Builds a new instance instead of filling this one. Each read uses the same property
			// and index that HasStiffnessData checks, so if that check was skipped, a null or
			// too-short result makes this throw.
			MatAnisotropicElastic mat = new MatAnisotropicElastic()
			{
				ro = material.GetDensity(),
				C11 = material.GetPropertyForElasticity(ElasticityProperties.D11)[0],
				C12 = material.GetPropertyForElasticity(ElasticityProperties.D21)[1],
				C13 = material.GetPropertyForElasticity(ElasticityProperties.D31)[2],
				C14 = material.GetPropertyForElasticity(ElasticityProperties.D41)[3],
				C15 = material.GetPropertyForElasticity(ElasticityProperties.D51)[4],
				C16 = material.GetPropertyForElasticity(ElasticityProperties.D61)[5],
				C22 = material.GetPropertyForElasticity(ElasticityProperties.D22)[1],
				C23 = material.GetPropertyForElasticity(ElasticityProperties.D32)[2],
				C24 = material.GetPropertyForElasticity(ElasticityProperties.D42)[3],
				C25 = material.GetPropertyForElasticity(ElasticityProperties.D52)[4],
				C26 = material.GetPropertyForElasticity(ElasticityProperties.D62)[5],
				C33 = material.GetPropertyForElasticity(ElasticityProperties.D33)[2],
				C34 = material.GetPropertyForElasticity(ElasticityProperties.D43)[3],
				C35 = material.GetPropertyForElasticity(ElasticityProperties.D53)[4],
				C36 = material.GetPropertyForElasticity(ElasticityProperties.D63)[5],
				C44 = material.GetPropertyForElasticity(ElasticityProperties.D44)[3],
				C45 = material.GetPropertyForElasticity(ElasticityProperties.D54)[4],
				C46 = material.GetPropertyForElasticity(ElasticityProperties.D64)[5],
				C55 = material.GetPropertyForElasticity(ElasticityProperties.D55)[4],
				C56 = material.GetPropertyForElasticity(ElasticityProperties.D65)[5],
				C66 = material.GetPropertyForElasticity(ElasticityProperties.D66)[5]




			};
			
			// On the returned instance, ID, aopt, the orientation vectors, beta, Ref and Options
			// keep their default values.
			return mat;
		}

		public void setCoordinateSystemId(long id)
		{
			// Stores the id negated, e.g. id 7 gives aopt = -7; an id of 0 leaves aopt at 0.
			aopt = -id;
		}

		/// <summary>
		/// No field in this card's layout is set from a curve id, so the ids are ignored.
		/// </summary>
		public void SetCurveId(int myid, int curveid)
		{
		}

		public override string ToString()
		{
			// Writes the header line, then the text writeDyna builds from this instance viewed as
			// IKeyWordSubset.
			return "*MAT_ANISOTROPIC_ELASTIC\n" + KeyWordExtensionMethodClass.writeDyna((IKeyWordSubset)this);
		}

		public List<Tuple<Func<object>, string, int>> GetDefinition2()
		{
			// Each getter captures this instance and reads the property when invoked, not when the
			// list is built. The names and widths mirror Mydef entry for entry.
			return new List<Tuple<Func<object>, string, int>>
			{
				Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
				Tuple.Create<Func<object>, string, int>(() => ro, "ro", 10),
				Tuple.Create<Func<object>, string, int>(() => C11, "C11", 10),
				Tuple.Create<Func<object>, string, int>(() => C12, "C12", 10),
				Tuple.Create<Func<object>, string, int>(() => C22, "C22", 10),
				Tuple.Create<Func<object>, string, int>(() => C13, "C13", 10),
				Tuple.Create<Func<object>, string, int>(() => C23, "C23", 10),
				Tuple.Create<Func<object>, string, int>(() => C33, "C33", 10),
				Tuple.Create<Func<object>, string, int>(() => C14, "C14", 10),
				Tuple.Create<Func<object>, string, int>(() => C24, "C24", 10),
				Tuple.Create<Func<object>, string, int>(() => C34, "C34", 10),
				Tuple.Create<Func<object>, string, int>(() => C44, "C44", 10),
				Tuple.Create<Func<object>, string, int>(() => C15, "C15", 10),
				Tuple.Create<Func<object>, string, int>(() => C25, "C25", 10),
				Tuple.Create<Func<object>, string, int>(() => C35, "C35", 10),
				Tuple.Create<Func<object>, string, int>(() => C45, "C45", 10),
				Tuple.Create<Func<object>, string, int>(() => C55, "C55", 10),
				Tuple.Create<Func<object>, string, int>(() => C16, "C16", 10),
				Tuple.Create<Func<object>, string, int>(() => C26, "C26", 10),
				Tuple.Create<Func<object>, string, int>(() => C36, "C36", 10),
				Tuple.Create<Func<object>, string, int>(() => C46, "C46", 10),
				Tuple.Create<Func<object>, string, int>(() => C56, "C56", 10),
				Tuple.Create<Func<object>, string, int>(() => C66, "C66", 10),
				Tuple.Create<Func<object>, string, int>(() => aopt, "aopt", 10),
				Tuple.Create<Func<object>, string, int>(() => xp, "xp", 10),
				Tuple.Create<Func<object>, string, int>(() => yp, "yp", 10),
				Tuple.Create<Func<object>, string, int>(() => zp, "zp", 10),
				Tuple.Create<Func<object>, string, int>(() => A1, "A1", 10),
				Tuple.Create<Func<object>, string, int>(() => A2, "A2", 10),
				Tuple.Create<Func<object>, string, int>(() => A3, "A3", 10),
				Tuple.Create<Func<object>, string, int>(() => macf, "macf", 10),
				Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 10),
				Tuple.Create<Func<object>, string, int>(() => V1, "V1", 10),
				Tuple.Create<Func<object>, string, int>(() => V2, "V2", 10),
				Tuple.Create<Func<object>, string, int>(() => V3, "V3", 10),
				Tuple.Create<Func<object>, string, int>(() => D1, "D1", 10),
				Tuple.Create<Func<object>, string, int>(() => D2, "D2", 10),
				Tuple.Create<Func<object>, string, int>(() => D3, "D3", 10),
				Tuple.Create<Func<object>, string, int>(() => beta, "beta", 10),
				Tuple.Create<Func<object>, string, int>(() => Ref, "Ref", 10)
			};
		}
	}
}
