/*
 * Keeps the four isotropic linear-elastic constants of an owning property consistent: when a
 * variable in the pair named by the owner's "Derive from" qualifier changes at a row, the other
 * two constants for that row are recomputed from the pair. SetDatum stores the edited value and
 * then calls DeriveLinearElasticDatum, and the Scale and Offset setters rerun the derivation for
 * every row. Derived values are written through SetDatumByPass rather than this class's SetDatum
 * override, so writing a derived value does not start another derivation. Inputs are read in SI,
 * results are built in Pa (Poisson's ratio with no unit) and converted to each target's existing
 * unit.
 */
using System;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;


namespace Melmedex.EngineeringData.Material
{
	/// <summary>
	/// The concrete class for subcategory "Linear Elastic;Isotropic;Isotropic Elasticity" tabular data variable
	/// </summary>
	/// <remarks></remarks>
	/// <seealso cref="IDataVariable"/>
	[Serializable]
	public class MaterialIsoElasticVariableClass : MaterialVariableClass, IDataVariable, IVariableInfo
	{
		/// <summary>
		/// These names must match the variables' TypeName exactly, and the pair names below must
		/// match the "Derive from" qualifier's Qualification text exactly; any difference makes
		/// derivation silently do nothing.
		/// </summary>
		private const string YoungsModulusName = "Young's Modulus";
		private const string PoissonsRatioName = "Poisson's Ratio";
		private const string ShearModulusName = "Shear Modulus";
		private const string BulkModulusName = "Bulk Modulus";
		private const string YoungsPoisson = "Young's Modulus and Poisson's Ratio";
		private const string ShearBulk = "Bulk Modulus and Shear Modulus";
		private const string BulkYoungs = "Bulk Modulus and Young's Modulus";
		private const string BulkPoisson = "Bulk Modulus and Poisson's Ratio";
		private const string ShearYoungs = "Shear Modulus and Young's Modulus";
		private const string ShearPoisson = "Shear Modulus and Poisson's Ratio";
		private const string PascalUnit = "Pa";

		public MaterialIsoElasticVariableClass() : base()
		{
		}

		public MaterialIsoElasticVariableClass(IDataVariable anotherVariable) : base(anotherVariable)
		{
		}

		/// <summary>
		/// Declared with new, so the derivation runs only when Scale is set through a reference of
		/// this type; a base-typed reference sets the base property alone.
		/// </summary>
		public new double Scale
		{
			get { return base.Scale; }
			set
			{
				base.Scale = value;
				// Every row is rederived because changing the scale changes the stored value of
				// every row of this variable.
				for (uint index = 0; index < DatumColl.Count; index++)
				{
					this.DeriveLinearElasticDatum(index);
				}
			}
		}

		/// <summary>
		/// Hides the base Offset in the same way as Scale, and rederives every row for the same
		/// reason.
		/// </summary>
		public new IDatum Offset
		{
			get { return base.Offset; }
			set
			{
				base.Offset = value;
				for (uint index = 0; index < DatumColl.Count; index++)
				{
					this.DeriveLinearElasticDatum(index);
				}
			}
		}
        
		public override void SetDatum(uint index, double value, string unit, Boolean sortedIndex)
		{
			this.SetDatumByPass(index, value, unit, sortedIndex);
			// Derivation is skipped when there is no owner or the owner has no active "Derive
			// from" option, leaving a plain store of the value.
			var deriveFrom = Owner == null ? null : Owner.GetQualifierActiveOptionByName("Derive from");
			if (string.IsNullOrEmpty(deriveFrom))
			{
				return;
			}
			else if (this.TypeName == "Temperature")
				return;
			this.DeriveLinearElasticDatum(index);
		}

		/// <summary>
		/// Stores a value without deriving, and skips the write when the current datum already has
		/// an equal value (compared by Util.DBL_Equal) and the same unit.
		/// </summary>
		private void SetDatumByPass(uint index, double value, string unit, Boolean sortedIndex)
		{
			try
			{
				// An index at or past the row count skips the comparison and goes straight to the
				// write.
				if (index < DatumColl.Count)
				{
					var datum = GetDatum(index, sortedIndex);
					if (datum != null && Util.DBL_Equal(datum.Value, value) && datum.Unit == unit)
						return;
				}
			}
			catch
			{
			}

			base.SetDatum(index, value, unit, sortedIndex);
		}

		/// <summary>
		/// Recomputes the two constants outside the selected pair at one row; e.g. with "Young's
		/// Modulus and Poisson's Ratio" selected, an edit to Bulk Modulus does nothing here.
		/// </summary>
		public void DeriveLinearElasticDatum(uint index)
		{
			if (Owner == null)
				return;
			bool isYM = this.TypeName == YoungsModulusName;
			bool isPR = this.TypeName == PoissonsRatioName;
			bool isSM = this.TypeName == ShearModulusName;
			bool isBM = this.TypeName == BulkModulusName;
			// Only the four elastic-constant variables can trigger derivation.
			if (!isYM && !isPR && !isSM && !isBM)
				return;

			var deriveFrom = Owner.GetQualifierByName("Derive from");
			if (deriveFrom == null)
				return;
			// All derived writes run inside the scope returned by EDBaseClass.IsUnderlyingChange,
			// which is disposed on normal completion and on every early return.
			using (EDBaseClass.IsUnderlyingChange())
			{
				if (deriveFrom.Qualification == YoungsPoisson)
				{
					if (isYM || isPR)
					{
						// Each lookup returns as soon as a variable is missing, so the first
						// derived constant may already be written while the second is not.
						var youngVar = Owner.Variables.GetByType(YoungsModulusName);
						if (youngVar == null)
							return;
						var youngDatum = youngVar.GetConvertedDatum(index, "SI", true);

						var poissonVar = Owner.Variables.GetByType(PoissonsRatioName);
						if (poissonVar == null)
							return;
						var poissonDatum = poissonVar.GetConvertedDatum(index, "SI", true);

						var bulkVar = Owner.Variables.GetByType(BulkModulusName);
						if (bulkVar == null)
							return;
						var bulkDatum = bulkVar.GetDatum(index, false);
						double bulkValue;
						try
						{
							// K = E / (3(1 − 2ν)); with E = 200e9 Pa and ν = 0.3 this gives 200e9
							// / 1.2 ≈ 166.67e9 Pa. At ν = 0.5 the denominator is zero and double
							// division yields infinity instead of throwing.
							bulkValue = youngDatum.Value / (3 * (1 - 2 * poissonDatum.Value));
						}
						catch (Exception)
						{

							throw;
						}
						// The result is built in Pa and converted to the unit the bulk column
						// already uses, so a column in GPa receives about 166.67.
						var dfSI = new DatumClass(bulkValue, PascalUnit).GetConvertedDatum(bulkDatum.Unit);

						(bulkVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, dfSI.Value, dfSI.Unit, false);

						var shearVar = Owner.Variables.GetByType(ShearModulusName);
						if (shearVar == null)
							return;
						var shearDatum = shearVar.GetDatum(index, false);

						double shearValue;
						try
						{
							// G = E / (2(1 + ν)); with E = 200e9 Pa and ν = 0.3 this gives 200e9 /
							// 2.6 ≈ 76.92e9 Pa.
							shearValue = youngDatum.Value / (2 + 2 * poissonDatum.Value);
						}
						catch (Exception)
						{

							throw;
						}
						var sfSI = new DatumClass(shearValue, PascalUnit).GetConvertedDatum(shearDatum.Unit);

						(shearVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, sfSI.Value, sfSI.Unit, false);
					}
				}
				else if (deriveFrom.Qualification == ShearBulk)
				{
					if (isBM || isSM)
					{
						var bulkVar = Owner.Variables.GetByType(BulkModulusName);
						if (bulkVar == null)
							return;
						var bulkDatum = bulkVar.GetConvertedDatum(index, "SI", true);

						var shearVar = Owner.Variables.GetByType(ShearModulusName);
						if (shearVar == null)
							return;
						var shearDatum = shearVar.GetConvertedDatum(index, "SI", true);

						var youngVar = Owner.Variables.GetByType(YoungsModulusName);
						if (youngVar == null)
							return;
						var youngDatum = youngVar.GetDatum(index, false);
						double youngValue;
						try
						{
							// E = 9KG / (3K + G); with K ≈ 166.67e9 and G ≈ 76.92e9 Pa this gives
							// back about 200e9 Pa.
							youngValue = 9 * bulkDatum.Value * shearDatum.Value / (3 * bulkDatum.Value + shearDatum.Value);
						}
						catch (Exception)
						{

							throw;
						}
						var dfSI = new DatumClass(youngValue, PascalUnit).GetConvertedDatum(youngDatum.Unit);

						(youngVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, dfSI.Value, dfSI.Unit, false);

						var poissonVar = Owner.Variables.GetByType(PoissonsRatioName);
						if (poissonVar == null)
							return;
						var poissonDatum = poissonVar.GetDatum(index, false);

						double poissonValue;
						try
						{
							// ν = (3K − 2G) / (2(3K + G)); with the same K and G, (500 − 153.85) /
							// 1153.85 ≈ 0.3 (values in GPa).
							poissonValue = (3 * bulkDatum.Value - 2 * shearDatum.Value) / (2 * (3 * bulkDatum.Value + shearDatum.Value));
						}
						catch (Exception)
						{

							throw;
						}
						// Poisson's ratio has no unit, so it is built with an empty unit before
						// conversion to the target's unit.
						var sfSI = new DatumClass(poissonValue, String.Empty).GetConvertedDatum(poissonDatum.Unit);

						(poissonVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, sfSI.Value, sfSI.Unit, false);
					}
				}
				else if (deriveFrom.Qualification == BulkYoungs)
				{
					if (isBM || isYM)
					{
						var bulkVar = Owner.Variables.GetByType(BulkModulusName);
						if (bulkVar == null)
							return;
						var bulkDatum = bulkVar.GetConvertedDatum(index, "SI", true);

						var youngVar = Owner.Variables.GetByType(YoungsModulusName);
						if (youngVar == null)
							return;
						var youngDatum = youngVar.GetConvertedDatum(index, "SI", true);

						var shearVar = Owner.Variables.GetByType(ShearModulusName);
						if (shearVar == null)
							return;
						var shearDatum = shearVar.GetDatum(index, false);
						double shearValue;
						try
						{
							// G = 3KE / (9K − E); with K ≈ 166.67 GPa and E = 200 GPa, 100000 /
							// 1300 ≈ 76.92 GPa. The result is infinite when E equals 9K.
							shearValue = 3 * bulkDatum.Value * youngDatum.Value / (9 * bulkDatum.Value - youngDatum.Value);
						}
						catch (Exception)
						{

							throw;
						}
						var dfSI = new DatumClass(shearValue, PascalUnit).GetConvertedDatum(shearDatum.Unit);

						(shearVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, dfSI.Value, dfSI.Unit, false);
						var poissonVar = Owner.Variables.GetByType(PoissonsRatioName);
						if (poissonVar == null)
							return;
						var poissonDatum = poissonVar.GetDatum(index, false);

						double poissonValue;
						try
						{
							// ν = (3K − E) / (6K); with K ≈ 166.67 GPa and E = 200 GPa, 300 / 1000
							// = 0.3.
							poissonValue = (3 * bulkDatum.Value - youngDatum.Value) / (6 * bulkDatum.Value);
						}
						catch (Exception)
						{

							throw;
						}
						var sfSI = new DatumClass(poissonValue, String.Empty).GetConvertedDatum(poissonDatum.Unit);

						(poissonVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, sfSI.Value, sfSI.Unit, false);

					}
				}
				else if (deriveFrom.Qualification == BulkPoisson)
				{
					if (isBM || isPR)
					{
						var bulkVar = Owner.Variables.GetByType(BulkModulusName);
						if (bulkVar == null)
							return;

						var bulkDatum = bulkVar.GetConvertedDatum(index, "SI", true);

						var poissonVar = Owner.Variables.GetByType(PoissonsRatioName);
						if (poissonVar == null)
							return;

						var poissonDatum = poissonVar.GetConvertedDatum(index, "SI", true);

						var shearVar = Owner.Variables.GetByType(ShearModulusName);
						if (shearVar == null)
							return;
						var shearDatum = shearVar.GetDatum(index, false);

						double shearValue;
						try
						{
							// G = 3K(1 − 2ν) / (2(1 + ν)); with K ≈ 166.67 GPa and ν = 0.3, 500 ×
							// 0.4 / 2.6 ≈ 76.92 GPa.
							shearValue = 3 * bulkDatum.Value * ((1 - 2 * poissonDatum.Value) / (2 + 2 * poissonDatum.Value));
						}
						catch (Exception)
						{

							throw;
						}
						var dfSI = new DatumClass(shearValue, PascalUnit).GetConvertedDatum(shearDatum.Unit);

						(shearVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, dfSI.Value, dfSI.Unit, false);

						var youngVar = Owner.Variables.GetByType(YoungsModulusName);
						if (youngVar == null)
							return;
						var youngDatum = youngVar.GetDatum(index, false);
						double youngValue;
						try
						{
							// E = 3K(1 − 2ν); with K ≈ 166.67 GPa and ν = 0.3, 500 × 0.4 = 200
							// GPa.
							youngValue = 3 * bulkDatum.Value * (1 - 2 * poissonDatum.Value);
						}
						catch (Exception)
						{

							throw;
						}
						var sfSI = new DatumClass(youngValue, PascalUnit).GetConvertedDatum(youngDatum.Unit);

						(youngVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, sfSI.Value, sfSI.Unit, false);

					}
				}
				else if (deriveFrom.Qualification == ShearYoungs)
				{
					if (isSM || isYM)
					{
						var shearVar = Owner.Variables.GetByType(ShearModulusName);
						if (shearVar == null)
							return;
						var shearDatum = shearVar.GetConvertedDatum(index, "SI", true);

						var youngVar = Owner.Variables.GetByType(YoungsModulusName);
						if (youngVar == null)
							return;
						var youngDatum = youngVar.GetConvertedDatum(index, "SI", true);

						var bulkVar = Owner.Variables.GetByType(BulkModulusName);
						if (bulkVar == null)
							return;
						var bulkDatum = bulkVar.GetDatum(index, false);

						double bulkValue;
						try
						{
							// K = EG / (3(3G − E)); with E = 200 and G ≈ 76.92 GPa, 15384.6 /
							// 92.31 ≈ 166.67 GPa. The result is infinite when E equals 3G.
							bulkValue = youngDatum.Value * shearDatum.Value / (3 * (3 * shearDatum.Value - youngDatum.Value));
						}
						catch (Exception)
						{

							throw;
						}
						var dfSI = new DatumClass(bulkValue, PascalUnit).GetConvertedDatum(bulkDatum.Unit);

						(bulkVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, dfSI.Value, dfSI.Unit, false);
						var poissonVar = Owner.Variables.GetByType(PoissonsRatioName);
						if (poissonVar == null)
							return;
						var poissonDatum = poissonVar.GetDatum(index, false);

						double poissonValue;
						try
						{
							// ν = E / (2G) − 1; with E = 200 and G ≈ 76.92 GPa, 1.3 − 1 = 0.3.
							poissonValue = youngDatum.Value / (2 * shearDatum.Value) - 1;
						}
						catch (Exception)
						{

							throw;
						}
						var sfSI = new DatumClass(poissonValue, String.Empty).GetConvertedDatum(poissonDatum.Unit);

						(poissonVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, sfSI.Value, sfSI.Unit, false);

					}

				}
				else if (deriveFrom.Qualification == ShearPoisson)
				{
					if (isSM || isPR)
					{
						var shearVar = Owner.Variables.GetByType(ShearModulusName);
						if (shearVar == null)
							return;
						var shearDatum = shearVar.GetConvertedDatum(index, "SI", true);
						var poissonVar = Owner.Variables.GetByType(PoissonsRatioName);
						if (poissonVar == null)
							return;
						var poissonDatum = poissonVar.GetConvertedDatum(index, "SI", true);

						var bulkVar = Owner.Variables.GetByType(BulkModulusName);
						if (bulkVar == null)
							return;
						var bulkDatum = bulkVar.GetDatum(index, false);
						double bulkValue;
						try
						{
							// K = 2G(1 + ν) / (3(1 − 2ν)); with G ≈ 76.92 GPa and ν = 0.3, 200 /
							// 1.2 ≈ 166.67 GPa.
							bulkValue = 2 * shearDatum.Value * (1 + poissonDatum.Value) / (3 * (1 - 2 * poissonDatum.Value));
						}
						catch (Exception)
						{

							throw;
						}
						var dfSI = new DatumClass(bulkValue, PascalUnit).GetConvertedDatum(bulkDatum.Unit);

						(bulkVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, dfSI.Value, dfSI.Unit, false);
						var youngVar = Owner.Variables.GetByType(YoungsModulusName);
						if (youngVar == null)
							return;
						var youngDatum = youngVar.GetDatum(index, false);
						double youngValue;
						try
						{
							// E = 2G(1 + ν); with G ≈ 76.92 GPa and ν = 0.3 this gives 200 GPa.
							youngValue = 2 * shearDatum.Value * (1 + poissonDatum.Value);
						}
						catch (Exception)
						{

							throw;
						}
						var sfSI = new DatumClass(youngValue, PascalUnit).GetConvertedDatum(youngDatum.Unit);

						(youngVar as MaterialIsoElasticVariableClass).SetDatumByPass(index, sfSI.Value, sfSI.Unit, false);
					}
				}
			}
		}
	}
}
