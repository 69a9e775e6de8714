/*
 * Reconciles the target variables of a static data participant with one coupling region, under a
 * write lock on the setup container. It first gathers which of the region's input variable names
 * are actually targeted by a data transfer. It then drops the participant's references to the
 * region variables that no transfer targets, and can optionally create one new static target
 * variable from a source variable. Finally it writes the region's name list and the participant's
 * reference set back together and refreshes the setup view.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Removes unused static data participant target variables
    /// Adds an input variable for static data participant
    /// </summary>
    [Command("ManageStaticTargetVariables", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "ManageStaticTargetVariables")]
    public partial class ManageStaticTargetVariables : CommandHelper
    {
        /// <summary>
        /// Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Reference to the static data participant whose variable references are pruned and
        /// extended.
        /// </summary>
        [Parameter]
        public DataReference ParticipantReference;

        /// <summary>
        /// Reference to the region whose input variable names are replaced by the used subset.
        /// </summary>
        [Parameter]
        public DataReference RegionReference;

        /// <summary>
        /// Source variable reference to be used for creating a target variable
        /// </summary>
        [Parameter (IsOptional=true, Default=null)]
        public DataReference VariableReference;

        /// <summary>
        /// Binding happens before the lock is taken; all reads of transfers and all writes to the
        /// region and participant happen inside it.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Get the setup data container
            DataObjectContainer dataObjectContainer =
                (DataObjectContainer)context.Project.GetContainerObject(Container, SCConstants.MagicKey);

            // Bind data participant
            SystemCouplingStaticDataParticipant participant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingStaticDataParticipant>(ParticipantReference);
            SystemCouplingRegion region = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(RegionReference);
            SystemCouplingVariable sourceVariable = null;
            if (VariableReference != null)
            {
                // Without a variable reference, the command only prunes and creates nothing.
                sourceVariable = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(VariableReference);
            }

            // The region list and the participant's references are read and replaced within the
            // same locked block, so the two stay consistent with each other.
            using (((IWriteLockContainer)CurrentContext.AsWriteContext).ContainerWriteLock(Container))
            {
                // Get all TransferEntities
                var objects = dataObjectContainer.GetDataObjectsByType<DataTransferEntity>();
                List<string> regionInputVariableNames = region.InputVariableNames;

                // Collect the static target variables used by transfers
                List<string> usedInputVariables = new List<string> { };

                foreach (DataTransferEntity dataTransferEntity in objects)
                {
                    // Get target variable for this transfer
                    if (dataTransferEntity.TargetVariable != null)
                    {
                        // Matching is by InternalName only; transfers with no target variable are
                        // skipped entirely.
                        SystemCouplingVariable targetVariable = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransferEntity.TargetVariable);
                        // Check if target variable matches a static target variable and if so add it to usedInputVariables
                        foreach (string variableName in regionInputVariableNames)
                        {
                            // A name listed twice in the region, or targeted by several transfers,
                            // is added only once, so usedInputVariables holds no duplicates.
                            if (targetVariable.InternalName == variableName && !usedInputVariables.Contains(variableName))
                            {
                                usedInputVariables.Add(variableName);
                            }
                        }
                    }
                }

                // Create a list of unused input variables
                List<string> remainingInputVariables = new List<string>();
                // Example: region names [A, B, C] with transfers targeting A and C give used [A,
                // C] and remaining [B].
                foreach (string variableName in regionInputVariableNames)
                {
                    if (!(usedInputVariables.Contains(variableName)))
                    {
                        remainingInputVariables.Add(variableName);
                    }
                }

                // Remove unused ones from VariableReferences
                DataReferenceSet origVariableReferences = participant.VariableReferences;
                // A copy is edited so the set being enumerated below is never modified during the
                // loop.
                List<DataReference> newVariableReferences = new List<DataReference>(origVariableReferences);

                foreach (DataReference varRef in origVariableReferences)
                {
                    SystemCouplingVariable variable = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(varRef);
                    // References whose variable name is not in the region list are kept, because
                    // only names from the region can be in the remaining list.
                    if (remainingInputVariables.Contains(variable.InternalName))
                    {
                        newVariableReferences.Remove(varRef);
                    }
                }

                // add new variable
                if (sourceVariable != null)
                {
                    // The new name is the source name plus "_target", such as "Temperature"
                    // becoming "Temperature_target". If that name is listed in the region but no
                    // transfer targets it, the old reference was removed above and a fresh
                    // variable is created here.
                    if (!(usedInputVariables.Contains(sourceVariable.InternalName + "_target")))              
                    {
                        // Display text is the source's display text, a space, then the localized
                        // word "target".
                        SystemCouplingVariable processedSource = new SystemCouplingVariable(
                            sourceVariable.InternalName + "_target",
                            sourceVariable.DisplayText + " " + Message.Format("target"),
                            sourceVariable.PhysicalType,
                            DataTypeEnumeration.Static,
                            dataObjectContainer);
                        // Adding the new name keeps it in the region list written below.
                        usedInputVariables.Add(processedSource.InternalName);
                        newVariableReferences.Add(processedSource.GetDataReference());
                    }
                }

                // The region's list is replaced wholesale: unused names disappear, and the order
                // follows the order in which transfers were visited rather than the original
                // region order.
                region.InputVariableNames = usedInputVariables;
                DataReferenceSet updatedVariableReferences = new DataReferenceSet(newVariableReferences);
                participant.VariableReferences = updatedVariableReferences;
            }

            // Update the ui
            UpdateSetup.InvokeAndWait(context, Container);
        }

        /// <summary>
        /// Only Container is checked here; the participant and region references are not validated.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
        }
    }
}
