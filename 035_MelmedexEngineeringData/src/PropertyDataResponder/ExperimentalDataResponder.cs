/*
 * Adds or removes the Lateral Strain variable of test data to match its Has Lateral Strain
 * qualifier. Under a container read lock, it reads the qualifier and looks up the variable; the
 * create or delete command runs with the lock suspended. Subclasses only declare the data types
 * they apply to.
 */
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataResponder.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataResponder.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Commands;

namespace Melmedex.EngineeringData.PropertyDataResponder
{
    public class ExperimentalDataResponder : IPropertyDataResponder
    {
        public void Execute(Melmedex.Core.Commands.IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            using (LockHelper.ContainerReadLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);
                string hasLateralStrain = propData.GetQualifierActiveOptionByName("Has Lateral Strain");
                IDataVariable latStrainVar = propData.Variables.GetByType("Lateral Strain");
                // Only the exact text Yes keeps the variable; any other option, or none, leads to
                // removal.
                if (hasLateralStrain == "Yes")
                {
                    if (latStrainVar == null)
                    {
                        using (LockHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                        {
                            CreatePropertyDataVariable.InvokeAndWait(cmdContext, drPropertyData, "Lateral Strain");
                        }
                    }
                    // With Yes the call ends here, whether or not a variable had to be created.
                    return;
                }
                if (latStrainVar != null)
                {
                    DataReference drLatStrainVar = latStrainVar.GetVariableDataReference();
                    // A reference that is null or no longer alive is left alone and not deleted.
                    if (drLatStrainVar != null && drLatStrainVar.IsAlive)
                    {
                        using (LockHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                        {
                            DeletePropertyDataVariable.InvokeAndWait(cmdContext, drLatStrainVar);
                        }
                    }
                }
            }
        }
    }
}
