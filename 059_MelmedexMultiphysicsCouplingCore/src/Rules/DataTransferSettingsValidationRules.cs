/*
 * Validates the settings of a single data transfer. Each rule either records an error in the
 * entity's Errors and returns false, or adds a warning to Messages and returns true. Two rules
 * look beyond the entity itself. One reads Minimum Iterations from the first
 * AnalysisSettingsEntity in the same container. The other resolves the transfer's source variable
 * through the current project to detect an incremental displacement variable.
 */
using Melmedex.Utilities;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;

namespace Melmedex.MultiphysicsCoupling.Core.Rules
{
    static class DataTransferSettingsValidationRules
    {
        public static bool ValidateTransferAtSetting(DataTransferSettingsEntity settings)
        {
            bool ok = true;

            // Any TransferAt value other than StartOfIteration is rejected.
            if (settings.TransferAt != TransferAtType.StartOfIteration)
            {
                settings.Errors.Add("TransferAt", Message.Format("Only transfers at start of each iteration are supported."));
                ok = false;
            }

            return ok;
        }

        public static bool ValidateUnderRelaxationFactor(DataTransferSettingsEntity settings)
        {
            // A factor of exactly 0 fails this check, as the message says it must be greater
            // than 0.
            if (settings.UnderRelaxationFactor <= 0.0 || settings.UnderRelaxationFactor > 1.0)
            {
                settings.Errors.Add("UnderRelaxationFactor", Message.Format("Under relaxation factor must be greater than 0 and less than or equal to 1."));
                return false;
            }

            return true;
        }

        public static bool ValidateConvergenceTarget(DataTransferSettingsEntity settings)
        {
            // The range is open at both ends: 0 and 1 are both rejected, while 0.5 passes.
            if (settings.ConvergenceTarget <= 0.0 || settings.ConvergenceTarget >= 1.0)
            {
                settings.Errors.Add("ConvergenceTarget", Message.Format("Convergence target must be greater than 0 and less than 1."));
                return false;
            }

            return true;
        }

        public static bool ValidateRampingSetting(DataTransferSettingsEntity settings)
        {
            bool ok = true;

            // Only None and Linear are accepted.
            if (settings.Ramping != RampingType.None && settings.Ramping != RampingType.Linear)
            {
                settings.Errors.Add("Ramping", Message.Format("Invalid ramping option."));
                ok = false;
            }

            return ok;
        }

        public static bool CheckRampingAndMinIterations (DataTransferSettingsEntity settings)
        {
            bool ok = true;

            // Takes the first AnalysisSettingsEntity in the container. If Minimum Iterations is
            // exactly 1, any ramping other than None is rejected.
            var couplingSettings = ListOperations.First(settings.Container.GetDataObjectsByType<AnalysisSettingsEntity>());

            if (couplingSettings.MinimumIteration == 1 && settings.Ramping != RampingType.None)
            {
                settings.Errors.Add("Ramping", Message.Format("The Ramping option currently selected can only be applied when Minimum Iterations (in Analysis Settings) is greater than 1. Please use default Ramping option - None."));
                ok = false;
            }

            return ok;
        }

        public static bool CheckIncrDispAndURF (DataTransferSettingsEntity settings)
        {
            var dataTransfer = settings.GetContainingDataTransfer;
            // With no containing transfer, or a transfer or source variable that is no longer
            // alive, there is nothing to check, and the rule passes.
            if (dataTransfer == null || !dataTransfer.GetDataReference().IsAlive ||
                dataTransfer.SourceVariable == null || !dataTransfer.SourceVariable.IsAlive)
            {
                return true;
            }

            // This flag is set when the factor is below 1 and feeds the warning check further
            // down.
            bool incrementalURFIsOne = false;
            if (settings.UnderRelaxationFactor < 1)
            {
                incrementalURFIsOne = true;
            }

            bool incrementalDispDetected = false;
            try
            {
                // The source variable is bound through the current command context's project. A
                // NullReferenceException anywhere in this block makes the rule pass, because the
                // setup is treated as not yet fully defined.
                var variable = ((Melmedex.Core.IExecutionContext)Melmedex.Core.Commands.CurrentContext.AsQueryContext).Project.TryBind<Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingVariable>(dataTransfer.SourceVariable);
                if (!UtilitiesRules.TypicalIncrementalDisplacementVar (variable))
                {
                    incrementalDispDetected = false;
                }
                else
                {
                    incrementalDispDetected = true;
                }

                // Check for warning condition: transferring incremental disp with URF < 1
                if ((incrementalDispDetected) &&
                     incrementalURFIsOne)
                {
                    // The warning is added only once per settings entity, keyed "IncrDispAndURF",
                    // and the rule still returns true.
                    if (!settings.Messages.ContainsKey("IncrDispAndURF"))
                    {
                        settings.Messages.Add("IncrDispAndURF", Message.Format("For data transfer {0} , incremental displacement is being transferred and Under Relaxation Factor is less than 1. This is not recommended as it can lead to accumulation of errors. Please consult user documentation for more information.", dataTransfer.DisplayText));
                    }
                }
            }
            catch (System.NullReferenceException)
            {
                return true;  // not yet fully defined
            }

            return true;
        }
    }
}
