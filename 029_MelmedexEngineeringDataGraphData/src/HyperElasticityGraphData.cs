/*
 * Builds chart data for hyperelastic and viscoelastic (Prony) material fits. It gathers test-data
 * properties from the owning material into a new table of fit data, then asks the "hyper" curve
 * fit to add fitted curves to that table, within axis ranges taken from the data or from the
 * user's chart ranges. There are two entry routes: material property or property data goes through
 * UpdateGraphData, and curve fit objects go through UpdateCurveFitGraphData. Both wrap the fit's
 * GetChartableData call in batch updates, opened on the table, then each data set, then each
 * variable, and closed in the reverse order. GetSourceKeys supplies the keys the graph is built
 * for, and GetVariableStyles colours each data set by the type names that GenerateCoeffDataTable
 * gives it.
 */
using System;
using System.Collections.Generic;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using static Melmedex.Graphics.Data.RenderStyle;
using Melmedex.Units.DataModel;
using Melmedex.Utilities;
using Util = Melmedex.EngineeringData.Commands.Util;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
	/// <summary>
	/// The first three property names here match the test-data type names that
	/// GenerateCoeffDataTable selects from the material.
	/// </summary>
	[DependsOnProperty("Shear Test Data")]
	[DependsOnProperty("Uniaxial Test Data")]
	[DependsOnProperty("Biaxial Test Data")]
	[DependsOnProperty("Volumetric Test Data")]
	public abstract class HyperElasticityGraphData : GraphDataBase
	{
		/// <summary>
		/// For Prony data, sets the X axis to logarithmic and the Y axis to linear before deferring
		/// to the base class; any other source, or one that does not bind as property data, goes
		/// straight to the base class.
		/// </summary>
		public override DataReference UpdateChartReference(IFullContext context, SourceKey sourceKey)
		{
			IMaterialPropertyData materialPropertyData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
			if (materialPropertyData == null)
			{
				return base.UpdateChartReference(context, sourceKey);
			}
			if (materialPropertyData.TypeName != "Prony")
			{
				return base.UpdateChartReference(context, sourceKey);
			}
			GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
			// Locks are suspended only while the axis entities are read and changed through
			// synchronously invoked commands.
			using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.SuspendLocks(context))
			{
				// The query hands back the axis reference as an object; a null result means there
				// is no such axis, and that setting is skipped.
				object chart = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "XAxis");
				if (chart != null)
				{
					Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)chart, "Logarithmic", true);
				}
				object chart2 = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, registry.Chart, "YAxis");
				if (chart2 != null)
				{
					Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)chart2, "Logarithmic", false);
				}
			}
			return base.UpdateChartReference(context, sourceKey);
		}

		/// <summary>
		/// Builds the test-data table, registers it as the graphable object, converts Prony source
		/// data if needed, narrows the rows to the key's unique set, and lets the "hyper" fit write
		/// curves into the table. It returns null when binding, the Prony conversion or the row
		/// lookup fails, and it returns the bare test-data table when no "hyper" fit is registered.
		/// </summary>
		public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
		{
			// Any key that is not a material property or its data is sent to the curve-fit branch,
			// and that branch returns null for a null key or for a type other than "CurveFit".
			if (sourceKey == null || ((sourceKey.SourceData.Type != "MaterialProperty") && (sourceKey.SourceData.Type != "MaterialPropertyData")))
			{
				return UpdateCurveFitGraphData(context, sourceKey);
			}
			IMaterialPropertyData materialPropertyData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
			if (materialPropertyData == null)
			{
				return null;
			}
			// The owning material is reached through the data's property reference. A null
			// material still yields a table: the empty test sets are created but no test data is
			// copied.
			DataReference propertyDataDataReference = Addin.GetPropertyDataDataReference(materialPropertyData);
			DataReference ownerMaterial = Util.GetOwnerMaterial(context, propertyDataDataReference);
			IMaterial hyperMaterial = context.Project.TryBind<IMaterial>(ownerMaterial);
			List<DataReference> hyperPropertyRefList;
			// Passing a null filter includes every live, unsuppressed matching property. For
			// non-Prony keys it also creates all three of the unia, biax and shea sets. The out
			// list is not read afterwards.
			ITabularData materialProperty = GenerateCoeffDataTable(context, hyperMaterial, new MaterialPropertyKey(materialPropertyData), sourceKey, null, out hyperPropertyRefList);
			GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, materialProperty as IMaterialProperty);
			// Without a registered "hyper" fit, the chart shows test data only.
			ICurveFit hyperFit = CurveFitManager.Instance.GetCurveFit("MELMEDEX", "hyper");
			if (hyperFit == null)
			{
				return materialProperty;
			}
			DataReference projectUnitSystem = null;
			using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.SuspendLocks(context))
			{
				projectUnitSystem = Melmedex.Units.Queries.GetProjectUnitSystemQuery.InvokeAndWait(context);
			}
			// Falls back to "SI" when the project has no unit system or the reference does not
			// bind.
			string unitSystemname = "SI";
			if (projectUnitSystem != null)
			{
				UnitSystemEntity unitSystem = context.Project.Bind<UnitSystemEntity>(projectUnitSystem);
				if (unitSystem != null)
				{
					unitSystemname = unitSystem.UnitSystemName;
				}
			}
			// This pressure unit becomes the default unit of the stress and modulus variables
			// inside NormalizeDataRange.
			string pressureUnit = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemname, "Pressure");
			double minXRange = 0.0;
			double maxXRange = 1.0;
			double minYRange = double.MinValue;
			double maxYRange = double.MaxValue;
			// The starting values above are replaced, because NormalizeDataRange assigns all four
			// out parameters.
			NormalizeDataRange(context, sourceKey, materialProperty, unitSystemname, pressureUnit, out minXRange, out maxXRange, out minYRange, out maxYRange);
			// For a Prony series this returns a converted copy of the data. A null result, for
			// example when there is no isotropic elasticity data, ends the update with null.
			IMaterialPropertyData sourceData = ModifySourceDataForProny(context, materialPropertyData, sourceKey, unitSystemname);
			if (sourceData == null)
			{
				return null;
			}
			// Narrows the source rows to those matching the key's unique set. This is null when
			// the set is empty or the data has no primary independent variable.
			ISortedVariableTable uniq = GetUniqueInformation(context, sourceKey.UniqueSet, sourceData);
			if (uniq == null)
			{
				return null;
			}
			((MaterialPropertyClass)materialProperty).BeginBatchUpdate();
			// Opens batch updates from the outside in, covering the table, each data set and each
			// of its variables, so the fit's many writes are grouped; they are closed innermost
			// first after the fit.
			foreach (MaterialPropertyDataClass coeff in ((IMaterialProperty)materialProperty).MaterialPropertyDatas)
			{
				((EDBaseClass)coeff).BeginBatchUpdate();
				foreach (Variable dv in coeff.Variables)
				{
					dv.BeginBatchUpdate();
				}
			}
			// The fit appends its chartable curves into materialProperty, bounded by the X and Y
			// ranges just computed.
			hyperFit.GetChartableData(string.Empty, unitSystemname, sourceData, uniq, materialProperty, minXRange, maxXRange, minYRange, maxYRange);
			foreach (MaterialPropertyDataClass coeff2 in ((IMaterialProperty)materialProperty).MaterialPropertyDatas)
			{
				foreach (Variable dv2 in coeff2.Variables)
				{
					dv2.EndBatchUpdate();
				}
				coeff2.EndBatchUpdate();
			}
			((MaterialPropertyClass)materialProperty).EndBatchUpdate();
			return materialProperty;
		}

		/// <summary>
		/// Returns non-Prony data unchanged. For Prony data it interpolates the isotropic shear
		/// modulus G at the key's temperature and writes sqrt(g_i)·sqrt(G) for each matched
		/// relative modulus g_i into a new data object. It records sqrt(1 − Σg_i)·sqrt(G) as the
		/// qualifier "ShearAtTimeInfinity". Example: G = 1e6 Pa with g = 0.25 and 0.36 gives 500
		/// and 600, and the qualifier is sqrt(0.39)·1000 ≈ 624.5.
		/// </summary>
		private IMaterialPropertyData ModifySourceDataForProny(IFullContext context, IMaterialPropertyData sourceData, SourceKey sourceKey, string unitSystem)
		{
			if (!CurveFitManager.IsPronySeries(sourceData))
			{
				return sourceData;
			}
			DataReference propertyDataDataReference = Addin.GetPropertyDataDataReference(sourceData);
			DataReference ownerMaterial = Util.GetOwnerMaterial(context, propertyDataDataReference);
			IMaterial hyperMaterial = context.Project.TryBind<IMaterial>(ownerMaterial);
			// Needs the material's "Elasticity" property; without it the conversion returns null.
			IMaterialProperty materialPropertyEla = hyperMaterial.GetPropertyByType("Elasticity");
			if (materialPropertyEla == null)
			{
				return null;
			}
			// The qualifier collection built with "Isotropic" selects the isotropic elasticity
			// data.
			IMaterialPropertyData coeffDataEla = materialPropertyEla.GetMaterialPropertyDataByQualifier("Elasticity", Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(null, "Isotropic"));
			if (coeffDataEla == null)
			{
				return null;
			}
			// Results are written into this new MaterialPropertyDataClass, built from the source,
			// and not into sourceData through dv.
			MaterialPropertyDataClass materialPropertyData = new MaterialPropertyDataClass(sourceData as MaterialPropertyDataClass);
			// The sorted row set is filtered down to the rows that match the unique set. Null here
			// returns null.
			ISortedVariableTable uniq = GetUniqueInformation(context, sourceKey.UniqueSet, sourceData);
			if (uniq == null)
			{
				return null;
			}

			Quantity temperature = System.Linq.Enumerable.FirstOrDefault(sourceKey.UniqueSet.Values);
			// The shear modulus is interpolated at the first value in the unique set, taken as the
			// temperature. The unique set is not empty here.
			double shearModulusAtDefaultTemperature = coeffDataEla.GetInterpolatedDatum(temperature.Value, "Pa", "Shear Modulus", unitSystem).Value;
			// Sums the relative moduli over the matched rows. One minus that sum is the remaining
			// fraction, stored at time infinity; for example, a sum of 0.61 leaves 0.39.
			double remainingGPlusG = 0.0;
			for (int i = 0; i < uniq.Count; ++i)
			{
				remainingGPlusG += uniq.GetDatum(i, "Relative Moduli(i)", unitSystem).Value;
			}
			remainingGPlusG = 1.0 - remainingGPlusG;
			// Writes by GetOriginalIndex because the uniq rows are sorted, so position i need not
			// be the row's position in the data.
			IDataVariable dv = materialPropertyData.GetVariableByType("Relative Moduli(i)");
			for (int i = 0; i < uniq.Count; ++i)
			{
				double newgi = System.Math.Sqrt(uniq.GetDatum(i, "Relative Moduli(i)", unitSystem).Value) * System.Math.Sqrt(shearModulusAtDefaultTemperature);
				dv.SetDatum((uint)uniq.GetOriginalIndex(i), newgi, unitSystem, true);
			}
			QualifierClass qualifier = dv.QualifierColl.AddNew() as QualifierClass;
			qualifier.Name = "ShearAtTimeInfinity";
			// The qualifier holds the number as text produced by double.ToString.
			qualifier.Qualification = (System.Math.Sqrt(remainingGPlusG) * System.Math.Sqrt(shearModulusAtDefaultTemperature)).ToString();
			return materialPropertyData;
		}

		/// <summary>
		/// Takes the search entries in turn. The first sorts the row set by its variable's type
		/// name, and later ones append "::" plus their type name to the current table's OrderBy.
		/// Each entry then keeps the first unique group whose row-0 value equals the searched
		/// quantity, or where both are undefined. If no group matches, the whole sorted table is
		/// kept. Example: {Temperature: 20 C} returns the group of rows at 20 C.
		/// </summary>
		private ISortedVariableTable GetUniqueInformation(IFullContext context, Dictionary<DataReference, Quantity> searchRow, IMaterialPropertyData propertyData)
		{
			if (searchRow == null || searchRow.Count == 0 || propertyData.PrimaryIndependent == null)
			{
				return null;
			}
			ISortedVariableTable result = null;
			foreach (KeyValuePair<DataReference, Quantity> pair in searchRow)
			{
				IDataVariable dv = context.Project.TryBind<IDataVariable>(pair.Key);
				if (result == null)
				{
					result = propertyData.GetSortedRowSet(dv.TypeName);
				}
				else
				{
					// By now result may already be a group narrowed by an earlier entry, so the
					// extra sort key applies within that group.
					result.OrderBy = result.OrderBy + "::" + dv.TypeName;
				}
				// Each UniqueSet entry is itself a sorted table, and only its first row is
				// compared.
				foreach (ISortedVariableTable singleRow in result.UniqueSet)
				{
					IDatum dataAsDouble = singleRow.GetDatum(0, dv.TypeName, string.Empty);
					Quantity testQuantity = new Quantity(dataAsDouble.Value, dataAsDouble.Unit);
					// If the datum is undefined, then we better be searching for undefined.
					// Otherwise do a comparison.
					if ((Melmedex.EngineeringData.Core.Util.IsUndefinedValue(testQuantity.Value) && Melmedex.EngineeringData.Core.Util.IsUndefinedValue(pair.Value.Value)) ||
						(pair.Value.CompareTo(testQuantity) == 0))
					{
						result = singleRow;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Single-variable form used for Chaboche charts. It returns false for a null or empty set
		/// or a null key or value, throws for more than one entry, and otherwise returns that
		/// entry's bound variable and quantity.
		/// </summary>
		private bool GetUniqueInformation(IFullContext context, Dictionary<DataReference, Quantity> uniqueSet, out IDataVariable uniqueVariable, out Quantity uniqueQuanity)
		{
			uniqueVariable = null;
			uniqueQuanity = null;
			if (uniqueSet == null)
			{
				return false;
			}
			if (uniqueSet.Count > 1)
			{
				throw new Exception("The architecture does not support more than one independent variable");
			}
			DataReference drIndependent = null;
			Quantity defaultUnitCoIndependent = null;
			// With at most one entry, this loop just reads that entry.
			foreach (KeyValuePair<DataReference, Quantity> pair in uniqueSet)
			{
				drIndependent = pair.Key;
				defaultUnitCoIndependent = pair.Value;
			}
			if (drIndependent != null && defaultUnitCoIndependent != null)
			{
				uniqueVariable = context.Project.TryBind<IDataVariable>(drIndependent);
				uniqueQuanity = defaultUnitCoIndependent;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Charts a curve fit object. It finds the fit's source data and owning material, builds a
		/// test-data table limited to the fit's dependent properties, then charts the fit's own
		/// test points, filtered to the key's temperature when the key has one. It returns null for
		/// non-CurveFit keys, unbound fits and fits with no solved unit system, and it throws when
		/// the source binds as neither property nor property data.
		/// </summary>
		private ITabularData UpdateCurveFitGraphData(IFullContext context, SourceKey sourceKey)
		{
			// source data here is the curve fit data object.  separate branch into specific curve fit chart updating.
			if (sourceKey == null || sourceKey.SourceData.Type != "CurveFit")
			{
				return null;
			}

			CurveFitDataObject curveFit = context.Project.TryBind<CurveFitDataObject>(sourceKey.SourceData);
			if (curveFit == null)
			{
				return null;
			}

			GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
			DataReference chart = registry.Chart;
			IMaterial hyperMaterial = null;
			// A null source leaves hyperMaterial null. The owner lookup runs under a read lock on
			// the source's container.
			DataReference curveFitSourceDataReference = CurveFitManager.Instance.GetSourceDataFromCurveFit(curveFit.GetDataReference());
			if (curveFitSourceDataReference != null)
			{
				using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context, curveFitSourceDataReference.Container))
				{
					DataReference ownerMaterial = Util.GetOwnerMaterial(context, curveFitSourceDataReference);
					hyperMaterial = context.Project.TryBind<IMaterial>(ownerMaterial);
				}
			}

			// Only properties in DependentPropertyColl pass the filter in GenerateCoeffDataTable.
			// For non-Prony keys, a standard test set is then created only for types actually
			// found.
			List<DataReference> hyperPropertyRefList = new List<DataReference>();
			foreach (DataReference dr in curveFit.DependentPropertyColl)
			{
				hyperPropertyRefList.Add(dr);
			}

			// A null source reference gives a key with an empty type name.
			MaterialPropertyKey inputKey = new MaterialPropertyKey(curveFitSourceDataReference != null ? curveFitSourceDataReference.Type : string.Empty, string.Empty, string.Empty, string.Empty);
			// Property data is preferred over the property itself when building the key.
			if (curveFitSourceDataReference != null)
			{
				IMaterialPropertyData materialPropertyDataKey = context.Project.TryBind<IMaterialPropertyData>(curveFitSourceDataReference);
				if (materialPropertyDataKey != null)
				{
					inputKey = new MaterialPropertyKey(materialPropertyDataKey);
				}
				else
				{
					IMaterialProperty materialPropertyKey = context.Project.TryBind<IMaterialProperty>(curveFitSourceDataReference);
					if (materialPropertyKey != null)
					{
						inputKey = new MaterialPropertyKey(materialPropertyKey);
					}
					else
					{
						throw new Exception("Unknown DataReference of Type." + curveFitSourceDataReference.Type + ".  Could not Update Hyperelastic Graph Data for " + curveFitSourceDataReference.Name);
					}
				}
			}

			// The same list is both the filter and the out target. The filter parameter keeps the
			// original list, because the argument is evaluated before the method replaces the out
			// variable.
			ITabularData curveFitData = GenerateCoeffDataTable(context, hyperMaterial, inputKey, sourceKey, hyperPropertyRefList, out hyperPropertyRefList);
			GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, curveFitData as IMaterialProperty);
			ITabularData materialProperty = curveFitData;
			ICurveFit hyperFit = CurveFitManager.Instance.GetCurveFit("MELMEDEX", "hyper");
			if (hyperFit != null)
			{
				string unitSystemname = null;
				// Uses the unit system the fit was solved in, not the project's. If it is empty,
				// the method returns null before any batch update is opened.
				unitSystemname = curveFit.UnitSystemWhenSolved;
				if (String.IsNullOrEmpty(unitSystemname))
				{
					return null;
				}
				string pressureUnit = UnitsManager.GetQuantityUnitForUnitSystem(unitSystemname, "Pressure");
				((MaterialPropertyClass)materialProperty).BeginBatchUpdate();
				foreach (MaterialPropertyDataClass coeff in ((IMaterialProperty)materialProperty).MaterialPropertyDatas)
				{
					((EDBaseClass)coeff).BeginBatchUpdate();
					foreach (Variable dv in coeff.Variables)
					{
						dv.BeginBatchUpdate();
					}
				}
				double minXRange, maxXRange, minYRange, maxYRange;
				NormalizeDataRange(context, sourceKey, materialProperty, unitSystemname, pressureUnit, out minXRange, out maxXRange, out minYRange, out maxYRange);
				// These are the fit's own test points; if they don't bind, only the test-data
				// table is returned.
				IFilterTabularData testPoints = context.Project.TryBind<IFilterTabularData>(curveFit.CurveFitData);
				if (testPoints != null)
				{
					ISheetInfo sheetInfo = null;
					ITabularData tabularData = null;
					// Keys made by GetUniqueSourceKeysForCurveFit map SourceData to a temperature.
					// For example, 23 filters the first sheet with "Temperature : 23".
					if (sourceKey.UniqueSet.Count > 0)
					{
						ISheetInfo si = null;
						ISheetInfoIter sheetInfoIter = testPoints.GetSheetInfoIter();
						if (sheetInfoIter.MoveNext())
						{
							si = sheetInfoIter.Current;
						}
						Quantity temperature = sourceKey.UniqueSet[sourceKey.SourceData];
						string filter = "Temperature : " + temperature.Value;
						tabularData = testPoints.FilterSheet(si, filter);
						sheetInfo = TabularDataHelper.GetSheetInfo(tabularData, string.Empty, null);
					}
					else
					{
						// The old way.  Only one common temperature for all test data points.
						ISheetInfo dummySheetInfo = TabularDataHelper.GetSheetInfo(testPoints, string.Empty, null);
						// With no unique set, the unique data of all points is used and its first
						// sheet is charted.
						tabularData = testPoints.GetUniqueData(dummySheetInfo);
						ISheetInfoIter sheetInfoIter = tabularData.GetSheetInfoIter();
						if (sheetInfoIter.MoveNext())
						{
							sheetInfo = sheetInfoIter.Current;
						}
					}
					IDataVariable restrictIndep = null;
					Quantity restrictIndepValue = null;
					// Chaboche charts need the single restricting value from the unique set.
					// Without it the batch updates are closed and null is returned.
					if (CurveFitManager.IsChabocheKinematicHardening(sheetInfo))
					{
						// For Chaboche kinematic, sheetInfo is GRP_CYC_AS_REF.  there is no test data type which starts with cyc so we need to determine
						// which cycle user is using to curve fit.
						if (!GetUniqueInformation(context, sourceKey.UniqueSet, out restrictIndep, out restrictIndepValue))
						{
							foreach (MaterialPropertyDataClass coeff in ((IMaterialProperty)materialProperty).MaterialPropertyDatas)
							{
								foreach (Variable dv in coeff.Variables)
								{
									dv.EndBatchUpdate();
								}
								coeff.EndBatchUpdate();
							}
							((MaterialPropertyClass)materialProperty).EndBatchUpdate();
							return null;
						}
					}

					// If no sheet was found, nothing is charted and the table holds test data
					// only.
					if (sheetInfo != null)
					{
						hyperFit.GetChartableData(string.Empty, unitSystemname, tabularData, sheetInfo, restrictIndepValue, materialProperty, minXRange, maxXRange, minYRange, maxYRange);
					}
				}
				// Closes the batch updates innermost first, mirroring how they were opened.
				foreach (MaterialPropertyDataClass coeff in ((IMaterialProperty)materialProperty).MaterialPropertyDatas)
				{
					foreach (Variable dv in coeff.Variables)
					{
						dv.EndBatchUpdate();
					}
					coeff.EndBatchUpdate();
				}
				((MaterialPropertyClass)materialProperty).EndBatchUpdate();
			}
			return materialProperty;
		}

		/// <summary>
		/// Returns one style per data set, in table order. The unia, biax and shea fitted sets get
		/// solid blue, red and green lines. Test data sets get circle markers in the same colours.
		/// Cyclic cplas and plastic-strain sets take successive palette colours. It returns null
		/// when the property doesn't bind or has no data sets.
		/// </summary>
		public override List<VariableStyle> GetVariableStyles(IFullContext context, DataReference chartedDataRef)
		{
			IMaterialProperty chartProperty = context.Project.TryBind<IMaterialProperty>(chartedDataRef);
			if (chartProperty == null || chartProperty.MaterialPropertyDatas.Count == 0)
			{
				return null;
			}

			List<VariableStyle> variableStyles = new List<VariableStyle>();
			int colorIndex = 0;
			int cplasCounter = 0;
			SortedDictionary<int, string> cplasMap = new SortedDictionary<int, string>();
			// Only need to run find the number of cyc variables for the Chaboche graph Property since there is no
			// other test data type starting with cyc.
			if ((chartProperty.TypeName == "Kinematic Hardening") && (chartProperty.DefinitionMethod == "Chaboche"))
			{
				int cycCounter = 0;
				foreach (IVariableTable coeffData in chartProperty.MaterialPropertyDatas)
				{
					// Cyclic sets are counted only for a Chaboche kinematic hardening property, so
					// for every other chart cplasMap stays empty and the colour reset below never
					// happens.
					if (coeffData.TypeName.StartsWith("Uniaxial Plastic Strain Test Data") ||
						coeffData.TypeName.StartsWith("cplas"))
					{
						cplasMap.Add(cycCounter, coeffData.TypeName);
						cycCounter++;
					}
				}
			}
            

			foreach (IVariableTable dependentTableData in chartProperty.MaterialPropertyDatas)
			{
				VariableStyle vs = VariableStyle.DefaultStyle.Clone;
				string typeToCheck = dependentTableData.TypeName;
				// Numbered type names such as "cplas2" are reduced to their prefix so they match
				// the switch cases.
				if (dependentTableData.TypeName.StartsWith("Uniaxial Plastic Strain Test Data"))
				{
					typeToCheck = "Uniaxial Plastic Strain Test Data";
				}
				else if (dependentTableData.TypeName.StartsWith("cplas"))
				{
					typeToCheck = "cplas";
				}

				bool isCyclicData = cplasMap.ContainsValue(dependentTableData.TypeName);
				if (isCyclicData)
				{
					// When half of the cyclic sets have been styled, the palette restarts, so the
					// second half reuses the first half's colours. Example: cplas1, cplas2 and two
					// plastic-strain test sets give palette[0], palette[1], palette[0],
					// palette[1], pairing each fit curve with its test data.
					if (cplasCounter == (cplasMap.Count / 2))
					{
						colorIndex = 0;
					}
					++cplasCounter;
				}
				switch (typeToCheck)
				{
					case "unia":
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.Colors.BLUE };
						vs.LineStyle = LineStyles.Solid;
						vs.DotStyle = DotStyles.None;
						break;
					case "biax":
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.Colors.RED };
						vs.LineStyle = LineStyles.Solid;
						vs.DotStyle = DotStyles.None;
						break;
					case "shea":
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.Colors.GREEN };
						vs.LineStyle = LineStyles.Solid;
						vs.DotStyle = DotStyles.None;
						break;
					case "cplas":
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.ColorPallette[colorIndex++ % VariableStyle.ColorPallette.Count] };
						vs.LineStyle = LineStyles.Solid;
						vs.DotStyle = DotStyles.None;
						vs.ComponentSortAxis = Axis.X;
						break;
					case "Uniaxial Test Data":
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.Colors.BLUE };
						vs.LineStyle = LineStyles.None;
						vs.DotStyle = DotStyles.Circle;
						vs.OutlineColors = new List<Color>() { VariableStyle.Colors.BLUE };
						break;
					case "Biaxial Test Data":
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.Colors.RED };
						vs.LineStyle = LineStyles.None;
						vs.DotStyle = DotStyles.Circle;
						vs.OutlineColors = new List<Color>() { VariableStyle.Colors.RED };
						break;
					case "Shear Test Data":
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.Colors.GREEN };
						vs.LineStyle = LineStyles.None;
						vs.DotStyle = DotStyles.Circle;
						vs.OutlineColors = new List<Color>() { VariableStyle.Colors.GREEN };
						break;
					case "Uniaxial Plastic Strain Test Data":
						// The fill, line and outline share one palette colour; the index advances
						// only once, on the outline.
						vs.LineColors = vs.FillColors = new List<Color>() { VariableStyle.ColorPallette[colorIndex % VariableStyle.ColorPallette.Count] };
						vs.LineStyle = LineStyles.None;
						vs.DotStyle = DotStyles.Circle;
						vs.OutlineColors = new List<Color>() { VariableStyle.ColorPallette[colorIndex++ % VariableStyle.ColorPallette.Count] };
						vs.ComponentSortAxis = Axis.X;
						break;
					// Unrecognized sets get only a red solid line colour; fill and outline are
					// left at their defaults.
					default:
						vs.LineColors = new List<Color>() { VariableStyle.Colors.RED };
						vs.LineStyle = LineStyles.Solid;
						vs.DotStyle = DotStyles.None;
						break;
				}
				variableStyles.Add(vs);
			}
			return variableStyles;
		}

		/// <summary>
		/// Collects the keys of every data set when the reference binds as a property, and the keys
		/// of the data itself when it binds as property data. Both binds are tried and their
		/// results appended without removing duplicates.
		/// </summary>
		private List<SourceKey> GetUniqueSourceKeys(IProtectedContext context, DataReference drSourceData)
		{
			List<SourceKey> uniqueSourceKeys = new List<SourceKey>();
			IMaterialProperty sourceProperty = context.Project.TryBind<IMaterialProperty>(drSourceData);
			if (sourceProperty != null)
			{
				foreach (IMaterialPropertyData sourceCoefficient in sourceProperty.MaterialPropertyDatas)
				{
					List<SourceKey> theseSourceKeys = Util.GetAllSourceKeys(sourceCoefficient);
					uniqueSourceKeys.AddRange(theseSourceKeys);
				}
			}
			IMaterialPropertyData sourcePropertyData = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
			if (sourcePropertyData != null)
			{
				List<SourceKey> theseSourceKeys = Util.GetAllSourceKeys(sourcePropertyData);
				uniqueSourceKeys.AddRange(theseSourceKeys);
			}
			return uniqueSourceKeys;
		}

		/// <summary>
		/// Curve fit references add keys of their own, one per distinct test-point temperature.
		/// </summary>
		public override List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
		{
			List<SourceKey> uniqueSourceKeys = GetUniqueSourceKeys(context, drSourceData);
			CurveFitDataObject curveFit = context.Project.TryBind<CurveFitDataObject>(drSourceData);
			if (curveFit != null)
			{
				List<SourceKey> cfSourceKeys = GetUniqueSourceKeysForCurveFit(context, drSourceData);
				uniqueSourceKeys.AddRange(cfSourceKeys);
			}
			return uniqueSourceKeys;
		}

		/// <summary>
		/// Walks each sheet of the fit's unique test-point data and makes a key for each
		/// temperature value, mapping the fit reference to that temperature. Duplicates are dropped
		/// through SourceKey's equality, as used by Contains.
		/// </summary>
		private List<SourceKey> GetUniqueSourceKeysForCurveFit(IProtectedContext context, DataReference drSourceData)
		{
			List<SourceKey> uniqueSourceKeys = new List<SourceKey>();
			CurveFitDataObject curveFit = context.Project.TryBind<CurveFitDataObject>(drSourceData);
			// The test points are bound through the current query context rather than the context
			// passed in.
			IFilterTabularData testPoints = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<IFilterTabularData>(curveFit.CurveFitData);
			ISheetInfo sheetInfo = TabularDataHelper.GetSheetInfo(testPoints, string.Empty, null);
			ITabularData tabularData = testPoints.GetUniqueData(sheetInfo);
			ISheetInfoIter sheetInfoIter = tabularData.GetSheetInfoIter();
			while (sheetInfoIter.MoveNext())
			{
				ISheetInfo si = sheetInfoIter.Current;
				IVariableDataIter temperatureValue = TabularDataHelper.GetVariableDataIter(tabularData, si, "Temperature", null);
				while (temperatureValue.MoveNext())
				{
					// assume C for now.
					Quantity temperature = new Quantity(temperatureValue.GetAsDouble(), "C");
					Dictionary<DataReference, Quantity> unique = new Dictionary<DataReference, Quantity>();
					unique.Add(drSourceData, temperature);
					SourceKey uniqueKey = new SourceKey(drSourceData, true, unique);
					if (!uniqueSourceKeys.Contains(uniqueKey))
					{
						uniqueSourceKeys.Add(uniqueKey);
					}
				}
			}
			return uniqueSourceKeys;
		}

		/// <summary>
		/// Sets X from the converted values of strain, plastic-strain and time variables, and sets
		/// each stress or modulus variable's default unit before comparing its values with the Y
		/// bounds. Non-default user ranges then replace the computed ones. Because minXRange starts
		/// at 0, X always includes 0. Example: strains 0.1 to 0.5 give X 0 to 0.5.
		/// </summary>
		private static void NormalizeDataRange(Melmedex.Core.Commands.IFullContext context, SourceKey sourceKey, ITabularData chartedTabularData, string unitSystem, string stressSystemUnit, out double minXRange, out double maxXRange, out double minYRange, out double maxYRange)
		{
			const double defMaxAsymptote = 1.0;
			minXRange = 0.0;
			maxXRange = double.Epsilon;
			minYRange = double.MinValue;
			maxYRange = double.MaxValue;

			GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
			IMaterialProperty materialPropertyChart = chartedTabularData as IMaterialProperty;
			if (materialPropertyChart != null)
			{
				foreach (IMaterialPropertyData dataChart in materialPropertyChart.MaterialPropertyDatas)
				{
					foreach (IMaterialVariable dv in dataChart.Variables)
					{
						if ((dv.TypeName == "Strain") || (dv.TypeName == "Plastic Strain"))
						{
							foreach (IDatum datum in dv.DatumColl)
							{
								IDatum d = datum.GetConvertedDatum(unitSystem, dv.QuantityType);
								if (d.Value > maxXRange)
								{
									maxXRange = d.Value;
								}
								if (d.Value < minXRange)
								{
									minXRange = d.Value;
								}
							}
							continue;
						}
						if (dv.TypeName == "Time")
						{
							// Time variables are moved to the unit system's time unit, which sets
							// the units of the time axis.
							string unit = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, "Time");
							dv.DefaultUnits = unit;
							foreach (IDatum datum in dv.DatumColl)
							{
								IDatum d = datum.GetConvertedDatum(unitSystem, dv.QuantityType);
								if (d.Value > maxXRange)
								{
									maxXRange = d.Value;
								}
								if (d.Value < minXRange)
								{
									minXRange = d.Value;
								}
							}
							continue;
						}
						if ((dv.TypeName == "Stress") || (dv.TypeName == "Shear Modulus") || (dv.TypeName == "Bulk Modulus"))
						{
							dv.DefaultUnits = stressSystemUnit;
							foreach (IDatum datum in dv.DatumColl)
							{
								IDatum d = datum.GetConvertedDatum(unitSystem, dv.QuantityType);
								{
									if (d.Value > maxYRange)
									{
										maxYRange = d.Value;
									}
									if (d.Value < minYRange)
									{
										minYRange = d.Value;
									}
								}
							}
						}
					}
				}
			}
			if (!registry.UserRanges.HasDefaultXRanges)
			{
				minXRange = registry.UserRanges.xMin;
				maxXRange = registry.UserRanges.xMax;
			}
			if (!registry.UserRanges.HasDefaultYRanges)
			{
				minYRange = registry.UserRanges.yMin;
				maxYRange = registry.UserRanges.yMax;
			}
			// Epsilon marks that no X value exceeded the starting maximum, which happens for
			// example with no strain or time data. The range then falls back to 0 to 1, so the
			// axis is never empty.
			if (maxXRange.Equals(double.Epsilon))
			{
				maxXRange = defMaxAsymptote;
			}
		}

		/// <summary>
		/// Works in three steps. First it selects the material's live, unsuppressed test properties
		/// that pass the optional filter: uniaxial, biaxial, shear and plastic-strain types for
		/// most keys, or the matching viscoelastic type for Prony keys. Next it creates empty data
		/// sets for fitted curves. Last it clones every data set of each selected property into the
		/// table. The out list returns the selected property references.
		/// </summary>
		private ITabularData GenerateCoeffDataTable(IFullContext context, IMaterial hyperMaterial, MaterialPropertyKey inputKey, SourceKey sourceKey, List<DataReference> testDataThatWasAddedToCurveFit,
			out List<DataReference> hyperPropertyRefList)
		{
			List<string> hyperPropertyList = new List<string>();
			hyperPropertyRefList = new List<DataReference>();
			if (hyperMaterial != null)
			{
				foreach (IMaterialProperty prop in hyperMaterial.MaterialProperties)
				{
					DataReference hyperPropertyRef = Addin.GetPropertyDataReference(prop);
					if (hyperPropertyRef.IsAlive && !Util.IsEntitySuppressed(context, hyperPropertyRef, false))
					{
						// A null filter accepts every property; a non-null list accepts only the
						// references it contains.
						if (testDataThatWasAddedToCurveFit == null || testDataThatWasAddedToCurveFit.Contains(hyperPropertyRef))
						{
							if (inputKey.TypeName != "Prony")
							{
								if (prop.TypeName == "Uniaxial Test Data")
								{
									hyperPropertyList.Add("Uniaxial Test Data");
									hyperPropertyRefList.Add(hyperPropertyRef);
								}
								if (prop.TypeName == "Biaxial Test Data")
								{
									hyperPropertyList.Add("Biaxial Test Data");
									hyperPropertyRefList.Add(hyperPropertyRef);
								}
								if (prop.TypeName == "Shear Test Data")
								{
									hyperPropertyList.Add("Shear Test Data");
									hyperPropertyRefList.Add(hyperPropertyRef);
								}
								if (prop.TypeName.StartsWith("Uniaxial Plastic Strain Test Data"))
								{
									hyperPropertyList.Add("Uniaxial Plastic Strain Test Data");
									hyperPropertyRefList.Add(hyperPropertyRef);
								}
								// Skips the Prony selection for non-Prony keys.
								continue;
							}

							// Prony data cannot mix Shear test data with relaxation properties
							// as the test data will overlap and the graph loses all meaning
							if (inputKey.TypeName == "Prony")
							{
								if (inputKey.DefinitionMethod == "Shear Relaxation" && prop.TypeName.StartsWith("Shear Data - Viscoelastic"))
								{
									hyperPropertyList.Add("Shear Data - Viscoelastic");
									hyperPropertyRefList.Add(hyperPropertyRef);
								}
								if (inputKey.DefinitionMethod == "Volumetric Relaxation" && prop.TypeName.StartsWith("Bulk Data - Viscoelastic"))
								{
									hyperPropertyList.Add("Bulk Data - Viscoelastic");
									hyperPropertyRefList.Add(hyperPropertyRef);
								}
							}
						}
					}

				}
			}

			// allocate space for a new fit data table
			IMaterialProperty allFitData = new MaterialPropertyClass();
			// create coefficient data and variables to hold the test data.
			if (inputKey.TypeName != "Prony")
			{
				// With no filter all three sets are created even when the material lacks that test
				// type; with a filter, only the types found are created.
				if (testDataThatWasAddedToCurveFit == null || hyperPropertyList.Contains("Uniaxial Test Data"))
				{
					IMaterialPropertyData testColl = new MaterialPropertyDataClass();
					testColl.TypeName = "unia";
					allFitData.MaterialPropertyDatas.Add(testColl);
					IDataVariable dv0 = AddVariable(testColl, "Temperature", "Temperature", false);
					dv0.DefaultUnits = "C";
					IDataVariable dv1 = AddVariable(testColl, "Strain", "Strain", false);
					testColl.SetPrimaryIndependent("Strain");
					dv1.DefaultUnits = "";
					IDataVariable dv2 = AddVariable(testColl, "Stress", "Pressure", true);
					dv2.DefaultUnits = "Pa";
				}
				if (testDataThatWasAddedToCurveFit == null || hyperPropertyList.Contains("Biaxial Test Data"))
				{
					IMaterialPropertyData testColl = new MaterialPropertyDataClass();
					testColl.TypeName = "biax";
					allFitData.MaterialPropertyDatas.Add(testColl);
					IDataVariable dv0 = AddVariable(testColl, "Temperature", "Temperature", false);
					dv0.DefaultUnits = "C";
					IDataVariable dv1 = AddVariable(testColl, "Strain", "Strain", false);
					testColl.SetPrimaryIndependent("Strain");
					dv1.DefaultUnits = "";
					IDataVariable dv2 = AddVariable(testColl, "Stress", "Pressure", true);
					dv2.DefaultUnits = "Pa";
				}
				if (testDataThatWasAddedToCurveFit == null || hyperPropertyList.Contains("Shear Test Data"))
				{
					IMaterialPropertyData testColl = new MaterialPropertyDataClass();
					testColl.TypeName = "shea";
					allFitData.MaterialPropertyDatas.Add(testColl);
					IDataVariable dv0 = AddVariable(testColl, "Temperature", "Temperature", false);
					dv0.DefaultUnits = "C";
					IDataVariable dv1 = AddVariable(testColl, "Strain", "Strain", false);
					testColl.SetPrimaryIndependent("Strain");
					dv1.DefaultUnits = "";
					IDataVariable dv2 = AddVariable(testColl, "Stress", "Pressure", true);
					dv2.DefaultUnits = "Pa";
				}
				// Adds one fitted set per plastic-strain data set, named cplas1, cplas2 and so on.
				// These match the "cplas" prefix styled in GetVariableStyles.
				if (hyperPropertyList.Contains("Uniaxial Plastic Strain Test Data"))
				{
					IMaterialProperty cycProperty = hyperMaterial.GetPropertyByType("Uniaxial Plastic Strain Test Data");
					if (cycProperty != null)
					{
						int i = 1;
						foreach (IMaterialPropertyData cycCoeffData in cycProperty.MaterialPropertyDatas)
						{
							IMaterialPropertyData testColl = new MaterialPropertyDataClass();
							testColl.TypeName = "cplas" + i;
							allFitData.MaterialPropertyDatas.Add(testColl);
							IDataVariable dv0 = AddVariable(testColl, "Temperature", "Temperature", false);
							dv0.DefaultUnits = "C";
							IDataVariable dv1 = AddVariable(testColl, "Plastic Strain", "Strain", false);
							testColl.SetPrimaryIndependent("Plastic Strain");
							dv1.DefaultUnits = "";
							IDataVariable dv2 = AddVariable(testColl, "Stress", "Pressure", true);
							dv2.DefaultUnits = "Pa";
							i++;
						}
					}
				}

			}
			else
			{
				// Prony keys get a Time-versus-modulus set: "sdec" for shear relaxation, "bdec"
				// for volumetric relaxation, and none for other definition methods.
				if (inputKey.DefinitionMethod == "Shear Relaxation")
				{
					IMaterialPropertyData testColl = new MaterialPropertyDataClass();
					testColl.TypeName = "sdec";
					IMaterialProperty sourceProp = hyperMaterial.GetPropertyByType("Shear Data - Viscoelastic");
					IDataVariable dv0 = null;
					allFitData.MaterialPropertyDatas.Add(testColl);
					dv0 = AddVariable(testColl, "Temperature", "Temperature", false);
					dv0.DefaultUnits = "C";
					dv0 = AddVariable(testColl, "Time", "Time", false);
					testColl.SetPrimaryIndependent("Time");
					dv0.DefaultUnits = "s";
					dv0 = AddVariable(testColl, "Shear Modulus", "Pressure", true);
					dv0.DefaultUnits = "Pa";
				}
				if (inputKey.DefinitionMethod == "Volumetric Relaxation")
				{
					IMaterialPropertyData testColl = new MaterialPropertyDataClass();
					testColl.TypeName = "bdec";
					IDataVariable dv0 = null;
					allFitData.MaterialPropertyDatas.Add(testColl);
					dv0 = AddVariable(testColl, "Temperature", "Temperature", false);
					dv0.DefaultUnits = "C";
					dv0 = AddVariable(testColl, "Time", "Time", false);
					testColl.SetPrimaryIndependent("Time");
					dv0.DefaultUnits = "s";
					dv0 = AddVariable(testColl, "Bulk Modulus", "Pressure", true);
					dv0.DefaultUnits = "Pa";
				}
			}

			// copy the test data points to the curve fit container
			if (hyperMaterial != null)
			{
				// The test data follows the fitted sets, so styles come out in that same order.
				foreach (string propName in hyperPropertyList)
				{
					IMaterialProperty sourceProp = hyperMaterial.GetPropertyByType(propName);
					foreach (IMaterialPropertyData sourceData in sourceProp.MaterialPropertyDatas)
					{
						IMaterialPropertyData cloneData = new MaterialPropertyDataClass();
						cloneData.Clone(sourceData);
						allFitData.MaterialPropertyDatas.Add(cloneData);
					}
				}
			}
			// The table takes its type name and qualifiers from the input key, so the "Prony" test
			// in UpdateChartReference sees the key's type.
			allFitData.TypeName = inputKey.TypeName;
			allFitData.QualifierColl = Melmedex.EngineeringData.Core.QualifierCollHelper.CreateQualifierColl(inputKey.DefinitionMethod, inputKey.Behavior, inputKey.QualifierColl.ToString());
			return allFitData;
		}
	}
}
