/*
 * Keeps Prony series data at the row count set by its Number of Terms qualifier and rebuilds the
 * curve fit when rows change. Under a container write lock, Execute pins every variable's entry
 * limits to that count. It pads short Temperature-sorted row sets by copying their first row, or
 * removes surplus rows, then calls ResetCurveFit with the lock suspended. ResetCurveFit,
 * serialized on ClassLock, replaces the fitting and attaches the material's data for each
 * dependent type the fitter reports.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataResponder.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataResponder.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melviren.ComponentSystem;
using Util = Melmedex.EngineeringData.Commands.Util;

namespace Melmedex.EngineeringData.PronyDataResponder
{
    [SupportedQualifier(name: "Number of Terms")]
    [SupportedData(type: "Prony")]
    public class PronyDataResponder : IPropertyDataResponder
    {
        /// <summary>
        /// Static lock shared by every caller of ResetCurveFit, so curve-fit rebuilds from
        /// different threads run one at a time.
        /// </summary>
        public static readonly object ClassLock = new object();

		public void Execute(IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            bool hasMismatch = false;

            using (LockingHelper.ContainerWriteLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                string strPronySeriesTerms = propData.GetQualifierActiveOptionByName(name: "Number of Terms"); // Range:[1-100]
                // int.Parse throws on text that is not an integer, before any change is made;
                // values outside 1 to 100 skip the resize, and hasMismatch stays false.
                int numTerms = int.Parse(strPronySeriesTerms);
                if (numTerms > 0 && numTerms <= 100)
                {
                    propData.PrimaryIndependent.MinEntries = numTerms;
                    propData.PrimaryIndependent.MaxEntries = numTerms;
                    foreach (Variable var in propData.Dependents)
                    {
                        var.MinEntries = numTerms;
                        var.MaxEntries = numTerms;
                    }
                    ISortedVariableTable sortedVarTable1 = propData.GetSortedRowSet(independentVar: "Temperature");
                    foreach (ISortedVariableTable sortedVarTable2 in sortedVarTable1.UniqueSet)
                    {
                        // A single set whose count differs is enough to mark a mismatch, for
                        // example sets of 3 and 2 rows when numTerms is 3.
                        if (sortedVarTable2.Count != numTerms)
                        {
                            hasMismatch = true;
                            break;
                        }
                    }
                    if (hasMismatch)
                    {
                        foreach (ISortedVariableTable sortedVarTable2 in sortedVarTable1.UniqueSet)
                        {
                            var rowCount = sortedVarTable2.Count;
                            if (rowCount < numTerms)
                            {
                                // Row 0 of the short set is the template for every added row.
                                var baseRow = sortedVarTable2.GetRow(0);
                                for (int rowIndex = rowCount; rowIndex < numTerms; ++rowIndex)
                                {
                                    var newRow = new DatumCollClass();
                                    int varIndex = 0;
                                    foreach (IDatum baseDatum in baseRow)
                                    {
                                        // Variables are read by position, so the template's datums
                                        // must be in the same order as propData.Variables.
                                        IDataVariable dataVariable = propData.Variables.Get(varIndex++);
                                        IDatum datum = newRow.AddNew();
                                        // Temperature is copied from the template, Index i counts
                                        // on from the existing rows (3 and 4 when padding 2 rows
                                        // to 4), and any other variable gets the constant below in
                                        // the template's unit.
                                        if (dataVariable.TypeName == "Temperature")
                                            datum.SetValue(baseDatum.Value, baseDatum.Unit);
                                        else if (dataVariable.TypeName == "Index i")
                                            datum.SetValue(rowIndex + 1, "");
                                        else
                                            datum.SetValue(7.888609052210118e-31, baseDatum.Unit);
                                    }
                                    propData.AddRow(newRow);
                                }
                            }
                            else if (rowCount > numTerms)
                            {
                                // Each pass removes removeSpan + 1 rows, that is rowCount -
                                // numTerms rows, ending at index.
                                var removeSpan = rowCount - numTerms - 1;
                                var setCount = sortedVarTable1.UniqueSet.Count;
                                // The arithmetic treats every set as holding this set's rowCount
                                // rows stored back to back, and works from the last set to the
                                // first.
                                var lastRow = setCount * rowCount - 1;
                                // Trace with 2 sets of 5 rows and numTerms 3: removeSpan is 1 and
                                // lastRow is 9. Rows 8 to 9 go, then lastRow becomes 4 and rows 3
                                // to 4 go, then lastRow -1 ends the loop, leaving original rows 0
                                // to 2 and 5 to 7.
                                for (var index = lastRow; index >= numTerms; index = lastRow)
                                {
                                    var firstRemovedRow = (uint)(index - removeSpan);
                                    var lastRemovedRow = (uint)index;
                                    propData.RemoveRows(firstRemovedRow, lastRemovedRow, true);
                                    --setCount;
                                    lastRow = setCount * rowCount - 1;
                                }
                                // After one removal pass the walk over sets stops, since that pass
                                // already spanned every set.
                                break;
                            }
                        }
                    }
                }
                // Only a change in rows triggers the curve-fit rebuild; a matching count leaves
                // the fitting untouched.
                if (hasMismatch)
                {
                    using (LockHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                    {
                        ResetCurveFit(drPropertyData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns without change for a null reference or one with no fitting. Otherwise the old
        /// fitting is deleted and a new one created first, so a missing fitter or a CanFitData
        /// refusal leaves the new fitting without test data.
        /// </summary>
        internal static void ResetCurveFit(DataReference drPropertyData)
        {
            lock (ClassLock)
            {
                if (drPropertyData == null)
                    return;
                DataReference dataReference1 = GetCurveFitQuery.InvokeAndWait(drPropertyData);
                if (dataReference1 == null)
                    return;
                IMaterialPropertyData materialPropertyData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                DeleteCurveFitting.InvokeAndWait(dataReference1);
                // The new fitting is named after the data's Name and DefinitionMethod.
                DataReference fitting = CreateCurveFitting.InvokeAndWait(CurrentContext.AsCommandContext, drPropertyData, materialPropertyData.Name, materialPropertyData.DefinitionMethod);
                CurveFitRegistry registeredCurveFitter = CurveFitManager.Instance.GetRegisteredCurveFitter(drPropertyData);
                if (registeredCurveFitter == null)
                    return;
                ICurveFit curveFit = registeredCurveFitter.Option.CurveFit;
                DataReference ownerProperty = Util.GetOwnerProperty(CurrentContext.AsQueryContext, drPropertyData.Container, materialPropertyData.ID);
                IMaterialProperty materialProperty = CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>(ownerProperty);
                DataReference ownerMaterial = Util.GetOwnerMaterial(CurrentContext.AsQueryContext, drPropertyData.Container, materialProperty.ID);
                if (!curveFit.CanFitData(CurrentContext.AsCommandContext, ownerProperty, drPropertyData, out IListCpp dependent, out IListCpp independent, out IListCpp dependentTypes, out bool _))
                    return;
                List<DataReference> dataReferenceList = new List<DataReference>();
                // Each dependent entry is a property type name; the material's data for that type
                // is gathered as test data, and types the material lacks are skipped.
                foreach (object obj in dependent)
                {
                    string type = (string)obj;
                    CurveFitDataObject curveFitDataObject1 = CurrentContext.AsCommandContext.Project.TryBind<CurveFitDataObject>(fitting);
                    if (curveFitDataObject1 != null)
                    {
                        IMaterial m = CurrentContext.AsCommandContext.Project.TryBind<IMaterial>(ownerMaterial);
                        if (m != null)
                        {
                            IMaterialProperty propertyByType = m.GetPropertyByType(type);
                            if (propertyByType != null)
                            {
                                DataReference dataReference2 = propertyByType.GetPropertyDataReference();
                                if (dataReference2 != null)
                                    dataReferenceList.Add(dataReference2);
                            }
                        }
                    }
                }
                foreach (DataReference testData in dataReferenceList)
                    AddCurveFittingTestData.InvokeAndWait(CurrentContext.AsCommandContext, fitting, testData);
            }
        }
    }
}
