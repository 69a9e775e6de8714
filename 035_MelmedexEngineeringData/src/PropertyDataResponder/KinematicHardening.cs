/*
 * Matches the variable count of Chaboche kinematic hardening data to its Number of Kinematic
 * Models qualifier and rebuilds the curve fit after any change. After two leading variables, each
 * model owns a pair: Material Constant C and Material Constant γ. Execute adds or deletes pairs at
 * the end, running each command with the lock suspended, then calls ResetCurveFit.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataResponder.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataResponder.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melviren.ComponentSystem;
using Util = Melmedex.EngineeringData.Commands.Util;

namespace Melmedex.EngineeringData.PropertyDataResponder
{
    [SupportedData(type: "Kinematic Hardening")]
    [SupportedQualifier(name: "Number of Kinematic Models")]
    [SupportedQualifier(name: "Definition", filter: "Chaboche")]
    public class KinematicHardening : IPropertyDataResponder
    {
		public void Execute(Melmedex.Core.Commands.IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            using (LockingHelper.ContainerReadLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                string kinChabStressTerms = propData.GetQualifierActiveOptionByName(name: "Number of Kinematic Models"); // Range: [1:5]
                // int.Parse throws on text that is not an integer, before any variable changes.
                int requestedModels = int.Parse(kinChabStressTerms);
                // Two variables are not model constants and each model adds two, so 6 variables
                // give (6 - 2) / 2 = 2 models; integer division drops an odd leftover.
                int currentModels = (propData.Variables.Count - 2) / 2;
                if (requestedModels != currentModels)
                {
                    if (currentModels < requestedModels)
                    {
                        using (LockingHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                        {
                            // One C and γ pair is appended for each missing model, in that order;
                            // going from 1 to 3 models adds 2 pairs.
                            for (int index = currentModels; index < requestedModels; ++index)
                            { 
                                CreatePropertyDataVariable.InvokeAndWait(cmdContext, drPropertyData, "Material Constant C");
                                CreatePropertyDataVariable.InvokeAndWait(cmdContext, drPropertyData, "Material Constant γ");
                            }
                        }
                    }
                    else
                    {
                        // Indices are zero-based: lastIndex is the final γ of the current models,
                        // and keepIndex is the final γ that survives.
                        int lastIndex = currentModels * 2 + 1;
                        int keepIndex = requestedModels * 2 + 1;
                        for (int index = lastIndex; index > keepIndex; --index)
                        {
                            IDataVariable lastVariable = propData.Variables.Get(index);
                            DataReference drVariableDataReference1 = lastVariable.GetVariableDataReference();
                            // This extra decrement, together with the loop's own, moves two
                            // variables per pass; going from 3 models to 1 deletes indices 7 and
                            // 6, then 5 and 4, leaving 0 to 3.
                            int prevIndex = --index;
                            IDataVariable prevVariable = propData.Variables.Get(prevIndex);
                            // Both references are read before either delete runs, so removing the
                            // higher variable can't shift the one looked up at the lower index.
                            DataReference drVariableDataReference2 = prevVariable.GetVariableDataReference();
                            using (LockingHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                            {
                                DeletePropertyDataVariable.InvokeAndWait(cmdContext, drVariableDataReference1);
                                DeletePropertyDataVariable.InvokeAndWait(cmdContext, drVariableDataReference2);
                            }
                        }
                    }
                    // Runs after adding or deleting; an equal count skips both this and any
                    // variable change.
                    using (LockingHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                    {
                        ResetCurveFit(drPropertyData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns without change for a null reference or one with no fitting. Otherwise the old
        /// fitting is deleted and a new one made before the registered fitter is checked, so a
        /// missing fitter or a CanFitData refusal leaves the new fitting without test data.
        /// </summary>
        internal static void ResetCurveFit(DataReference drPropertyData)
        {
            if (drPropertyData == null)
                return;
            DataReference dataReference1 = GetCurveFitQuery.InvokeAndWait(drPropertyData);
            if (dataReference1 == null)
                return;
            DeleteCurveFitting.InvokeAndWait(dataReference1);
            // The name and definition method are fixed text here rather than read from the data.
            DataReference fitting = CreateCurveFitting.InvokeAndWait(CurrentContext.AsCommandContext, drPropertyData, "Kinematic Hardening", "Chaboche");
            CurveFitRegistry registeredCurveFitter = CurveFitManager.Instance.GetRegisteredCurveFitter(drPropertyData);
            if (registeredCurveFitter == null)
                return;
            ICurveFit curveFit = registeredCurveFitter.Option.CurveFit;
            IMaterialPropertyData materialPropertyData = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
            DataReference ownerProperty = Util.GetOwnerProperty(CurrentContext.AsQueryContext, drPropertyData.Container, materialPropertyData.ID);
            IMaterialProperty materialProperty = CurrentContext.AsQueryContext.Project.TryBind<IMaterialProperty>(ownerProperty);
            DataReference ownerMaterial = Util.GetOwnerMaterial(CurrentContext.AsQueryContext, drPropertyData.Container, materialProperty.ID);
            if (!curveFit.CanFitData(CurrentContext.AsCommandContext, ownerProperty, drPropertyData, out IListCpp dependent, out IListCpp independent, out IListCpp dependentTypes, out bool _))
                return;
            List<DataReference> dataReferenceList = new List<DataReference>();
            // Each dependent entry is a property type name; the material's data of that type is
            // gathered, and types the material lacks or data that is missing are skipped.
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
