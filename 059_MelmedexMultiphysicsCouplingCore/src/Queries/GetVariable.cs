/*
 * Looks up a coupling variable on a region by name, searching the region's input variables first
 * and then its output variables. A variable whose internal name equals Name is returned at once;
 * variables whose display text equals Name are collected from both lists as a fallback. One
 * display-name match is returned as is. Several are accepted only when each shares the first one's
 * internal name and physical type; otherwise an ArgumentException is thrown.
 */
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    ///<summary>
    /// Returns the variable of a given name from a region.
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "SystemCouplingRegion", "GetVariable")]
    [Query("GetVariable", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class GetVariable : IQuery
    {
        /// <summary>
        ///  System coupling region .
        /// </summary>
        [Parameter]
        public DataReference Region;

        /// <summary>
        ///  The internal name or display name of the system coupling variable.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        ///  The system coupling variable that matches the specified name.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Variable;

        public void Execute(IQueryContext context)
        {
            SystemCouplingRegion systemCouplingRegion = QueryHelper.GetDataObjectFromReference<SystemCouplingRegion>(context, Region);
            DataReference resultReference = null;
            // The read lock on the region's container is held for the whole lookup and released
            // when the using block ends, including when the exception below is thrown.
            using (IDisposable readLock = ((IReadLockContainer)context).ContainerReadLock(this.Region.Container))
            {
                IEnumerable<DataReference> variableReferencesFromNames = QueryHelper.GetVariableReferencesFromNames(systemCouplingRegion, systemCouplingRegion.InputVariableNames);
                List<DataReference> displayNameMatchingVariables;
                DataReference matchingVariable = GetMatchingVariable(context, variableReferencesFromNames, out displayNameMatchingVariables);
                // Output variables are scanned only when no input variable matched by internal
                // name. Their display-name matches are appended after the input ones, so input
                // matches come first in the list.
                if (matchingVariable == null)
                {
                    variableReferencesFromNames = QueryHelper.GetVariableReferencesFromNames(systemCouplingRegion, systemCouplingRegion.OutputVariableNames);
                    List<DataReference> references;
                    matchingVariable = GetMatchingVariable(context, variableReferencesFromNames, out references);
                    displayNameMatchingVariables.AddRange(references);
                }
                if (matchingVariable != null)
                {
                    resultReference = matchingVariable;
                }
                else
                {
                    // With exactly one display-name match, that variable is returned. With none,
                    // resultReference stays null.
                    if (displayNameMatchingVariables.Count == 1)
                    {
                        resultReference = displayNameMatchingVariables[0];
                    }
                    else if (displayNameMatchingVariables.Count > 1)
                    {
                        // Every later match is compared against the first one. For example, an
                        // input and an output variable with the same internal name and physical
                        // type pass, and the first is returned. Any difference in either field
                        // throws.
                        SystemCouplingVariable refVariable = context.Project.TryBind<SystemCouplingVariable>(displayNameMatchingVariables[0]);
                        for (int i = 1; i < displayNameMatchingVariables.Count; i++)
                        {
                            SystemCouplingVariable comparingVariable = context.Project.TryBind<SystemCouplingVariable>(displayNameMatchingVariables[i]);
                            if (refVariable.InternalName != comparingVariable.InternalName || refVariable.PhysicalType != comparingVariable.PhysicalType)
                            {
                                throw new ArgumentException(Message.Format("Found multiple variables with same display name. Please use internal name to get appropriate variable"));
                            }
                        }
                        resultReference = displayNameMatchingVariables[0];
                    }
                }
                // resultReference is still null here when neither name matched any valid variable.
                Output.SetIfNotNull(this.Variable, resultReference);
            }
        }

        /// <summary>
        /// Skips variables that Utilities.IsValidCouplingVariable rejects and returns the first
        /// valid one whose internal name equals Name, or null if none does. Valid variables whose
        /// display text equals Name are gathered in scan order into the out list.
        /// </summary>
        private DataReference GetMatchingVariable(IQueryContext context, IEnumerable<DataReference> variableReferences, out List<DataReference> displayNameMatchingVariables)
        {
            DataReference result = null;
            displayNameMatchingVariables = new List<DataReference>();

            foreach (DataReference variableReference in variableReferences)
            {
                SystemCouplingVariable systemVariable = context.Project.TryBind<SystemCouplingVariable>(variableReference);
                if (Utilities.IsValidCouplingVariable(systemVariable))
                {
                    if (this.Name == systemVariable.InternalName)
                    {
                        result = variableReference;
                        // Stops the scan, so display-name matches after this variable are never
                        // collected. The caller ignores the list once an internal-name match
                        // exists.
                        break;
                    }
                    if (this.Name == systemVariable.DisplayText)
                    {
                        displayNameMatchingVariables.Add(variableReference);
                    }
                }
            }

            return result;
        }
    }
}
