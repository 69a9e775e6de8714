/*
 * Builds an ideal gas density versus temperature curve, at a fixed pressure of one atmosphere, for
 * property data defined as "Ideal Gas". GetSourceKeys picks which property data get a graph.
 * UpdateGraphData checks the key and reuses or creates the chartable property through the graph
 * registry, and FillGraphData rewrites that property's table with 100 points. The curve needs the
 * owning material's Molecular Weight; without a usable nonzero value the table is returned holding
 * only placeholders. Temperatures come from the user's X range when one is set, and density is
 * computed as P·MW/(R·T).
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
    /// <summary>
    /// Generating Density Graph Data
    /// </summary>
    [ImportGraphData("Density", "Ideal Gas", "")]
    [DependsOnProperty("Molecular Weight", "", "", "")]
    internal class IdealGasDensityGraphData : GraphDataBase
    {
        /// <summary>
        /// IdealGasDensityGraphData Constructor
        /// </summary>
        public IdealGasDensityGraphData()
            : base()
        {

        }

        /// <summary>
        /// Density depends on:
        ///  pressure, temperature and molecular weight
        ///  but here the pressure is held constant.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="drSourceData">drSourceData</param>
        /// <returns>List of SourceKeys</returns>
        public override List<SourceKey> GetSourceKeys(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference drSourceData)
        {
            // Two cases feed one list: ideal gas property data found under a material property,
            // and a reference that already points at ideal gas property data.
            List<SourceKey> sourceKeyList = new List<SourceKey>();
            IMaterialProperty matProp = context.Project.TryBind(drSourceData) as IMaterialProperty;
            if (matProp != null)
            {
                foreach (IMaterialPropertyData propData in matProp.MaterialPropertyDatas)
                {
                    // Only property data whose definition method is exactly "Ideal Gas" gets a
                    // key, and each is keyed by its own property data reference rather than by
                    // drSourceData.
                    if (propData.DefinitionMethod == "Ideal Gas")
                    {
                        DataReference matRef = DataModel.Addin.GetPropertyDataDataReference((IVariableTable)propData);
                        SourceKey key = new SourceKey(matRef, null, true);
                        sourceKeyList.Add(key);
                    }
                }
            }

            //Sometimes the sibling Property graphs will be opened. In this case, drSourceData is already referring to the MaterialPropertyData object.
            IMaterialPropertyData matPropData = context.Project.TryBind(drSourceData) as IMaterialPropertyData;
            if (matPropData != null && matPropData.DefinitionMethod == "Ideal Gas")
            {
                SourceKey key = new SourceKey(drSourceData, null, true);
                sourceKeyList.Add(key);
            }

            return sourceKeyList;
        }

        /// <summary>
        /// Update the Density graph
        /// </summary>
        /// <param name="context">GraphApplicationContext</param>
        /// <returns>ManagedResult</returns>
        /// <param name="sourceKey"> </param>
        public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            // A null key or a source type other than the two property kinds yields null; a
            // MaterialProperty reference that does not bind as property data also returns null
            // below.
            if (sourceKey == null || (sourceKey.SourceData.Type != "MaterialProperty" &&
              sourceKey.SourceData.Type != "MaterialPropertyData"))
            {
                return null;
            }
            IMaterialPropertyData materialPropertyData = context.Project.TryBind(sourceKey.SourceData) as IMaterialPropertyData;

            if (materialPropertyData == null)
            {
                return null;
            }
            
            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
            DataReference reference = registry.ChartableDataReference;
            // The first call for a source has no chartable object yet. A Density template with one
            // table, a Temperature column and a Density column is created and registered, and
            // later calls reuse that reference.
            if (reference == null)
            {
                IMaterialProperty matProp = new MaterialPropertyClass();
                matProp.TypeName = "Density";
                matProp.DefinitionMethod = "Ideal Gas";

                IVariableTable vt = matProp.MaterialPropertyDatas.AddNew() as IVariableTable;
                vt.TypeName = "Density";
                // The table's definition method differs from the property's and records the fixed
                // operating pressure in its label.
                vt.DefinitionMethod = "Ideal Gas (Pop = 1 atm)";

                // Fill up the data and units areas with dummy entries
                IDataVariable tempVar = AddVariable(vt, "Temperature", "Temperature", false);
                tempVar.DefaultUnits = this._TemperatureUnit;
                tempVar = AddVariable(vt, "Density", "Density", true);
                tempVar.DefaultUnits = this._DensityUnit;

                reference = GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, matProp);
            }
            return FillGraphData(context, sourceKey, reference);
        }

        /// <summary>
        /// Rewrites the chartable property's first table with the density curve and returns that
        /// property, including on every early exit.
        /// </summary>
        private ITabularData FillGraphData(IFullContext context, SourceKey sourceKey, DataReference ChartableDataReference)
        {
            // Get Material Properties
            IMaterialPropertyData materialData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);

            //Other Constants
            double Pop = 101325;  // Pa
            // Both constants are fixed in SI, which is why molecular weight and user temperature
            // limits are converted to SI before use.
            double gasConstant = 8.314472;    // J/mol-K              - gas constant

            // set up the graph for creating the curve
            IMaterialProperty propertyResult = context.Project.TryBind(ChartableDataReference) as IMaterialProperty;

            IVariableTable table = propertyResult.MaterialPropertyDatas.Get(0);
            IDataVariable tempertureVar = table.GetVariableByType("Temperature");
            IDataVariable densityVar = table.GetVariableByType("Density");
            // Both columns are cleared and given a single 0.0 value before any check, so an early
            // return below hands back this placeholder instead of a previous curve.
            tempertureVar.DatumColl.RemoveAll();
            densityVar.DatumColl.RemoveAll();
            this.SetVariableValue(densityVar, 0.0, this._DensityUnit);
            this.SetVariableValue(tempertureVar, 0.0, this._TemperatureUnit);

            // Molecular weight is read from the material that owns the source property data, not
            // from the property data itself.
            DataReference matPropDataRef = DataModel.Addin.GetPropertyDataDataReference((IVariableTable)materialData);
            DataReference matRef = Commands.Util.GetOwnerMaterial(context, matPropDataRef);
            IMaterial material = context.Project.Bind<IMaterial>(matRef);

            IMaterialProperty MWproperty = material.GetPropertyByType("Molecular Weight");
            // These exits come before any batch update is begun, so nothing needs closing; each
            // leaves only the placeholder values.
            if (MWproperty == null)
            {
                return propertyResult;
            }
            IVariableTable MWDataTable = MWproperty.GetMaterialPropertyDataByQualifier("Molecular Weight", null);
            IDataVariable MWvariable = MWDataTable.GetVariableByType("Molecular Weight");

            if (MWvariable == null)
            {
                return propertyResult;
            }

            if (!MWvariable.IsDatumValid(0))
            {
                return propertyResult;
            }

            // MW is taken in SI; zero is rejected next because MW is the divisor of the gas
            // constant.
            double MW = MWvariable.GetConvertedDatum(0, "SI", false).Value;

            // Avoid Deveide By Zero Error.
            if (MW == 0)
            {
                return propertyResult;
            }

            (propertyResult as MaterialPropertyClass).BeginBatchUpdate();
            (table as VariableTable).BeginBatchUpdate();
            (tempertureVar as Variable).BeginBatchUpdate();
            (densityVar as Variable).BeginBatchUpdate();

            // Calculate 100 points, by default starting at 273 K up to 373 K.

            uint N = 100;
            GraphGeneratorRegistry graphRegistry = GraphingManager.Instance.GetRegistry(sourceKey);
            double minTemperature = 273.0;
            double maxTemperature = 373.0;

            // User X limits replace the 273 to 373 default only when set. If the user unit system
            // is not SI, they are first converted to SI temperature to match the stored K values.
            if (!graphRegistry.UserRanges.HasDefaultXRanges)
            {
                minTemperature = graphRegistry.UserRanges.xMin;
                maxTemperature = graphRegistry.UserRanges.xMax;

                string userUnitSystem = UnitsManager.GetUserUnitSystem();
                if (userUnitSystem != "SI")
                {
                    string userUnit = UnitsManager.GetQuantityUnitForUnitSystem(userUnitSystem, "Temperature");
                    minTemperature = UnitsManager.ConvertToUnitSystem(minTemperature, userUnit, "SI", "Temperature");
                    maxTemperature = UnitsManager.ConvertToUnitSystem(maxTemperature, userUnit, "SI", "Temperature");
                }
            }

            // With the default range, delT = (373 − 273) / 100 = 1.0, so the loop writes
            // temperatures 273, 274, …, 372, and the upper limit itself is never written.
            double delT = (maxTemperature - minTemperature) / N;

            double NewPropertyValue = 0;
            for (uint i = 0; i < N; i++)
            {
                if (minTemperature == 0)
                {
                    NewPropertyValue = Pop / ((gasConstant / MW) * (delT / N));
                }
                else
                {
                    // Density is Pop·MW/(R·T); for example, MW = 0.028 at T = 273 gives 101325 /
                    // ((8.314472 / 0.028) × 273) ≈ 1.25.
                    NewPropertyValue = Pop / ((gasConstant / MW) * minTemperature);
                }

                // Rows are written by index i, so density and temperature at the same index form
                // one point, in _DensityUnit and _TemperatureUnit.
                densityVar.SetDatum(i, NewPropertyValue, this._DensityUnit, false);

                tempertureVar.SetDatum(i, minTemperature, this._TemperatureUnit, false);

                minTemperature += delT;
            }
            (densityVar as Variable).EndBatchUpdate();
            (tempertureVar as Variable).EndBatchUpdate();
            (table as VariableTable).EndBatchUpdate();
            (propertyResult as Melmedex.EngineeringData.Material.MaterialPropertyClass).EndBatchUpdate();
            return propertyResult;
        }

        /// <summary>
        /// These units serve as the template column defaults and label every value FillGraphData
        /// writes, so changing one relabels the numbers without rescaling them.
        /// </summary>
        protected string _DensityUnit = "kg m^-3";
        protected string _TemperatureUnit = "K";

    }
}
