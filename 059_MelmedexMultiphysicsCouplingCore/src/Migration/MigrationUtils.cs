/*
 * Rewrites chart variable names saved in older project formats into colon-separated names prefixed
 * by a participant or system, and creates the per-solution dynamic object that holds the
 * old-to-new name mapping. MigrateChartVariables145 chooses a path by counting the colon-separated
 * parts of the old name: one part goes to the solver-convergence path, two parts go to the
 * data-transfer path, and longer names are returned as they are. Both paths read participant or
 * data transfer names from the Setup container under its read lock. Both also return the input
 * unchanged when it is not a recognised legacy form. CreateChartableDataMigration145 works on the
 * Solution container under a write lock and finds an already created object again on later calls
 * instead of adding a second one.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.Core.Migration
{
    /// <summary>
    /// A static class that contains the method(s) for migrating files which are opened within a higher Version.
    /// </summary>
    public static class MigrationUtils
    {
        /// <summary>
        /// Migrates old ChartVariableEntity formats to the 14.5 format.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        /// <param name="setupContainer">The Solution container reference.</param>
        /// <param name="oldChartVariableName">The old Chart Variable name.</param>
        /// <param name="oldChartVariableDisplayName">The old Chart Variable Display name.</param>
        /// <param name="newVariableDisplayName">The new Chart Variable display name.</param>
        /// <returns>The new Chart Variable internal formatted name.</returns>
        public static string MigrateChartVariables145(IQueryContext context, DataContainerReference setupContainer,
            string oldChartVariableName, string oldChartVariableDisplayName, out string newVariableDisplayName)
        {
            string newVariableString;

            // Only the count of ':' separated parts chooses the path; an empty name splits into
            // one empty part, takes the solver path and comes back unchanged because it is not a
            // listed convergence name.
            string[] varsAndParts = oldChartVariableName.Split(':');

            // The old chart variable format was "Convergence Names" or "Data Transfer Name:Variable Name" or "Data Transfer Name:Variable Name:Summary Method:Reduction Method"
            switch (varsAndParts.Length)
            {
                // A single part, e.g. "X-Momentum Convergence", is a legacy solver convergence
                // name that now needs a participant prefix.
                case 1:
                    newVariableString = Migrate140ChartSolverVariablePath(context, setupContainer, oldChartVariableName,
                        oldChartVariableDisplayName, out newVariableDisplayName);
                    break;
                // Two parts, e.g. "DT1:RMS Change", is a data transfer name followed by a
                // space-separated summary and reducer pair.
                case 2:
                    newVariableString = Migrate140ChartDataTransferVariablePath(context, setupContainer,
                        oldChartVariableName, oldChartVariableDisplayName, out newVariableDisplayName);
                    break;
                // Three or more parts are treated as already migrated, so the name and display
                // name pass through untouched.
                default:
                    newVariableString = oldChartVariableName;
                    newVariableDisplayName = oldChartVariableDisplayName;
                    break;
            }

            return newVariableString;
        }

        /// <summary>
        /// Creates the migration dynamic object that contains the old ChartVariableEntity data.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        /// <param name="solutionContainer">The Solution container reference.</param>
        /// <param name="create">True to create if missing.</param>
        /// <returns>The data reference that corresponds to the migration dynamic data object.</returns>
        public static DataReference CreateChartableDataMigration145(IFullContext context,
            DataContainerReference solutionContainer, bool create)
        {
            // Stays null when no migration object exists and create is false, so callers must
            // check the result.
            DataReference retVal = null;
            // Lookup and creation both run under this one write lock on the Solution container; on
            // any later call the lookup finds the object made here and nothing is added.
            using (context.ContainerWriteLock(solutionContainer))
            {
                // The type string queried here is the same name given to the DataEntitySpec below,
                // which is how a created object is found again.
                retVal = context.Project.GetDataReferencesByType(solutionContainer, "ChartableDataMigration145")
                    .TryFirst();
                if (retVal == null)
                {
                    if (create)
                    {
                        //Create the dynamic spec for the new chart variable entity workflow(14.5)
                        var dynamicMigrationSpec = new DataEntitySpec("ChartableDataMigration145");
                        // The string-to-string dictionary member is marked persistent and private;
                        // PostLoadMigrationHelper later fills it with migrated-name to old-name
                        // pairs.
                        var dynamicChartVariableDictSpec = new DictionarySpec<string, string>
                        {
                            Exposure = ExposureLevel.Basic,
                            Usage = SpecUsage.Private,
                            IsPersistent = true
                        };

                        // This member name must match the property name that
                        // PostLoadMigrationHelper.Migrate145 writes through SetProperty.
                        dynamicMigrationSpec.AddMember(
                            "ChartVariableName145140Format",
                            dynamicChartVariableDictSpec);

                        //Create the dynamic object for the new chart variable entity workflow
                        var solutionDataObjectContainer =
                            (DataObjectContainer)context.Project.GetContainerObject(
                                solutionContainer, SCConstants.MagicKey);

                        // The object takes its type from the spec, so it answers the
                        // "ChartableDataMigration145" query even though it is a DynamicDataObject.
                        var dynamicMigrationObject =
                            new DynamicDataObject(dynamicMigrationSpec, "chartableDataMigration145");

                        // Adding the object to the container is what lets the reference query that
                        // follows return it.
                        solutionDataObjectContainer.AddDataObject(dynamicMigrationObject);

                        //set the retVal
                        retVal = context.Project.GetDataReferencesByType(solutionContainer, "ChartableDataMigration145")
                            .TryFirst();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Migrates old chart variable string to 145 format.
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="setupContainer">The Setup container reference.</param>
        /// <param name="variableName">The old chart variable name.</param>
        /// <param name="oldChartVariableDisplayName">The old chart variable display name.</param>
        /// <param name="newVariableDisplayName">The new chart variable display name.</param>
        /// <returns>The new chart variable string.</returns>
        #region Private Methods

        private static string Migrate140ChartSolverVariablePath(IQueryContext context,
            DataContainerReference setupContainer, string variableName, string oldChartVariableDisplayName,
            out string newVariableDisplayName)
        {
            // Only these six legacy convergence names are rewritten; any other single-part name
            // returns with its display name unchanged.
            var legacyConvergenceMetricNames = new List<string>
            {
                "Continuity Convergence",
                "Norm DISPLACEMENT Convergence",
                "Norm FORCE Convergence",
                "X-Momentum Convergence",
                "Y-Momentum Convergence",
                "Z-Momentum Convergence"
            };

            if (!legacyConvergenceMetricNames.Contains(variableName))
            {
                newVariableDisplayName = oldChartVariableDisplayName;
                return variableName;
            }

            // The structural and flow name pairs start empty, so if no participant of a kind is
            // found the result begins with a bare ':', e.g. ":continuity".
            var newVariableName = string.Empty;
            var structuralName = string.Empty;
            var structuralDisplayName = string.Empty;
            var cfdName = string.Empty;
            var cfdDisplayName = string.Empty;

            using (context.ContainerReadLock(setupContainer))
            {
                //Get the available participants within the current setup system.
                var participants = DataTransferUtilities
                    .GetAllAvailableParticipants(setupContainer);

                // Every participant is visited; when several are structural, or several are not,
                // the last one that binds sets the names used.
                foreach (var participant in participants)
                {
                    bool isParticipantStructuralMAPDL = false;
                    // IsUpstreamSystemStructuralMAPDL runs with the Setup container lock
                    // suspended, and the read lock is back in force for the binding below.
                    using (context.SuspendContainerLock(setupContainer))
                    {
                        isParticipantStructuralMAPDL = Utilities.IsUpstreamSystemStructuralMAPDL(participant);
                    }

                    // A participant that does not bind to SystemCouplingParticipant is skipped and
                    // leaves the names as they were.
                    var instance = context.Project.TryBind<SystemCouplingParticipant>(participant);

                    if (instance != null)
                    {
                        if (isParticipantStructuralMAPDL)
                        {
                            structuralName = instance.InternalName;
                            structuralDisplayName = instance.DisplayText;
                        }
                        else
                        {
                            cfdName = instance.InternalName;
                            cfdDisplayName = instance.DisplayText;
                        }
                    }
                }
            }

            // The two Norm names belong to the structural participant; the four remaining listed
            // names go to the other participant.
            switch (variableName)
            {
                case "Norm DISPLACEMENT Convergence":
                case "Norm FORCE Convergence":
                    newVariableName = structuralName + ":";
                    newVariableDisplayName = structuralDisplayName + ":";
                    break;
                default:
                    newVariableName = cfdName + ":";
                    newVariableDisplayName = cfdDisplayName + ":";
                    break;
            }


            // Only the flow names get new short names; the Norm names keep their old text after
            // the prefix, e.g. "S1:Norm FORCE Convergence".
            var internalNameDict = new Dictionary<string, string>
            {
                {"Continuity Convergence", "continuity"},
                {"X-Momentum Convergence", "x-velocity"},
                {"Y-Momentum Convergence", "y-velocity"},
                {"Z-Momentum Convergence", "z-velocity"}
            };
            // Worked case: "Y-Momentum Convergence" with a non-structural participant named "P1"
            // gives "P1:y-velocity", and the display name takes that participant's display text
            // with the same suffix.
            newVariableName += internalNameDict.ContainsKey(variableName) ? internalNameDict[variableName] : variableName;
            newVariableDisplayName += internalNameDict.ContainsKey(variableName) ? internalNameDict[variableName] : variableName;

            return newVariableName;
        }

        /// <summary>
        /// Handles "Transfer:Summary Reducer" names: the transfer is looked up by name, its target
        /// participant supplies the system prefix, and summary and reducer are swapped into the
        /// newer order.
        /// </summary>
        private static string Migrate140ChartDataTransferVariablePath(IQueryContext context,
            DataContainerReference setupContainer,
            string oldChartVariableName,
            string oldChartVariableDisplayName,
            out string newVariableDisplayName)
        {
            var parts = oldChartVariableName.Split(':');
            var systemName = string.Empty;
            var systemDisplayName = string.Empty;
            // parts[0] is a data transfer name; it stays as the internal segment, while the
            // transfer's display text is used only in the display name.
            var participantOldName = parts[0];
            var participantNewName = participantOldName;
            var participant =
                DataTransferUtilities.GetDataTransferReferenceByName(context, setupContainer, participantOldName);

            // An unknown transfer name leaves both the name and the display name as they were.
            if (participant == null)
            {
                newVariableDisplayName = oldChartVariableDisplayName;
                return oldChartVariableName;
            }
            var transferEntity = context.Project.TryBind<DataTransferEntity>(participant);

            // If the transfer does not bind, systemName stays empty and the result begins with
            // ':'.
            if (transferEntity != null)
            {
                using (context.ContainerReadLock(setupContainer))
                {
                    participantNewName = transferEntity.DisplayText;
                }

                // The system prefix comes from the transfer's target participant.
                var instance = context.Project.TryBind<SystemCouplingParticipant>(transferEntity.TargetParticipant);

                if (instance != null)
                {
                    using (context.ContainerReadLock(setupContainer))
                    {
                        systemName = instance.InternalName;
                        systemDisplayName = instance.DisplayText;
                    }
                }
            }

            // Only RMS and Max are recognised summaries.
            var legacySummaryOptions = new List<string> { "RMS", "Max" };

            var summaryParts = parts[1].Split(' ');
            // The second part must be exactly two space-separated words with a recognised summary
            // first, e.g. "RMS Change"; otherwise the name is kept.
            if (summaryParts.Length != 2 || !legacySummaryOptions.Contains(summaryParts[0]))
            {
                newVariableDisplayName = oldChartVariableDisplayName;
                return oldChartVariableName;
            }

            var summary = summaryParts[0];
            var reducer = summaryParts[1];
            if (summary == "Max")
            {
                summary = "Maximum"; //To fit the new workflow.
            }

            // The order is reversed: "DT1:Max Change" with a target participant whose internal
            // name is "P1" returns "P1:DT1:Change:Maximum", and the display name is built from the
            // participant's and the transfer's display texts.
            newVariableDisplayName = systemDisplayName + ":" + participantNewName + ":" + reducer + ":" + summary;
            return systemName + ":" + participantOldName + ":" + reducer + ":" + summary;
        }
        #endregion
    }

}
