/*
 * Builds Zerilli Armstrong yield stress charts that plot yield stress against plastic strain. Each
 * chart has four curves: either one temperature at four strain rates, or one strain rate at four
 * temperatures. FillChartedMaterialProperty lays out a table with one strain column and four
 * stress columns. UpdateChartedProperty depends on that column order: it relabels the stress
 * columns from the source's Display Curve For qualifier, reads the constants from the source data
 * and fills 101 rows. The two empty subclasses carry the registration attributes, which differ
 * only in the qualifier value.
 */
using System;
using System.Linq;

using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
	public abstract class ZerilliArmstrongGraphObject : AUTODYNGraphObject2
	{
		public ZerilliArmstrongGraphObject() : base()
		{
			_name = "Zerilli Armstrong Chart";
			_title = "Zerilli Armstrong Strength";
			_xAxisLabel = "Plastic Strain";
			_yAxisLabel = "Yield Stress";
		}

		#region Chart Generation
		/// <summary>
		/// Column order matters here. UpdateChartedProperty finds the strain column by type name
		/// but takes the stress columns by position 1 to 4, so adding or reordering a column here
		/// changes which curve each label lands on. All four stress columns start with generic
		/// names and the pressure unit of the active unit system.
		/// </summary>
		protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
		{
			IVariableTable newVarTable = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);

			IDataVariable plasticStrain;

			plasticStrain = newVarTable.Variables.AddNew("Plastic Strain", false, "");
			plasticStrain.DefaultUnits = "";

			plasticStrain = newVarTable.Variables.AddNew("Dependent Variable 1", true, "Stress");
			plasticStrain.DefaultUnits = this._pressureSystemUnit;

			plasticStrain = newVarTable.Variables.AddNew("Dependent Variable 2", true, "Stress");
			plasticStrain.DefaultUnits = this._pressureSystemUnit;

			plasticStrain = newVarTable.Variables.AddNew("Dependent Variable 3", true, "Stress");
			plasticStrain.DefaultUnits = this._pressureSystemUnit;

			plasticStrain = newVarTable.Variables.AddNew("Dependent Variable 4", true, "Stress");
			plasticStrain.DefaultUnits = this._pressureSystemUnit;
		}

		/// <summary>
		/// Returns without writing anything when the target, the key, the bound source data or the
		/// first data table is missing.
		/// </summary>
		protected override void UpdateChartedProperty(Melmedex.Core.Commands.IFullContext context, Melmedex.EngineeringData.Commands.SourceKey sourceKey, Melmedex.EngineeringData.Material.IMaterialProperty chartedProp)
		{
			// Quit now if there is no destination to write to.
			if (chartedProp == null || sourceKey == null)
				return;

			IMaterialPropertyData srcMPD = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
			if (srcMPD == null)
				return;

			IVariableTable chartedVariableTable = chartedProp.MaterialPropertyDatas.Get(0);

			// Exit if we don't have output data
			if (chartedVariableTable == null)
				return;

			// A source without the Display Curve For qualifier is charted as strain rate curves.
			// Any qualifier value other than Strain Rate takes the temperature branch.
			string curveQualifier = "Strain Rate";
			IQualifier srcCurveQual = srcMPD.GetQualifierByName("Display Curve For");
			if (srcCurveQual != null)
				curveQualifier = srcCurveQual.Qualification;

			// Initialize the columns and datums in the chart property.
			IDataVariable xValues = null;
			IDataVariable yValues1 = null;
			IDataVariable yValues2 = null;
			IDataVariable yValues3 = null;
			IDataVariable yValues4 = null;
			IDataVariable yValues5 = null;
			IDataVariable yValues6 = null;
			IDataVariable yValues7 = null;
			IDataVariable yValues8 = null;
			xValues = chartedVariableTable.GetVariableByType("Plastic Strain");

			// Only the four variables of the chosen branch are assigned. The other four stay null,
			// and the loop never touches them because it tests the same qualifier.
			if (curveQualifier == "Strain Rate")
			{
				yValues5 = chartedVariableTable.Variables.Get(1);
				yValues5.TypeName = "Yield Stress 1/s";
				yValues6 = chartedVariableTable.Variables.Get(2);
				yValues6.TypeName = "Yield Stress 100/s";
				yValues7 = chartedVariableTable.Variables.Get(3);
				yValues7.TypeName = "Yield Stress 10000/s";
				yValues8 = chartedVariableTable.Variables.Get(4);
				yValues8.TypeName = "Yield Stress 100000000/s";
				yValues5.DefaultUnits = yValues6.DefaultUnits = yValues7.DefaultUnits = yValues8.DefaultUnits = this._pressureSystemUnit;
			}
			else // curveQualifier == "Temperature"
			{
				yValues1 = chartedVariableTable.Variables.Get(1);
				yValues1.TypeName = "Yield Stress 300K";
				yValues2 = chartedVariableTable.Variables.Get(2);
				yValues2.TypeName = "Yield Stress 400K";
				yValues3 = chartedVariableTable.Variables.Get(3);
				yValues3.TypeName = "Yield Stress 600K";
				yValues4 = chartedVariableTable.Variables.Get(4);
				yValues4.TypeName = "Yield Stress 800K";
				yValues1.DefaultUnits = yValues2.DefaultUnits = yValues3.DefaultUnits = yValues4.DefaultUnits = this._pressureSystemUnit;
			}

			// Get AUTODYN parameters from the source input data.
			double Y = 0.0;
			double C1 = 0.0;
			double C2 = 0.0;
			double C3 = 0.0;
			double C4 = 0.0;
			double C5 = 0.0;
			double n = 0.0;

			// If any read throws, the method returns after the columns were renamed but before any
			// row is added. The value of the last read is not kept.
			try
			{
				Y = GetVariableValue(srcMPD, "Initial Yield Stress Y", this._unitSystem); // Y = initial yield stress at static strain and strain rate
				C1 = GetVariableValue(srcMPD, "Hardening Constant#1 C1", this._unitSystem); // initial hardening constant
				C2 = GetVariableValue(srcMPD, "Hardening Constant#2 C2", this._unitSystem); // temperature independent hardening constant (if C1 = 0)
				C3 = GetVariableValue(srcMPD, "Hardening Constant#3 C3", this._unitSystem); // thermal softening constant (T-dependent term)
				C4 = GetVariableValue(srcMPD, "Hardening Constant#4 C4", this._unitSystem); // strain rate dependency constant
				C5 = GetVariableValue(srcMPD, "Hardening Constant#5 C5", this._unitSystem); // intrinsic hardening constant
				n = GetVariableValue(srcMPD, "Hardening Constant n", this._unitSystem); // intrinsic hardening exponent constant
				GetVariableValue(srcMPD, "Reference Strain Rate (/sec)", this._unitSystem); // strain rate [/sec] at which the reference curve is defined
			}
			catch (Exception)
			{
				return;
			}

			GraphGeneratorRegistry reg = GraphingManager.Instance.GetRegistry(sourceKey);
			uint dataV = 100;

			// Set limits for plastic strain
			double plaStrainMin = 0.0;
			double plaStrainMax = (double)dataV * 0.01;
			// Custom x limits from the registry replace the default 0 to 1 range. Nothing requires
			// xMax to exceed xMin, so a reversed range gives a negative step and descending
			// strains.
			if (!reg.UserRanges.HasDefaultXRanges)
			{
				plaStrainMin = reg.UserRanges.xMin;
				plaStrainMax = reg.UserRanges.xMax;
			}
			// The step is range/100, and the loop writes 101 points starting at the minimum. The
			// last x value is max: with the default range the points are 0.00 to 1.00.
			double incr = (plaStrainMax - plaStrainMin) / dataV;
			double chartPoint;

			// Rows are appended before any datum is written, so indices 0 to 100 must exist. The
			// call does not clear rows left from an earlier update.
			chartedVariableTable.AddRows(dataV + 1);

			for (uint idxData = 0; idxData <= dataV; idxData++)
			{
				xValues.SetDatum(idxData, plaStrainMin, "", false);

				// A nonzero C1 selects Y + C5·εⁿ + C1·exp(−C3·T + C4·T·log10(rate)). Otherwise the
				// curve is Y + C2·√ε·exp(same term), and C5 and n have no effect. For negative
				// strain, which a user range below zero would produce, Math.Sqrt returns NaN, and
				// so does Math.Pow when n is not an integer.
				if (C1 != 0.0)
				{
					double t1 = 0.0;
					t1 = Y + C5 * Math.Pow(plaStrainMin, n);
					// Strain rate curves all use T = 300 with rates of 1, 100, 10^4 and 10^8 per
					// second. For rate 100, log10 is 2, so the exponent is −300·C3 + 600·C4. At
					// rate 1 the log term is zero, which leaves exp(−300·C3).
					if (curveQualifier.Equals("Strain Rate"))
					{
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(1.0, 10.0)));
						yValues5.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(100.0, 10.0)));
						yValues6.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(10000.0, 10.0)));
						yValues7.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(100000000.0, 10.0)));
						yValues8.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
					}
					else
					{    // curveQualifier == "Temperature"
						// Temperature curves use a fixed rate of 1e-10 per second, whose log10 is
						// −10. For the 400 K curve the exponent is therefore −400·C3 − 4000·C4.
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(0.0000000001, 10.0)));
						yValues1.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 400.0) + (C4 * 400.0 * Math.Log(0.0000000001, 10.0)));
						yValues2.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 600.0) + (C4 * 600.0 * Math.Log(0.0000000001, 10.0)));
						yValues3.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = t1 + C1 * Math.Exp(-(C3 * 800.0) + (C4 * 800.0 * Math.Log(0.0000000001, 10.0)));
						yValues4.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
					}
				}
				else
				{
					if (curveQualifier.Equals("Strain Rate"))
					{
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(1.0, 10.0)));
						yValues5.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(100.0, 10.0)));
						yValues6.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(10000.0, 10.0)));
						yValues7.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(100000000.0, 10.0)));
						yValues8.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
					}
					else
					{    // curveQualifier == "Temperature"
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 300.0) + (C4 * 300.0 * Math.Log(0.0000000001, 10.0)));
						yValues1.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 400.0) + (C4 * 400.0 * Math.Log(0.0000000001, 10.0)));
						yValues2.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 600.0) + (C4 * 600.0 * Math.Log(0.0000000001, 10.0)));
						yValues3.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
						chartPoint = Y + C2 * Math.Sqrt(plaStrainMin) * Math.Exp(-(C3 * 800.0) + (C4 * 800.0 * Math.Log(0.0000000001, 10.0)));
						yValues4.SetDatum(idxData, chartPoint, this._pressureSystemUnit, false);
					}
				}
				// The strain advances by repeated addition rather than as min + i·incr, so
				// rounding can build up over the 100 steps. The same value serves as both the x
				// datum and the ε in the formulas.
				plaStrainMin += incr;
			}
		}
		#endregion
	}

	/// <summary>
	/// Registers the strain rate variant. The subclasses add no code, so all behaviour comes from
	/// the base class.
	/// </summary>
	[ImportGraphData("Zerilli Armstrong Strength", "", "", @"Display Curve For::Strain Rate::Strain Rate,,Temperature")]
	public class ZerilliArmstrongStrainRateGraphObject : ZerilliArmstrongGraphObject
	{
	}

	/// <summary>
	/// The attribute names Temperature where the strain rate variant names Strain Rate.
	/// </summary>
	[ImportGraphData("Zerilli Armstrong Strength", "", "", @"Display Curve For::Temperature::Strain Rate,,Temperature")]
	public class ZerilliArmstrongTempGraphObject : ZerilliArmstrongGraphObject
	{
	}
}
