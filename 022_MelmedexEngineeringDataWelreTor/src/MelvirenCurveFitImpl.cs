/*
 * Connects material-model curve fitting to the tabular data model by passing coefficients,
 * settings and experimental points to the MelvirenCurveFit engine for the model with id MatID.
 * AddFunction maps a sheet's name and "Definition" qualifier to a CoeffType in _type, and the rest
 * of the class branches on that value. SetAttributeValues turns _type into a list of named
 * attributes and registers one constitutive function. GetFittedData sends experimental curves to
 * the engine, solves, and writes coefficients and a residual back into the curve-fit table for
 * each reference temperature. The GetChartableData overloads read coefficients and sample the
 * fitted curve into chart tables, and every entry point except GetResidual and CanFitData resets
 * MatID to 0 first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melviren.TabularData;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Util = Melmedex.EngineeringData.Core.Util;

namespace Melmedex.EngineeringData.WelreTor
{
    /// <summary>
    /// Implements ICurveFit for hyperelastic, Chaboche kinematic hardening and Prony viscoelastic
    /// models. The entry points share _type, _attributes and MatID through fields, so each call
    /// relies on AddFunction or an earlier step having set _type, and on the previous call having
    /// freed _attributes before new attributes are built.
    /// </summary>
    public class MelvirenCurveFitImpl : ICurveFit
    {
        /// <summary>
        /// Constitutive function names sent to the engine. GetConstFuncName picks one from _type,
        /// and the same string is also stored as the "cfname" attribute, so the two must stay in
        /// step.
        /// </summary>
        private const string COMBINED_PLASTICITY = "CombinedPlasticity";
        private const string HYPER = "Hyper";
        private const string PRONY_COMBINED = "PronyCombined";

        /// <summary>
        /// One member per model variant. A numeric suffix is the parameter count or order, which
        /// SetAttributeValues sends as "numpts" and "order".
        /// </summary>
        protected enum CoeffType
        {
            Mooney2,
            Mooney3,
            Mooney5,
            Mooney9,
            NeoHookean1,
            Polynomial,
            Polynomial2,
            Polynomial3,
            Yeoh1,
            Yeoh2,
            Yeoh3,
            Ogden1,
            Ogden2,
            Ogden3,
            ArrudaBoyce,
            Gent,
            BlatzKo,
            Chaboche,
            ChabocheBISO,
            ChabocheMISO,
            PronyShear,
            PronyVolumetric,
            ShiftTN,
            ShiftWLF,
        }
        protected string _functionName;
        /// <summary>
        /// Set only by AddFunction. If no branch matches, it keeps its previous value, and on a new
        /// instance that is the first member, Mooney2.
        /// </summary>
        protected CoeffType _type;
        /// <summary>
        /// Attributes built by SetAttributeValues. Each entry holds two blocks from
        /// Marshal.AllocCoTaskMem, which only FreeAttributes releases. Each public fitting or
        /// charting entry ends by freeing the list and setting the field to null.
        /// </summary>
        protected List<MAT_CFAttribute> _attributes;
        /// <summary>
        /// Model id passed to every engine call. Each public entry point except GetResidual and
        /// CanFitData sets it to 0 before building a model.
        /// </summary>
        private int MatID;

        /// <summary>
        /// Gets the constant function name.
        /// </summary>
        /// <returns></returns>
        private string GetConstFuncName()
        {
            // All hyperelastic types fall through to HYPER. Chaboche maps to CombinedPlasticity,
            // and both Prony types and both shift types map to PronyCombined.
            string funcName = MelvirenCurveFitImpl.HYPER;
            if (_type == CoeffType.Chaboche)
            {
                funcName = MelvirenCurveFitImpl.COMBINED_PLASTICITY;
            }
            else if (_type == CoeffType.PronyShear || _type == CoeffType.PronyVolumetric || _type == CoeffType.ShiftTN || _type == CoeffType.ShiftWLF)
            {
                funcName = MelvirenCurveFitImpl.PRONY_COMBINED;
            }
            return funcName;
        }

        /// <summary>
        /// Chooses _type from the sheet name, and for the multi-variant models also from the
        /// "Definition" qualifier. For example, Name "Yeoh" with Definition "2nd Order" gives
        /// Yeoh2, and "Mooney-Rivlin" with "5 Parameter" gives Mooney5. A definition that is not
        /// listed leaves _type unchanged.
        /// </summary>
        public void AddFunction(ISheetInfo inputData, string functionName)
        {
            string type = inputData.Name;
            string curveFitEquation = string.Empty;
            // With no "Definition" qualifier, curveFitEquation stays empty, so Mooney-Rivlin,
            // Polynomial, Yeoh, Ogden and Prony match no variant.
            IQualifier definition = TabularDataHelper.GetQualifier(inputData.QualifierList, "Definition");
            if (definition != null)
            {
                curveFitEquation = definition.Qualification;
            }
            if (type == "Neo-Hookean")
            {
                _type = CoeffType.NeoHookean1;
            }
            else if (type == "Mooney-Rivlin")
            {
                if (curveFitEquation == "2 Parameter")
                {
                    _type = CoeffType.Mooney2;
                }
                else if (curveFitEquation == "3 Parameter")
                {
                    _type = CoeffType.Mooney3;
                }
                else if (curveFitEquation == "5 Parameter")
                {
                    _type = CoeffType.Mooney5;
                }
                else if (curveFitEquation == "9 Parameter")
                {
                    _type = CoeffType.Mooney9;
                }
            }
            else if (type == "Polynomial")
            {
                if (curveFitEquation == "1st Order")
                {
                    _type = CoeffType.Polynomial;
                }
                else if (curveFitEquation == "2nd Order")
                {
                    _type = CoeffType.Polynomial2;
                }
                else if (curveFitEquation == "3rd Order")
                {
                    _type = CoeffType.Polynomial3;
                }
            }
            else if (type == "Yeoh")
            {
                if (curveFitEquation == "1st Order")
                {
                    _type = CoeffType.Yeoh1;
                }
                else if (curveFitEquation == "2nd Order")
                {
                    _type = CoeffType.Yeoh2;
                }
                else if (curveFitEquation == "3rd Order")
                {
                    _type = CoeffType.Yeoh3;
                }
            }
            else if (type == "Ogden")
            {
                if (curveFitEquation == "1st Order")
                {
                    _type = CoeffType.Ogden1;
                }
                else if (curveFitEquation == "2nd Order")
                {
                    _type = CoeffType.Ogden2;
                }
                else if (curveFitEquation == "3rd Order")
                {
                    _type = CoeffType.Ogden3;
                }
            }
            else if (type == "Arruda-Boyce")
            {
                _type = CoeffType.ArrudaBoyce;
            }
            else if (type == "Blatz-Ko")
            {
                _type = CoeffType.BlatzKo;
            }
            else if (type == "Gent")
            {
                _type = CoeffType.Gent;
            }
            else if (CurveFitManager.IsChabocheKinematicHardening(inputData))
            {
                _type = CoeffType.Chaboche;
            }
            else if (type == "Prony")
            {
                if (curveFitEquation == "Shear Relaxation")
                {
                    _type = CoeffType.PronyShear;
                }
                else if (curveFitEquation == "Volumetric Relaxation")
                {
                    _type = CoeffType.PronyVolumetric;
                }
            }
            _functionName = functionName;
        }

        /// <summary>
        /// Charts coefficients taken from a sorted row set. Chaboche and the generic models read
        /// row 0 of row, and Prony reads every row. AddFunction must run before the Calculate
        /// methods because they branch on _type.
        /// </summary>
        public void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData, ISortedVariableTable row, ITabularData chartableData, double minXRange, double maxXRange, double minYRange, double maxYRange)
        {
            // Every engine call in this request uses model 0, and the cleanup at the end deletes
            // that same id.
            MatID = 0;
            IMaterialProperty chartableDataIMaterialProperty = chartableData as IMaterialProperty;
            // Returns before touching the engine, so no model or attributes are created for a
            // missing input or a chart object that is not an IMaterialProperty.
            if (inputData == null || chartableDataIMaterialProperty == null)
            {
                return;
            }
            IVariableTable inputDataIVariableTable = inputData as IVariableTable;
            if ((inputDataIVariableTable != null) && (inputDataIVariableTable.RowsCount > 0))
            {
                AddFunction(inputData, functionName);
                // Each dependent variable is one coefficient column. A table with rows but no
                // dependents raises an exception here, and the cleanup at the end of the method is
                // skipped.
                if (inputDataIVariableTable.Dependents.Count == 0)
                {
                    throw new Exception("Invalid table for curve fit coefficients.");
                }
                // Row 0's temperature is used to label every charted point. The Chaboche path also
                // uses it to pick the experimental curves to replay.
                IDatum firstTemperatureDatum = row.GetDatum(0, "Temperature", unitSystem);
                Quantity temperature = new Quantity(firstTemperatureDatum.Value, firstTemperatureDatum.Unit);

                if (CurveFitManager.IsChabocheKinematicHardening(inputData))
                {
                    // The engine addresses coefficients by 1-based index strings "1", "2", and so
                    // on, in column order.
                    string[] coeffNames = new string[inputDataIVariableTable.Dependents.Count];
                    double[] coeffVals = new double[coeffNames.Length];
                    for (int i = 0; i < inputDataIVariableTable.Dependents.Count; ++i)
                    {
                        IDataVariable coeffVariable = inputDataIVariableTable.Dependents.Get(i);
                        coeffNames[i] = (i + 1).ToString();
                        coeffVals[i] = row.GetDatum(0, coeffVariable.TypeName, unitSystem).Value;
                    }
                    // the yield stress must be the last coefficient
                    double firstVal = coeffVals[0];
                    // Shifts each value left by one and puts the first value last, so [a, b, c]
                    // becomes [b, c, a]. SetSeedValues, CalculateFittedData and the other
                    // overloads apply the same rotation.
                    for (int i = 0; i < inputDataIVariableTable.Dependents.Count - 1; ++i)
                    {
                        coeffVals[i] = coeffVals[i + 1];
                    }
                    coeffVals[inputDataIVariableTable.Dependents.Count - 1] = firstVal;
                    CalculateFittedDataForChaboche(coeffNames, coeffVals, coeffNames.Length, chartableDataIMaterialProperty,
                     temperature, unitSystem, minXRange, maxXRange, minYRange, maxYRange);
                }
                else if (CurveFitManager.IsPronySeries(inputData))
                {
                    // Prony coefficients are laid out row-major after one leading slot. For
                    // example, 3 rows × 2 dependents gives 6 values, so the arrays have length 7:
                    // index 0 holds the g0 value and indices 1 to 6 hold row 0's columns, then row
                    // 1's, then row 2's.
                    int coeffCount = row.Count * inputDataIVariableTable.Dependents.Count;
                    string[] coeffNames = new string[coeffCount + 1];
                    double[] coeffVals = new double[coeffCount + 1];
                    IDataVariable g0Variable = inputDataIVariableTable.GetVariableByType("Relative Moduli(i)");
                    // The leading value comes from the "ShearAtTimeInfinity" option of the
                    // "Relative Moduli(i)" variable. If double.TryParse fails, it sets g0Value to
                    // 0.0, so the leading coefficient becomes 0.
                    string g0option = g0Variable.GetQualifierActiveOptionByName("ShearAtTimeInfinity");
                    double g0Value = 0.0;
                    double.TryParse(g0option, out g0Value);
                    coeffNames[0] = "1";
                    coeffVals[0] = g0Value;
                    int count = 1;
                    for (int i = 0; i < row.Count; ++i)
                    {
                        for (int j = 0; j < inputDataIVariableTable.Dependents.Count; ++j)
                        {
                            IDataVariable coeffVariable = inputDataIVariableTable.Dependents.Get(j);
                            // Naming by count + 1 keeps names aligned with array positions: slot 0
                            // is "1", so slot count is named count + 1.
                            coeffNames[count] = (count + 1).ToString();
                            if (j == 0)
                            {
                                coeffVals[count++] = row.GetDatum(i, coeffVariable.TypeName, unitSystem).Value;
                            }
                            else
                            {
                                coeffVals[count++] = row.GetDatum(i, coeffVariable.TypeName, unitSystem).Value;
                            }
                        }
                    }
                    // The x axis here is time, so the lower bound is clamped to 0.
                    CalculateFittedDataWithoutExpData(coeffNames, coeffVals, coeffNames.Length, chartableDataIMaterialProperty,
                     temperature, unitSystem, Math.Max(0, minXRange), maxXRange, minYRange, maxYRange);
                }
                else
                {
                    string[] coeffNames = new string[inputDataIVariableTable.Dependents.Count];
                    double[] coeffVals = new double[coeffNames.Length];
                    for (int i = 0; i < inputDataIVariableTable.Dependents.Count; ++i)
                    {
                        IDataVariable coeffVariable = inputDataIVariableTable.Dependents.Get(i);
                        coeffNames[i] = (i + 1).ToString();
                        coeffVals[i] = row.GetDatum(0, coeffVariable.TypeName, unitSystem).Value;
                    }
                    CalculateFittedDataWithoutExpData(coeffNames, coeffVals, coeffNames.Length, chartableDataIMaterialProperty,
                      temperature, unitSystem, minXRange, maxXRange, minYRange, maxYRange);
                }
            }
            else
            {
                // With no coefficient rows, the chart is cleared instead of computed. The
                // RowsCount > 0 guard matters because (uint)0 - 1 would wrap to uint.MaxValue.
                foreach (IVariableTable dataVariableTable in chartableDataIMaterialProperty.MaterialPropertyDatas)
                {
                    if (dataVariableTable.RowsCount > 0)
                    {
                        dataVariableTable.RemoveRows(0, (uint)dataVariableTable.RowsCount - 1, false);
                    }
                }
            }

            // Runs on every path that did not throw. FreeAttributes accepts null, and setting the
            // field to null keeps a later call from freeing the same blocks twice.
            FreeAttributes(_attributes);
            _attributes = null;
            MelvirenCurveFit.DeleteConstitutiveModel_(MatID);
        }

        /// <summary>
        /// Same as the row-based overload, except that coefficients come straight from the variable
        /// table at the row whose primary independent value matches temperature. A null temperature
        /// uses row 0.
        /// </summary>
        public void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData, Quantity temperature,
                                     ITabularData chartableData, double minXRange, double maxXRange, double minYRange, double maxYRange)
        {
            MatID = 0;
            IMaterialProperty chartableDataIMaterialProperty = chartableData as IMaterialProperty;
            if (inputData == null || chartableDataIMaterialProperty == null)
            {
                return;
            }
            IVariableTable inputDataIVariableTable = inputData as IVariableTable;
            if ((inputDataIVariableTable != null) && (inputDataIVariableTable.RowsCount > 0))
            {
                AddFunction(inputData, functionName);
                int tableRows = inputDataIVariableTable.RowsCount;
                if (tableRows < 1 || inputDataIVariableTable.Dependents.Count == 0)
                {
                    throw new Exception("Invalid table for curve fit coefficients.");
                }
                // check if temperature is in the table's independent variable datum
                uint rowIndex = 0;
                if (temperature != null)
                {
                    foreach (IDatum piRow in inputDataIVariableTable.PrimaryIndependent.DatumColl)
                    {
                        Quantity tqty = new Quantity(piRow.Value, piRow.Unit);
                        // A row matches when value and unit are identical, when both values are
                        // undefined, or when Quantity.CompareTo reports equality.
                        if ((piRow.Value == temperature.Value && piRow.Unit == temperature.Unit)
                         || (Util.IsUndefinedValue(piRow.Value) && Util.IsUndefinedValue(temperature.Value))
                         || tqty.CompareTo(temperature) == 0)
                            break;
                        rowIndex++;
                    }
                }
                string[] coeffNames = new string[inputDataIVariableTable.Dependents.Count];
                double[] coeffVals = new double[coeffNames.Length];
                for (int i = 0; i < inputDataIVariableTable.Dependents.Count; ++i)
                {
                    IDataVariable coeffVariable = inputDataIVariableTable.Dependents.Get(i);
                    coeffNames[i] = (i + 1).ToString();
                    // GetConvertedDatum returns the value at rowIndex expressed in unitSystem, so
                    // all coefficients share one unit system before they reach the engine.
                    coeffVals[i] = coeffVariable.GetConvertedDatum(rowIndex, unitSystem, true).Value;
                }
                // Unlike the first overload, this one has no Prony branch. Prony tables here go to
                // CalculateFittedDataWithoutExpData without the leading g0 slot.
                if (CurveFitManager.IsChabocheKinematicHardening(inputData))
                {
                    // the yield stress must be the last coefficient
                    double firstVal = coeffVals[0];
                    for (int i = 0; i < inputDataIVariableTable.Dependents.Count - 1; ++i)
                    {
                        coeffVals[i] = coeffVals[i + 1];
                    }
                    coeffVals[inputDataIVariableTable.Dependents.Count - 1] = firstVal;
                    CalculateFittedDataForChaboche(coeffNames, coeffVals, coeffNames.Length, chartableDataIMaterialProperty, temperature, unitSystem, minXRange, maxXRange, minYRange, maxYRange);
                }
                else
                {
                    CalculateFittedDataWithoutExpData(coeffNames, coeffVals, coeffNames.Length,
                      chartableDataIMaterialProperty, temperature, unitSystem, minXRange, maxXRange, minYRange, maxYRange);
                }
            }
            else
            {
                foreach (IVariableTable dataVariableTable in chartableDataIMaterialProperty.MaterialPropertyDatas)
                {
                    if (dataVariableTable.RowsCount > 0)
                    {
                        dataVariableTable.RemoveRows(0, (uint)dataVariableTable.RowsCount - 1, false);
                    }
                }
            }

            FreeAttributes(_attributes);
            _attributes = null;
            MelvirenCurveFit.DeleteConstitutiveModel_(MatID);
        }
        /// <summary>
        /// Charts from results that CollectCoefficientData already wrote: the "Calculated Value"
        /// and "Calculated Unit" columns of the curve-fit table, converted into unitSystem one
        /// value at a time.
        /// </summary>
        public void GetChartableData(string functionName, string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo, 
            Quantity temperature, ITabularData chartableData, double minXRange, double maxXRange, double minYRange, double maxYRange)
        {
            MatID = 0;
            IMaterialProperty chartableDataIMaterialProperty = chartableData as IMaterialProperty;
            if (curveFitTabularData == null || curveFitSheetInfo == null || chartableDataIMaterialProperty == null)
            {
                return;
            }
            IVariableDataIter variableValue = TabularDataHelper.GetVariableDataIter(curveFitTabularData, curveFitSheetInfo, "Calculated Value", null);
            IVariableDataIter variableUnit = TabularDataHelper.GetVariableDataIter(curveFitTabularData, curveFitSheetInfo, "Calculated Unit", null);
            // CollectCoefficientData writes the coefficients and then the residual as the last
            // entry, so one is subtracted. For example, 4 stored entries give 3 coefficients. A
            // column with at most one entry charts nothing, and only cleanup runs.
            int coeffCount = TabularDataHelper.GetVariableSize(variableValue) - 1;
            if (coeffCount > 0)
            {
                string[] coeffNames = new string[coeffCount];
                double[] coeffVals = new double[coeffCount];
                int i = 0;
                for (; i < coeffCount; ++i)
                {
                    // Both iterators start before their first element and advance together, so
                    // value i is paired with unit i.
                    variableValue.MoveNext();
                    variableUnit.MoveNext();
                    double value = variableValue.GetAsDouble();
                    string unit = variableUnit.GetAsString();
                    ReadOnlyCollection<string> unitQuantities = UnitsManager.GetQuantityNamesForUnit(unit);
                    // Converts from the stored unit to unitSystem, using the first quantity name
                    // UnitsManager lists for that unit.
                    double convertedValue = UnitsManager.ConvertToUnitSystem(value, unit, unitSystem, unitQuantities[0]);
                    coeffNames[i] = (i + 1).ToString();
                    coeffVals[i] = convertedValue;
                }
                // CollectCoefficientData stores the Chaboche value that the engine returns last at
                // index 0. The same rotation as in the other overloads restores the engine's order
                // before charting.
                if (CurveFitManager.IsChabocheKinematicHardening(curveFitSheetInfo))
                {
                    // the yield stress must be the last coefficient
                    double firstVal = coeffVals[0];
                    for (int j = 0; j < coeffCount - 1; ++j)
                    {
                        coeffVals[j] = coeffVals[j + 1];
                    }
                    coeffVals[coeffCount - 1] = firstVal;
                    CalculateFittedDataForChaboche(coeffNames, coeffVals, coeffNames.Length, chartableDataIMaterialProperty, temperature, unitSystem, minXRange, maxXRange, minYRange, maxYRange);
                }
                else
                {
                    CalculateFittedDataWithoutExpData(coeffNames, coeffVals, coeffCount, chartableDataIMaterialProperty,
                      temperature, unitSystem, minXRange, maxXRange, minYRange, maxYRange);
                }
            }

            FreeAttributes(_attributes);
            _attributes = null;
            MelvirenCurveFit.DeleteConstitutiveModel_(MatID);
        }
        /// <summary>
        /// Runs a fit only if at least one experimental sheet has Height &gt; 0. Otherwise it just
        /// cleans up, and the table's calculated values are left as they were.
        /// </summary>
        public void GetFittedData(string functionName, string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo, List<ISheetInfo> experimentalData)
        {
            MatID = 0;

            // verify that at least one experimental curve contains data
            bool castoutFittedData = false;
            foreach (ISheetIndexedInfo sheet in experimentalData)
            {
                if (sheet.Height > 0)
                {
                    castoutFittedData = true;
                    break;
                }
            }
            if (castoutFittedData)
            {
                CalculateFittedData(unitSystem, curveFitTabularData, curveFitSheetInfo, experimentalData);
            }

            FreeAttributes(_attributes);
            _attributes = null;
            MelvirenCurveFit.DeleteConstitutiveModel_(MatID);
        }

        /// <summary>
        /// Reads the residual for functionName from the current model. It is meaningful only while
        /// that model exists, which is why CollectCoefficientData calls it before the entry point
        /// deletes the model.
        /// </summary>
        public void GetResidual(string functionName, ref double residual)
        {
            MelvirenCurveFit.GetResidual_(MatID, functionName, ref residual);
        }

        /// <summary>
        /// Tells the caller which experimental table types a fit needs, which model type and
        /// definition apply, and whether seed values can be fixed. The out collections are created
        /// first, so they are non-null even when the method returns false.
        /// </summary>
        public bool CanFitData(IProtectedContext commandContext,
          DataReference tableDataRef,
          DataReference sheetDataRef,
          out IListCpp dependencies,
          out IListCpp types,
          out IListCpp definitions,
          out bool canFixSeeds)
        {
            dependencies = new VariantColl();
            types = new VariantColl();
            definitions = new VariantColl();
            canFixSeeds = false;
            // A null context or an unbound reference gives false, with empty out collections.
            if (commandContext == null)
            {
                return false;
            }
            if (tableDataRef == null || !tableDataRef.IsAlive)
            {
                return false;
            }
            if (sheetDataRef == null || !sheetDataRef.IsAlive)
            {
                return false;
            }
            ITabularData tableData = commandContext.Project.TryBind<ITabularData>(tableDataRef);
            ISheetInfo sheetInfoData = commandContext.Project.TryBind<ISheetInfo>(sheetDataRef);
            if (tableData != null && sheetInfoData != null)
            {
                switch (tableData.Name)
                {
                    case "Mooney-Rivlin":
                    case "Polynomial":
                    case "Yeoh":
                    case "Ogden":
                        // Only the first "Definition" qualifier is recorded. If there is none,
                        // types and definitions stay empty but the method still returns true with
                        // the four test-data dependencies.
                        IQualifierIter qualifierIter = sheetInfoData.QualifierList;
                        while (qualifierIter.MoveNext())
                        {
                            IQualifier qualifier = qualifierIter.Current;
                            if (qualifier.Name == "Definition")
                            {
                                types.Add(tableData.Name);
                                definitions.Add(qualifier.Qualification);
                                break;
                            }
                        }
                        dependencies.Add("Uniaxial Test Data");
                        dependencies.Add("Biaxial Test Data");
                        dependencies.Add("Shear Test Data");
                        dependencies.Add("Volumetric Test Data");
                        // Among the models in this group, only Ogden lets the user fix seeds.
                        if (tableData.Name == "Ogden")
                        {
                            canFixSeeds = true;
                        }
                        return true;
                    case "Neo-Hookean":
                    case "Gent":
                    case "Arruda-Boyce":
                    case "Blatz-Ko":
                        types.Add(tableData.Name);
                        definitions.Add(string.Empty);
                        dependencies.Add("Uniaxial Test Data");
                        dependencies.Add("Biaxial Test Data");
                        dependencies.Add("Shear Test Data");
                        dependencies.Add("Volumetric Test Data");
                        // Among the single-variant models, only Gent lets the user fix seeds.
                        if (tableData.Name == "Gent")
                        {
                            canFixSeeds = true;
                        }
                        return true;
                    case "Kinematic Hardening":
                        // Records type and definition only for the "Chaboche" definition. The
                        // plastic-strain dependency, canFixSeeds and the true result apply
                        // whatever the definition is.
                        IQualifierIter kinematicHardeningQualifierIter = sheetInfoData.QualifierList;
                        while (kinematicHardeningQualifierIter.MoveNext())
                        {
                            IQualifier qualifier = kinematicHardeningQualifierIter.Current;
                            if (qualifier.Name == "Definition")
                            {
                                if (qualifier.Qualification == "Chaboche")
                                {
                                    types.Add(tableData.Name);
                                    definitions.Add(qualifier.Qualification);
                                    break;
                                }
                            }
                        }
                        dependencies.Add("Uniaxial Plastic Strain Test Data");
                        canFixSeeds = true;
                        return true;
                    case "Prony":
                        // Prony adds a dependency only for the two recognized definitions. Another
                        // definition still returns true, with no dependencies.
                        IQualifierIter dependentvariabletype = sheetInfoData.QualifierList;
                        while (dependentvariabletype.MoveNext())
                        {
                            IQualifier qualifier = dependentvariabletype.Current;
                            if (qualifier.Name == "Definition")
                            {
                                if (qualifier.Qualification == "Shear Relaxation")
                                {
                                    types.Add(tableData.Name);
                                    definitions.Add(qualifier.Qualification);
                                    dependencies.Add("Shear Data - Viscoelastic");
                                }
                                else if (qualifier.Qualification == "Volumetric Relaxation")
                                {
                                    types.Add(tableData.Name);
                                    definitions.Add(qualifier.Qualification);
                                    dependencies.Add("Bulk Data - Viscoelastic");
                                }
                            }
                        }
                        canFixSeeds = true;
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the hyperelastic attribute set: true-stress use off, the HYPER name, an option
        /// code per family, and "numpts" and "order" equal to the variant's count. Types with no
        /// case here register the function with an empty attribute list. Replaces _attributes, so
        /// the previous list must already be freed.
        /// </summary>
        private void SetAttributeValues()
        {
            _attributes = new List<MAT_CFAttribute>();
            switch (_type)
            {
                case CoeffType.Mooney2:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "moon");
                    SetAttributeValue(_attributes, "numpts", 2);
                    SetAttributeValue(_attributes, "order", 2);
                    break;
                case CoeffType.Mooney3:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "moon");
                    SetAttributeValue(_attributes, "numpts", 3);
                    SetAttributeValue(_attributes, "order", 3);
                    break;
                case CoeffType.Mooney5:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "moon");
                    SetAttributeValue(_attributes, "numpts", 5);
                    SetAttributeValue(_attributes, "order", 5);
                    break;
                case CoeffType.Mooney9:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "moon");
                    SetAttributeValue(_attributes, "numpts", 9);
                    SetAttributeValue(_attributes, "order", 9);
                    break;
                case CoeffType.NeoHookean1:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "neo");
                    SetAttributeValue(_attributes, "numpts", 1);
                    SetAttributeValue(_attributes, "order", 1);
                    break;
                case CoeffType.ArrudaBoyce:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "boyce");
                    SetAttributeValue(_attributes, "numpts", 1);
                    SetAttributeValue(_attributes, "order", 1);
                    break;
                case CoeffType.Gent:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "gent");
                    SetAttributeValue(_attributes, "numpts", 1);
                    SetAttributeValue(_attributes, "order", 1);
                    break;
                case CoeffType.BlatzKo:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "blat");
                    SetAttributeValue(_attributes, "numpts", 1);
                    SetAttributeValue(_attributes, "order", 1);
                    break;
                case CoeffType.Polynomial:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "poly");
                    SetAttributeValue(_attributes, "numpts", 1);
                    SetAttributeValue(_attributes, "order", 1);
                    break;
                case CoeffType.Polynomial2:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "poly");
                    SetAttributeValue(_attributes, "numpts", 2);
                    SetAttributeValue(_attributes, "order", 2);
                    break;
                case CoeffType.Polynomial3:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "poly");
                    SetAttributeValue(_attributes, "numpts", 3);
                    SetAttributeValue(_attributes, "order", 3);
                    break;
                case CoeffType.Yeoh1:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "yeoh");
                    SetAttributeValue(_attributes, "numpts", 1);
                    SetAttributeValue(_attributes, "order", 1);
                    break;
                case CoeffType.Yeoh2:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "yeoh");
                    SetAttributeValue(_attributes, "numpts", 2);
                    SetAttributeValue(_attributes, "order", 2);
                    break;
                case CoeffType.Yeoh3:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "yeoh");
                    SetAttributeValue(_attributes, "numpts", 3);
                    SetAttributeValue(_attributes, "order", 3);
                    break;
                case CoeffType.Ogden1:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "ogde");
                    SetAttributeValue(_attributes, "numpts", 1);
                    SetAttributeValue(_attributes, "order", 1);
                    break;
                case CoeffType.Ogden2:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "ogde");
                    SetAttributeValue(_attributes, "numpts", 2);
                    SetAttributeValue(_attributes, "order", 2);
                    break;
                case CoeffType.Ogden3:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.HYPER);
                    SetAttributeValue(_attributes, "opt", "ogde");
                    SetAttributeValue(_attributes, "numpts", 3);
                    SetAttributeValue(_attributes, "order", 3);
                    break;
            }
            // The array holds the same pointers as _attributes, so those blocks must stay
            // allocated while the engine uses them. They are released only by FreeAttributes at
            // the end of each entry point.
            MAT_CFAttribute[] attributes = _attributes.ToArray();
            MelvirenCurveFit.AddConstitutiveFunction_(MatID, GetConstFuncName(), attributes, _attributes.Count);
        }

        /// <summary>
        /// Builds attributes for models whose term count varies: Chaboche sends iNumber as "chab".
        /// Prony shear sends it as "pshear" with "pbulk" 0, volumetric Prony does the reverse, and
        /// both set "shift" to "none".
        /// </summary>
        private void SetAttributeValues(int iNumber)
        {
            _attributes = new List<MAT_CFAttribute>();
            switch (_type)
            {
                case CoeffType.Chaboche:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.COMBINED_PLASTICITY);
                    SetAttributeValue(_attributes, "opt", "cpla");
                    SetAttributeValue(_attributes, "chab", iNumber);
                    break;
                case CoeffType.PronyShear:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.PRONY_COMBINED);
                    SetAttributeValue(_attributes, "opt", "pvhe");
                    SetAttributeValue(_attributes, "pshear", iNumber);
                    SetAttributeValue(_attributes, "pbulk", 0);
                    SetAttributeValue(_attributes, "shift", "none");
                    break;
                case CoeffType.PronyVolumetric:
                    SetAttributeValue(_attributes, "usetruestress", 0);
                    SetAttributeValue(_attributes, "cfname", MelvirenCurveFitImpl.PRONY_COMBINED);
                    SetAttributeValue(_attributes, "opt", "pvhe");
                    SetAttributeValue(_attributes, "pshear", 0);
                    SetAttributeValue(_attributes, "pbulk", iNumber);
                    SetAttributeValue(_attributes, "shift", "none");
                    break;
            }
            MAT_CFAttribute[] attributes = _attributes.ToArray();
            MelvirenCurveFit.AddConstitutiveFunction_(MatID, GetConstFuncName(), attributes, _attributes.Count);
        }

        /// <summary>
        /// Sets the seed values.
        /// </summary>
        private void SetSeedValues(string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo, double temperatureValue)
        {
            // When CurveFitManager rejects the sheet's seed values, nothing is sent for this
            // temperature.
            if (!CurveFitManager.IsSeedValueValid(curveFitSheetInfo))
            {
                return;
            }
            // Filter the temperature
            string queryString = "Temperature : " + temperatureValue;
            // The query uses the unmapped temperature so it matches the key stored in the table.
            // The mapping to 0.0 below affects only the value sent as "tref".
            ITabularData FilterSheetData = (curveFitTabularData as IFilterTabularData).FilterSheet(curveFitSheetInfo, queryString);
            // get SheetInfoData from the filter table data
            ISheetInfo curveFitSheetInfoData = TabularDataHelper.GetSheetInfo(FilterSheetData, string.Empty, null);
            if(curveFitSheetInfoData == null)
                return;
            // This marker value is sent to the engine as 0.0, the same mapping used when
            // experimental temperatures are registered and when coefficients are collected.
            if (temperatureValue == 7.888609052210118e-31)
            {
                temperatureValue = 0.0;
            }
            IVariableDataIter variableName = TabularDataHelper.GetVariableDataIter(FilterSheetData, curveFitSheetInfo, "Coefficent Name", null);
            int coeffcount = TabularDataHelper.GetVariableSize(variableName) - 1;//to skip the row of Temperature
            // if any seed value is automatic, use the default seed values; otherwise use the given seed values
            bool bautomatic = false;
            int i = 0;
            IVariableDataIter seedValue = TabularDataHelper.GetVariableDataIter(FilterSheetData, curveFitSheetInfoData, "Seed Value", null);
            // Stops at the first seed equal to the marker value, which switches to automatic
            // seeds, or after coeffcount values.
            while (seedValue.MoveNext())
            {
                if (seedValue.GetAsDouble() == 7.888609052210118e-31)
                {
                    bautomatic = true;
                    break;
                }
                else
                {
                    i++;
                    if (i >= coeffcount)
                        break;
                }
            }

            string[] CoeffNamesArr = null;

            CoeffNamesArr = new string[coeffcount];
            for (int j = 0; j <= coeffcount - 1; j++)
            {
                CoeffNamesArr[j] = (j + 1).ToString();
            }
            double[] SeedValueArr = null;
            int datacount = coeffcount;
            // For Chaboche, the first stored seed goes to the last slot, so only coeffcount - 1
            // values fill the leading positions.
            if (CurveFitManager.IsChabocheKinematicHardening(curveFitSheetInfo))
            {
                datacount = coeffcount - 1;
            }
            if (bautomatic)
            {
                // Automatic seeds have fixed patterns: Ogden1 and Gent get [1, 1, 0], Ogden2 gets
                // [1, 1, 1, 2], and Ogden3 gets [1, 1, 1, 2, 1, 3]. Slots not set stay 0.0. The
                // send loop below reads one seed per coefficient name, so these arrays must be at
                // least coeffcount long.
                switch (_type)
                {
                    case CoeffType.Ogden1:
                        SeedValueArr = new double[3];
                        SeedValueArr[0] = 1.0;
                        SeedValueArr[1] = 1.0;
                        break;
                    case CoeffType.Ogden2:
                        SeedValueArr = new double[4];
                        SeedValueArr[0] = 1.0;
                        SeedValueArr[1] = 1.0;
                        SeedValueArr[2] = 1.0;
                        SeedValueArr[3] = 2.0;
                        break;
                    case CoeffType.Ogden3:
                        SeedValueArr = new double[6];
                        SeedValueArr[0] = 1.0;
                        SeedValueArr[1] = 1.0;
                        SeedValueArr[2] = 1.0;
                        SeedValueArr[3] = 2.0;
                        SeedValueArr[4] = 1.0;
                        SeedValueArr[5] = 3.0;
                        break;
                    case CoeffType.Gent:
                        SeedValueArr = new double[3];
                        SeedValueArr[0] = 1.0;
                        SeedValueArr[1] = 1.0;
                        break;
                }
            }
            else
            {
                // Manual seeds are read in stored order. For Chaboche with stored seeds [a, b, c],
                // slot 2 gets a and the loop fills slots 0 and 1 with b and c, giving [b, c, a],
                // the same order as the coefficients.
                SeedValueArr = new double[coeffcount];

                seedValue.Reset();
                i = 0;
                if (CurveFitManager.IsChabocheKinematicHardening(curveFitSheetInfo))
                {
                    seedValue.MoveNext();
                    SeedValueArr[datacount] = seedValue.GetAsDouble();
                }
                while (seedValue.MoveNext())
                {
                    SeedValueArr[i++] = seedValue.GetAsDouble();
                    if (i >= datacount)
                        break;
                }
            }
            // Fixed flags follow the same rotation as the seeds. In automatic mode every flag is
            // 0, so no coefficient is held fixed.
            int[] FixSeedValueArr = null;
            FixSeedValueArr = new int[coeffcount];
            i = 0;
            IVariableDataIter fixedSeedvalue = TabularDataHelper.GetVariableDataIter(FilterSheetData, curveFitSheetInfo, "Fix Seed Value", null);
            if (CurveFitManager.IsChabocheKinematicHardening(curveFitSheetInfo))
            {
                fixedSeedvalue.MoveNext();
                if (!bautomatic && fixedSeedvalue.GetAsBoolean())
                {
                    FixSeedValueArr[datacount] = 1;
                }
                else
                {
                    FixSeedValueArr[datacount] = 0;
                }
            }
            while (fixedSeedvalue.MoveNext())
            {
                if (!bautomatic && fixedSeedvalue.GetAsBoolean())
                {
                    FixSeedValueArr[i++] = 1;
                }
                else
                {
                    FixSeedValueArr[i++] = 0;
                }
                if (i >= datacount)
                    break;
            }

            if ((CoeffNamesArr != null) && (CoeffNamesArr.Length > 0))
            {
                // "tref" is set before the seeds so they apply to this temperature. The fixed-flag
                // call takes a 1-based coefficient index, i + 1, matching the coefficient names.
                MelvirenCurveFit.SetConstitutiveFunctionData_(MatID, GetConstFuncName(), "tref", temperatureValue);
                for (i = 0; i < CoeffNamesArr.Length; ++i)
                {
                    MelvirenCurveFit.SetConstitutiveFunctionData_(MatID, GetConstFuncName(), CoeffNamesArr[i], SeedValueArr[i]);
                    MelvirenCurveFit.MAT_SetConstitutiveFunctionCoefficientFixedFlag(MatID, GetConstFuncName(), i + 1, FixSeedValueArr[i]);
                }
            }
        }

        /// <summary>
        /// Builds model MatID from every experimental curve, picks the attribute set, and solves.
        /// It then writes the fitted coefficients for each reference temperature through
        /// CollectCoefficientData. With valid seeds it solves once per temperature; otherwise it
        /// solves all temperatures together.
        /// </summary>
        private void CalculateFittedData(string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo, List<ISheetInfo> experimentalData)
        {
            MelvirenCurveFit.ConstructConstitutiveModel_(MatID);
            // Maps each experimental curve temperature to the number of curves at that
            // temperature. The keys drive seeding and collection, and the count is the divisor in
            // the coefficient count.
            Dictionary<double, int> refTemperatures = new Dictionary<double, int>();
            // The range bounds start as x in [0, 1] and y across the full double range, and each
            // data point below can widen them.
            double maxXRange = 0.0;
            double minXRange = 0.0;
            double maxYRange = 0.0;
            double minYRange = 0.0;
            if (maxXRange == 0.0)
            {
                maxXRange = 1.0;
            }
            if (maxYRange == 0.0)
            {
                maxYRange = double.MaxValue;
            }
            if (minYRange == 0.0)
            {
                minYRange = -maxYRange;
            }

            // plots to use the adaptive algorithm
            int[] experimentalPlots = new int[experimentalData.Count];
            List<MAT_CFAttribute> genParamOptions = new List<MAT_CFAttribute>();
            for (int index = 0; index < experimentalData.Count; ++index)
            {
                IVariableTable childTable = experimentalData[index] as IVariableTable;
                experimentalPlots[index] = -1;
                int propertyDocId = (int)childTable.ID;
                // All supported types share one loading path. ChabocheBISO and ChabocheMISO
                // register no experimental data.
                switch (_type)
                {
                    case CoeffType.Mooney2:
                    case CoeffType.Mooney3:
                    case CoeffType.Mooney5:
                    case CoeffType.Mooney9:
                    case CoeffType.NeoHookean1:
                    case CoeffType.Polynomial:
                    case CoeffType.Polynomial2:
                    case CoeffType.Polynomial3:
                    case CoeffType.Yeoh1:
                    case CoeffType.Yeoh2:
                    case CoeffType.Yeoh3:
                    case CoeffType.Ogden1:
                    case CoeffType.Ogden2:
                    case CoeffType.Ogden3:
                    case CoeffType.ArrudaBoyce:
                    case CoeffType.Gent:
                    case CoeffType.BlatzKo:
                    case CoeffType.Chaboche:
                    case CoeffType.PronyShear:
                    case CoeffType.PronyVolumetric:
                        // Splits the table by its first independent variable. Each unique value
                        // becomes a separate experimental data set in the engine, so a uniaxial
                        // table holding two temperatures gives two sets.
                        ISortedVariableTable experimentalSortedCurveDataColl = childTable.GetSortedRowSet(childTable.Independents.Get(0).TypeName);
                        foreach (ISortedVariableTable experimentalCurveData in experimentalSortedCurveDataColl.UniqueSet)
                        {
                            string[] coeffNames = { "Strain", "Stress" };
                            string modelType = null;
                            // Exact table names map to the engine's test-mode codes. Chaboche
                            // plastic-strain tables and viscoelastic tables are matched by prefix
                            // below, and the viscoelastic ones also switch the column names to
                            // time and modulus.
                            switch (childTable.TypeName)
                            {
                                case "Uniaxial Test Data":
                                    modelType = "unia";
                                    break;
                                case "Biaxial Test Data":
                                    modelType = "biax";
                                    break;
                                case "Shear Test Data":
                                    modelType = "shea";
                                    break;
                                case "Volumetric Test Data":
                                    modelType = "volu";
                                    break;
                            }
                            if (modelType == null)
                            {
                                // special case for Chaboche
                                if (_type == CoeffType.Chaboche && childTable.TypeName.StartsWith("Uniaxial Plastic Strain Test Data"))
                                {
                                    modelType = "unia";
                                }
                                // special case for PronyCombined
                                else if (childTable.TypeName.StartsWith("Shear Data - Viscoelastic"))
                                {
                                    modelType = "sdec";
                                    coeffNames = new string[] { "Time", "Shear Modulus" };
                                }
                                else if (childTable.TypeName.StartsWith("Bulk Data - Viscoelastic"))
                                {
                                    modelType = "bdec";
                                    coeffNames = new string[] { "Time", "Bulk Modulus" };
                                }
                                else
                                {
                                    throw new Exception("Unknown experimental data table provided for curve fitting: " + childTable.TypeName);
                                }
                            }
                            double[] values = new double[2];
                            // The engine returns the id for this data set, replacing the table ID.
                            // Every point and the "temp" attribute below refer to that id.
                            propertyDocId = MelvirenCurveFit.AddExperimentalDataWithFormats(MatID, GetConstFuncName(), modelType, coeffNames, 2);

                            // Reads each row's (x, y) pair in unitSystem. The volumetric pair is
                            // volume ratio against hydrostatic pressure; the other tests use
                            // strain or plastic strain, or time for the viscoelastic tables.
                            for (int i = 0; i < experimentalCurveData.Count; ++i)
                            {
                                if (childTable.TypeName == "Uniaxial Test Data" ||
                                  childTable.TypeName == "Biaxial Test Data" ||
                                  childTable.TypeName == "Shear Test Data")
                                {
                                    values[0] = experimentalCurveData.GetDatum(i, "Strain", unitSystem).Value;
                                    values[1] = experimentalCurveData.GetDatum(i, "Stress", unitSystem).Value;
                                }
                                else if (childTable.TypeName == "Volumetric Test Data")
                                {
                                    values[0] = experimentalCurveData.GetDatum(i, "Volume Ratio", unitSystem).Value;
                                    values[1] = experimentalCurveData.GetDatum(i, "Hydrostatic Pressure", unitSystem).Value;
                                }
                                else if (_type == CoeffType.Chaboche && childTable.TypeName.StartsWith("Uniaxial Plastic Strain Test Data"))
                                {
                                    values[0] = experimentalCurveData.GetDatum(i, "Plastic Strain", unitSystem).Value;
                                    values[1] = experimentalCurveData.GetDatum(i, "Stress", unitSystem).Value;
                                }
                                else if (childTable.TypeName.StartsWith("Shear Data - Viscoelastic"))
                                {
                                    values[0] = experimentalCurveData.GetDatum(i, "Time", unitSystem).Value;
                                    values[1] = experimentalCurveData.GetDatum(i, "Shear Modulus", unitSystem).Value;
                                }
                                else if (childTable.TypeName.StartsWith("Bulk Data - Viscoelastic"))
                                {
                                    values[0] = experimentalCurveData.GetDatum(i, "Time", unitSystem).Value;
                                    values[1] = experimentalCurveData.GetDatum(i, "Bulk Modulus", unitSystem).Value;
                                }
                                else
                                {
                                    throw new Exception("Unknown experimental data table provided for curve fitting: " + childTable.TypeName);
                                }
                                if (values[0] < minXRange)
                                {
                                    minXRange = values[0];
                                }
                                if (values[0] > maxXRange)
                                {
                                    maxXRange = values[0];
                                }
                                if (values[1] < minYRange)
                                {
                                    minYRange = values[1];
                                }
                                if (values[1] > maxYRange)
                                {
                                    maxYRange = values[1];
                                }
                                MelvirenCurveFit.AddExperimentalDataPoint_(MatID, GetConstFuncName(), propertyDocId, values, 2);
                            }
                            // track the ref temperature
                            IVariableDataIter temperatureItr = experimentalCurveData.GetIterator("Temperature");
                            if (temperatureItr != null)
                            {
                                double refTemperature = experimentalCurveData.GetDatum(0, "Temperature", unitSystem).Value;
                                if (refTemperatures.ContainsKey(refTemperature))
                                {
                                    refTemperatures[refTemperature] = refTemperatures[refTemperature] + 1;
                                }
                                else
                                {
                                    refTemperatures[refTemperature] = 1;
                                }
                                if (refTemperature == 7.888609052210118e-31)
                                {
                                    refTemperature = 0.0;
                                }
                                MelvirenCurveFit.SetExperimentalDataDAttribute_(MatID, propertyDocId, "temp", refTemperature);
                            }
                            // A curve without a Temperature column still registers its points, but
                            // it adds no reference temperature.
                            experimentalPlots[index] = propertyDocId;
                        }
                        break;
                    case CoeffType.ChabocheBISO:
                        break;
                    case CoeffType.ChabocheMISO:
                        break;
                }
            }

            // "Quantity Type" holds one block per reference temperature: a temperature entry plus
            // one entry per coefficient. With 2 temperatures and 8 entries, 8 / 2 - 1 = 3
            // coefficients. At least one curve must carry a temperature, because the size is
            // divided by refTemperatures.Count.
            IVariableDataIter coeffUnitsIter = TabularDataHelper.GetVariableDataIter(curveFitTabularData, curveFitSheetInfo, "Quantity Type", null);
            int coeffCount = 0;
            int coeffCountBISO = 0;
            int coeffCountMISO = 0;
            coeffCount = TabularDataHelper.GetVariableSize(coeffUnitsIter) /refTemperatures.Count- 1;
            // Chaboche sends (coeffCount - 1) / 2 terms, so 5 coefficients give 2. Prony does the
            // same, so 7 coefficients give 3. The remaining types use the fixed hyperelastic
            // attribute sets.
            if (_type == CoeffType.Chaboche)
            {
                coeffCountBISO = (coeffCount - 1) / 2;
                SetAttributeValues(coeffCountBISO);
            }
            else if (_type == CoeffType.PronyShear || _type == CoeffType.PronyVolumetric)
            {
                coeffCountMISO = (coeffCount - 1) / 2;
                SetAttributeValues(coeffCountMISO);
            }
            else
            {
                SetAttributeValues();
            }
            string EquationType = string.Empty;
            ISheetInfoIter iterator = curveFitTabularData.GetSheetInfoIter();
            // Only the first sheet info is read. If it exists, "normalizedstress" starts at 1, and
            // an "Absolute Error" norm turns it back to 0 through the in-place update in
            // SetAttributeValue.
            if (iterator.MoveNext())
            {
                ISheetInfo curveFitSheetData = iterator.Current;
                if (curveFitSheetData != null)
                {
                    IQualifierIter qualifierIter = curveFitSheetData.QualifierList;
                    // Chaboche data model sets only the minyield stress values., So if there are no equation types applied then we need to normalize the stress.
                    SetAttributeValue(genParamOptions, "normalizedstress", 1);
                    IQualifier equationType = TabularDataHelper.GetQualifier(curveFitSheetData.QualifierList, "Error Norm for Fit");
                    if (equationType != null)
                    {
                        EquationType = equationType.Qualification;
                    }
                }
            }
            if (!string.IsNullOrEmpty(EquationType) && EquationType == "Absolute Error")
            {
                SetAttributeValue(genParamOptions, "normalizedstress", 0);
            }
            int j = 0;
            // Converts each quantity type into its unit in unitSystem, and an empty type stays an
            // empty unit string. Only the first coeffCount entries of the iterator are read.
            string[] coeffUnits = new string[coeffCount ];//skip Temperature
            while (coeffUnitsIter.MoveNext())
            {
                if(string.IsNullOrEmpty(coeffUnitsIter.GetAsString()))
                {
                    coeffUnits[j++] = "";
                }
                else 
                {
                    coeffUnits[j++] = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, coeffUnitsIter.GetAsString());
                }
                if (j >= coeffCount)
                    break;
            }
            // The units are rotated like the values, so coeffUnits follows the engine's
            // coefficient order, which CollectCoefficientData expects when it indexes by engine
            // position.
            if (CurveFitManager.IsChabocheKinematicHardening(curveFitSheetInfo))
            {
                // the yield stress must be the last coefficient
                string firstVal = coeffUnits[0];
                for (int j0 = 0; j0 < coeffCount - 1; ++j0)
                {
                    coeffUnits[j0] = coeffUnits[j0 + 1];
                }
                coeffUnits[coeffCount - 1] = firstVal;
            }
            MelvirenCurveFit.SetConstitutiveFunctionStringData_(MatID, GetConstFuncName(), "tdep", "1");
            // With seeds, each temperature is seeded, solved and collected in turn. Without seeds,
            // a single solve covers all temperatures, and "tref" is sent per temperature only when
            // there is more than one. A result other than 1 ends the method, so temperatures
            // already collected keep their written values and later ones are not written.
            if (CurveFitManager.IsSeedValueValid(curveFitSheetInfo))
            {
                SetAttributeValue(genParamOptions, "alltempsolve", 0);
                foreach (KeyValuePair<double, int> reft in refTemperatures)
                {
                    SetSeedValues(unitSystem, curveFitTabularData, curveFitSheetInfo, reft.Key);
                    if (MelvirenCurveFit.GenerateMaterialParameters_(MatID, GetConstFuncName(), genParamOptions.ToArray(), genParamOptions.Count) != 1)
                    {
                        return;
                    }
                    CollectCoefficientData(unitSystem, curveFitTabularData, curveFitSheetInfo, reft.Key, coeffUnits);
                }
            }
            else
            {
                SetAttributeValue(genParamOptions, "alltempsolve", 1);
                if (MelvirenCurveFit.GenerateMaterialParameters_(MatID, GetConstFuncName(), genParamOptions.ToArray(), genParamOptions.Count) != 1)
                {
                    return;
                }
                foreach (KeyValuePair<double, int> reft in refTemperatures)
                {
                    if (refTemperatures.Count > 1)
                    {
                        MelvirenCurveFit.SetConstitutiveFunctionData_(MatID, GetConstFuncName(), "tref", reft.Key);
                    }
                    CollectCoefficientData(unitSystem, curveFitTabularData, curveFitSheetInfo, reft.Key, coeffUnits);
                }
            }
        }

        /// <summary>
        /// Reads the solved coefficients for one temperature from the engine and writes values and
        /// units into the temperature-filtered "Calculated Value" and "Calculated Unit" columns.
        /// The residual goes in the slot after the last coefficient.
        /// </summary>
        private void CollectCoefficientData(string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo, double refTemperature, string[] CoeffUnits)
        {
            double realRefTemperature = refTemperature;
            if (refTemperature == 7.888609052210118e-31)
            {
                realRefTemperature = 0.0;
            }
            int numCoeffs = 0;
            IntPtr unit_buffer_ptr = IntPtr.Zero;
            IntPtr cf_coeffName_ptr = IntPtr.Zero;
            // "tref" selects which temperature's coefficients the next read returns, so it must
            // come first.
            MelvirenCurveFit.SetConstitutiveFunctionData_(MatID, GetConstFuncName(), "tref", realRefTemperature);
            // The engine returns numCoeffs, a pointer to an array of name string pointers, and a
            // pointer to numCoeffs doubles. Marshal.Copy moves both into managed arrays before
            // use.
            MelvirenCurveFit.GetConstitutiveFunctionData_(MatID, GetConstFuncName(), out cf_coeffName_ptr, out unit_buffer_ptr, ref numCoeffs);
            IntPtr[] CF_coeffName_coll = new IntPtr[numCoeffs];
            Marshal.Copy(cf_coeffName_ptr, CF_coeffName_coll, 0, numCoeffs);
            string[] names = new string[numCoeffs];
            for (int i = 0; i < numCoeffs; ++i)
            {
                names[i] = Marshal.PtrToStringAnsi(CF_coeffName_coll[i]);
            }
            double[] unit_buffer = new double[numCoeffs];
            Marshal.Copy(unit_buffer_ptr, unit_buffer, 0, numCoeffs);

            // Uses the raw temperature, not the 0.0 mapping, so the filter matches how the row was
            // stored.
            string queryString = "Temperature : " + refTemperature;

            // Filter the temperature
            ITabularData FilterSheetData = (curveFitTabularData as IFilterTabularData).FilterSheet(curveFitSheetInfo, queryString);

            // get SheetInfoData from the filter table data
            ISheetInfo curveFitSheetInfoData = TabularDataHelper.GetSheetInfo(FilterSheetData, string.Empty, null);
            if (curveFitSheetInfoData == null)
                return;
            IVariableDataIter seedData = TabularDataHelper.GetVariableDataIter(FilterSheetData, curveFitSheetInfoData, "Seed Value", null);
            IVariable calcValueData = TabularDataHelper.GetVariable(FilterSheetData as ITabularDataWrite, curveFitSheetInfoData, "Calculated Value", null);
            IVariable calcUnitData = TabularDataHelper.GetVariable(FilterSheetData as ITabularDataWrite, curveFitSheetInfoData, "Calculated Unit", null);
            int seedValCoeffCount = 0;
            // For Chaboche, the engine's last value is written to row 0 and the rest shift down
            // one row. With numCoeffs 3 and engine values [b, c, a], rows 0 to 2 get a, b, c, and
            // after the decrement the residual lands at row 3.
            if (CurveFitManager.IsChabocheKinematicHardening(curveFitSheetInfo))
            {
                // yield stress is handled differently so move it
                calcValueData.SetDoubleData((uint)seedValCoeffCount, unit_buffer[numCoeffs - 1]);
                calcUnitData.SetStringData((uint)seedValCoeffCount, CoeffUnits[numCoeffs - 1]);
                ++seedValCoeffCount;
                --numCoeffs;
            }
            for (int i = 0; i < numCoeffs; ++i)
            {
                calcValueData.SetDoubleData((uint)(i + seedValCoeffCount), unit_buffer[i]);
                calcUnitData.SetStringData((uint)(i + seedValCoeffCount), CoeffUnits[i]);
            }
            double resid = 0;
            // Asked only after the solve for this temperature, so the residual belongs to the
            // coefficients just written.
            GetResidual(GetConstFuncName(), ref resid);
            // Looks up the same "Calculated Value" column again. Index seedValCoeffCount +
            // numCoeffs is always the total coefficient count, one past the last coefficient.
            IVariable temper = TabularDataHelper.GetVariable(FilterSheetData as ITabularDataWrite, curveFitSheetInfoData, "Calculated Value", null);
            if (temper != null)
                temper.SetDoubleData((uint)seedValCoeffCount + (uint)numCoeffs, resid);
        }

        /// <summary>
        /// Rebuilds a model from known coefficients without experimental data and samples 100
        /// evenly spaced points. Each result goes into the matching chart table at the same index.
        /// Chart tables whose type is not listed for the model are left untouched.
        /// </summary>
        protected void CalculateFittedDataWithoutExpData(string[] coeffNames, double[] coeffVals, int coeffCount,
          IMaterialProperty chartableProperty, Quantity temperature, string unitSystem, double minXRange, double maxXRange,
          double minYRange, double maxYRange)
        {
            MelvirenCurveFit.ConstructConstitutiveModel_(MatID);
            // Prony counts include one leading g0 entry when odd. For example, 7 coefficients give
            // (7 - 1) / 2 = 3 terms and 6 give 3.
            if (_type == CoeffType.PronyShear || _type == CoeffType.PronyVolumetric)
            {
                if (coeffCount % 2 == 0)
                {
                    SetAttributeValues(coeffCount / 2);
                }
                else
                {
                    SetAttributeValues((coeffCount - 1) / 2);
                }
            }
            else
                SetAttributeValues();
            // Stress and modulus are charted in the system's Pressure unit, strain as unitless,
            // and time in the system's Time unit.
            string stressUnits = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, "Pressure");
            string strainUnits = "";
            string temperatureUnits = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, "Temperature");
            string timeUnits = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, "Time");
            switch (_type)
            {
                case CoeffType.Mooney2:
                case CoeffType.Mooney3:
                case CoeffType.Mooney5:
                case CoeffType.Mooney9:
                case CoeffType.NeoHookean1:
                case CoeffType.Polynomial:
                case CoeffType.Polynomial2:
                case CoeffType.Polynomial3:
                case CoeffType.Yeoh1:
                case CoeffType.Yeoh2:
                case CoeffType.Yeoh3:
                case CoeffType.Ogden1:
                case CoeffType.Ogden2:
                case CoeffType.Ogden3:
                case CoeffType.ArrudaBoyce:
                case CoeffType.Gent:
                case CoeffType.BlatzKo:
                    MelvirenCurveFit.SetConstitutiveFunctionDataSet_(MatID, MelvirenCurveFitImpl.HYPER, coeffNames, coeffVals, coeffCount);
                    // Used as a set: only chart tables typed unia, biax or shea are filled, and
                    // each type name is also the engine mode requested for that table.
                    Dictionary<string, string> userNames = new Dictionary<string, string>();
                    userNames.Add("unia", "unia");
                    userNames.Add("biax", "biax");
                    userNames.Add("shea", "shea");
                    for (int j = 0; j < chartableProperty.MaterialPropertyDatas.Count; ++j)
                    {
                        IVariableTable materialPropertyData = chartableProperty.MaterialPropertyDatas.Get(j);
                        if (userNames.ContainsKey(materialPropertyData.TypeName))
                        {
                            IDataVariable tempVar = materialPropertyData.GetVariableByType("Temperature");
                            IDataVariable strainVar = materialPropertyData.GetVariableByType("Strain");
                            IDataVariable stressVar = materialPropertyData.GetVariableByType("Stress");
                            strainVar.DefaultUnits = strainUnits;
                            stressVar.DefaultUnits = stressUnits;
                            double curveX = 0.0;
                            double curveY = 0.0;
                            double maxX = maxXRange;
                            double minX = minXRange;
                            double maxY = maxYRange;
                            double minY = minYRange;
                            bool valid = true;
                            // setting the number of points a fit is calculated and plotted at

                            int numOfPoints = 100;
                            for (int index = 0; index < numOfPoints; ++index)
                            {
                                // x runs from minX in steps of (maxX - minX) / 100, so with minX 0
                                // and maxX 2 the points are 0, 0.02, … 1.98, and maxX itself is
                                // never sampled.
                                curveX = minX + ((maxX - minX) * index) / numOfPoints;
                                MelvirenCurveFit.GetFittedDataPoint_(MatID, MelvirenCurveFitImpl.HYPER, materialPropertyData.TypeName, new[] { "strain" }, new[] { curveX }, 1, ref curveY);
                                // A non-finite or out-of-range point is skipped, and the chart
                                // slot with that index is left as it was.
                                if (double.IsInfinity(curveY) || double.IsNaN(curveY) || double.IsInfinity(curveX) || double.IsNaN(curveX))
                                    continue;
                                if (curveY > maxY || curveY < minY)
                                    continue;
                                if (valid)
                                {
                                    if (tempVar != null && temperature != null)
                                    {
                                        SetVariableValue(tempVar, temperature.Value, temperature.Unit, index);
                                    }
                                    SetVariableValue(strainVar, curveX, strainUnits, index);
                                    SetVariableValue(stressVar, curveY, stressUnits, index);
                                }

                            }
                        }
                    }
                    break;
                case CoeffType.PronyShear:
                case CoeffType.PronyVolumetric:
                case CoeffType.ShiftTN:
                case CoeffType.ShiftWLF:
                    MelvirenCurveFit.SetConstitutiveFunctionDataSet_(MatID, PRONY_COMBINED, coeffNames, coeffVals, coeffCount);
                    for (int j = 0; j < chartableProperty.MaterialPropertyDatas.Count; ++j)
                    {
                        IVariableTable materialPropertyData = chartableProperty.MaterialPropertyDatas.Get(j);
                        IDataVariable sigVariable = null;
                        string sigVariableName = string.Empty;
                        // Viscoelastic chart tables are recognized by the sdec or bdec prefix,
                        // which is also the mode requested from the engine. Any other table is
                        // skipped.
                        if (materialPropertyData.TypeName.StartsWith("sdec"))
                        {
                            sigVariable = materialPropertyData.GetVariableByType("Shear Modulus");
                            sigVariableName = "sdec";
                        }
                        else if (materialPropertyData.TypeName.StartsWith("bdec"))
                        {
                            sigVariable = materialPropertyData.GetVariableByType("Bulk Modulus");
                            sigVariableName = "bdec";
                        }
                        else
                        {
                            continue;
                        }

                        IDataVariable tempVar = materialPropertyData.GetVariableByType("Temperature");

                        IDataVariable timeVar = materialPropertyData.GetVariableByType("Time");
                        timeVar.DefaultUnits = timeUnits;
                        sigVariable.DefaultUnits = stressUnits;
                        double curveX = 0.0;
                        double curveY = 0.0;
                        double maxX = maxXRange;
                        double minX = Math.Max(0.0,minXRange);
                        double maxY = maxYRange;
                        double minY = minYRange;
                        bool valid = true;
                        // setting the number of points a fit is calculated and plotted at

                        int numOfPoints = 100;
                        for (int index = 0; index < numOfPoints; ++index)
                        {
                            // no negative time
                            curveX = minX + ((maxX - minX) * index) / numOfPoints;
                            if (curveX < 0.0)
                                continue;
                            MelvirenCurveFit.GetFittedDataPoint_(MatID, PRONY_COMBINED, sigVariableName, new[] { "time" }, new[] { curveX }, 1, ref curveY);
                            if (double.IsInfinity(curveY) || double.IsNaN(curveY) || double.IsInfinity(curveX) || double.IsNaN(curveX))
                                continue;
                            if (curveY > maxY || curveY < minY)
                                continue;
                            if (valid)
                            {
                                if (tempVar != null && temperature != null)
                                {
                                    SetVariableValue(tempVar, temperature.Value, temperature.Unit, index);
                                }
                                SetVariableValue(timeVar, curveX, timeUnits, index);
                                SetVariableValue(sigVariable, curveY, stressUnits, index);
                            }
                        }
                    }
                    break;

            }
            return;
        }

        /// <summary>
        /// Charts Chaboche stress against plastic strain at the strain values of matching
        /// experimental curves. The term count comes from the chart's "Number of Kinematic Models"
        /// option, and Convert.ToInt32 throws FormatException on non-numeric text.
        /// </summary>
        protected void CalculateFittedDataForChaboche(string[] coeffNames, double[] coeffVals, int coeffCount,
          IMaterialProperty chartableProperty, Quantity temperature, string unitSystem, double minXRange, double maxXRange,
          double minYRange, double maxYRange)
        {
            MelvirenCurveFit.ConstructConstitutiveModel_(MatID);
            string backstresses = chartableProperty.GetQualifierActiveOptionByName("Number of Kinematic Models");
            SetAttributeValues(Convert.ToInt32(backstresses));
            string stressUnits = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, "Pressure");
            string strainUnits = "";
            string temperatureUnits = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, "Temperature");
            switch (_type)
            {
                case CoeffType.Chaboche:
                    MelvirenCurveFit.SetConstitutiveFunctionDataSet_(MatID, MelvirenCurveFitImpl.COMBINED_PLASTICITY, coeffNames, coeffVals, coeffCount);
                    // The coefficients must be 2 × terms + 1, so 2 terms need 5 values. Otherwise
                    // the data is set but nothing is charted.
                    if (coeffCount != 2 * Convert.ToInt32(backstresses) + 1)
                    {
                        return;
                    }
                    // Collects every plastic-strain curve, split by Temperature, whose temperature
                    // equals the requested one, or where both are undefined. The comparison is on
                    // raw values, with the datum read in the system's Temperature unit.
                    List<ISortedVariableTable> experimentalPlasticStrainCurve = new List<ISortedVariableTable>();
                    foreach (IMaterialPropertyData propData in chartableProperty.MaterialPropertyDatas)
                    {
                        if (propData.TypeName.StartsWith("Uniaxial Plastic Strain Test Data"))
                        {
                            ISortedVariableTable sortedPlasticStrainCurveData = propData.GetSortedRowSet("Temperature");
                            if (sortedPlasticStrainCurveData.UniqueSet.Count > 0)
                            {
                                foreach (ISortedVariableTable temperatureCurveData in sortedPlasticStrainCurveData.UniqueSet)
                                {
                                    IDatum temperatureData = temperatureCurveData.GetDatum(0, "Temperature", temperatureUnits);
                                    if ((temperatureData.Value == temperature.Value) || (Util.IsUndefinedValue(temperatureData.Value) && Util.IsUndefinedValue(temperature.Value)))
                                    {
                                        experimentalPlasticStrainCurve.Add(temperatureCurveData);
                                    }
                                }
                            }
                        }
                    }
                    int index = 0;
                    // The k-th chart table starting with "cplas" is paired with the k-th matched
                    // experimental curve. Once the curves run out, the method returns.
                    for (int j = 0; j < chartableProperty.MaterialPropertyDatas.Count; ++j)
                    {
                        IVariableTable simulatedCurveData = chartableProperty.MaterialPropertyDatas.Get(j);
                        if (simulatedCurveData.TypeName.StartsWith("cplas"))
                        {
                            if (experimentalPlasticStrainCurve.Count == index)
                            {
                                return;
                            }
                            IDataVariable tempVariable = simulatedCurveData.GetVariableByType("Temperature");
                            IDataVariable plasticStrainVariable = simulatedCurveData.GetVariableByType("Plastic Strain");
                            IDataVariable stressVariable = simulatedCurveData.GetVariableByType("Stress");
                            plasticStrainVariable.DefaultUnits = strainUnits;
                            stressVariable.DefaultUnits = stressUnits;
                            double curveX = 0.0;
                            double curveY = 0.0;
                            double maxY = maxYRange;
                            double minY = minYRange;
                            bool valid = true;
                            ISortedVariableTable expCurve = experimentalPlasticStrainCurve[index];
                            int rows = expCurve.Count;
                            IntPtr hysteresis = IntPtr.Zero;
                            for (int i = 0; i < rows; ++i)
                            {
                                curveX = expCurve.GetDatum(i, "Plastic Strain", strainUnits).Value;
                                // The same hysteresis handle is passed by reference through every
                                // call for this curve. The flag is 0 for each row except the last,
                                // which passes 1.
                                int hysteresisInt = (i != rows - 1) ? 0 : 1;
                                MelvirenCurveFit.GetFittedDataPointWHis_(MatID, MelvirenCurveFitImpl.COMBINED_PLASTICITY, "unia", new[] { "Strain" }, new[] { curveX }, 1, ref hysteresis, hysteresisInt, ref curveY);
                                if (double.IsInfinity(curveY) || double.IsNaN(curveY) || double.IsInfinity(curveX) || double.IsNaN(curveX))
                                    continue;
                                if (curveY > maxY || curveY < minY)
                                    continue;
                                if (valid)
                                {
                                    if (tempVariable != null && temperature != null)
                                    {
                                        SetVariableValue(tempVariable, temperature.Value, temperature.Unit, i);
                                    }
                                    SetVariableValue(plasticStrainVariable, curveX, strainUnits, i);
                                    SetVariableValue(stressVariable, curveY, stressUnits, i);
                                }
                            }
                            ++index;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Overwrites the datum at index when it exists. Otherwise it appends, which puts the value
        /// at index only when index equals the current count.
        /// </summary>
        protected void SetVariableValue(IDataVariable variable, double value, string unit, int index)
        {
            if (index < variable.DatumColl.Count)
            {
                variable.SetDatum((uint)index, value, unit, false);
            }
            else
            {
                IDatum datum = variable.DatumColl.AddNew();
                datum.SetValue(value, unit);
            }
        }

        /// <summary>
        /// Creates a named attribute or updates an existing one, so a list never holds two entries
        /// with the same name. A new entry also gets an 8-byte and a 4-byte block from
        /// AllocCoTaskMem, so every attribute carries string, double and int slots, and
        /// FreeAttributes must release both blocks.
        /// </summary>
        protected void SetAttributeValue(List<MAT_CFAttribute> attributes, string name, string value)
        {
            if (attributes == null)
            {
                attributes = new List<MAT_CFAttribute>();
            }
            bool found = false;
            MAT_CFAttribute attr = new MAT_CFAttribute();
            foreach (MAT_CFAttribute iter in attributes)
            {
                if (iter.m_pName == name)
                {
                    attr = iter;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                attr = new MAT_CFAttribute();
                attr.m_pName = name;
                attr.m_sValue = value;
                attr.m_dValue = Marshal.AllocCoTaskMem(8);
                Marshal.StructureToPtr(0, attr.m_dValue, false);
                attr.m_iValue = Marshal.AllocCoTaskMem(4);
                Marshal.StructureToPtr(0, attr.m_iValue, false);
                attributes.Add(attr);
            }
            else
            {
                attr.m_sValue = value;
            }
        }

        /// <summary>
        /// For an existing name, writes the new int into its existing 4-byte block rather than
        /// allocating again. This is how the second "normalizedstress" call changes the value
        /// already sent in genParamOptions.
        /// </summary>
        protected void SetAttributeValue(List<MAT_CFAttribute> attributes, string name, int value)
        {
            if (attributes == null)
            {
                attributes = new List<MAT_CFAttribute>();
            }
            bool found = false;

            MAT_CFAttribute attr = new MAT_CFAttribute();
            foreach (MAT_CFAttribute iter in attributes)
            {
                if (iter.m_pName == name)
                {
                    attr = iter;
                    found = true;
                    Marshal.StructureToPtr(value, attr.m_iValue, false);
                    break;
                }
            }
            if (!found)
            {
                attr = new MAT_CFAttribute();
                attr.m_pName = name;
                attr.m_iValue = Marshal.AllocCoTaskMem(4);
                Marshal.StructureToPtr(value, attr.m_iValue, false);
                attr.m_dValue = Marshal.AllocCoTaskMem(8);
                Marshal.StructureToPtr(0, attr.m_dValue, false);
                attr.m_sValue = string.Empty;
                attributes.Add(attr);
            }
        }

        /// <summary>
        /// Same pattern as the int overload: an existing name gets its 8-byte block overwritten
        /// with the double, and a new name gets both blocks allocated and an empty string value.
        /// </summary>
        protected void SetAttributeValue(List<MAT_CFAttribute> attributes, string name, double value)
        {
            if (attributes == null)
            {
                attributes = new List<MAT_CFAttribute>();
            }
            bool found = false;
            MAT_CFAttribute attr = new MAT_CFAttribute();
            foreach (MAT_CFAttribute iter in attributes)
            {
                if (iter.m_pName == name)
                {
                    attr = iter;
                    found = true;
                    Marshal.StructureToPtr(value, attr.m_dValue, false);
                    break;
                }
            }
            if (!found)
            {
                attr = new MAT_CFAttribute();
                attr.m_pName = name;
                attr.m_dValue = Marshal.AllocCoTaskMem(8);
                Marshal.StructureToPtr(value, attr.m_dValue, false);
                attr.m_sValue = string.Empty;
                attr.m_iValue = Marshal.AllocCoTaskMem(4);
                Marshal.StructureToPtr(0, attr.m_iValue, false);
                attributes.Add(attr);
            }
        }

        /// <summary>
        /// Releases both unmanaged blocks of each attribute, then clears the list, so freeing the
        /// same list again releases nothing twice.
        /// </summary>
        protected void FreeAttributes(List<MAT_CFAttribute> attributes)
        {
            if (attributes != null)
            {
                foreach (MAT_CFAttribute value in attributes)
                {
                    Marshal.FreeCoTaskMem(value.m_iValue);
                    Marshal.FreeCoTaskMem(value.m_dValue);
                }
                attributes.Clear();
            }
        }
    }
}
