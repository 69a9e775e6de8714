/*
 * Declares which solution-container properties are grouped, shown, hidden or made read-only, by
 * building the filters the ApplicabilityFilterEvaluator base class works with. Each filter pairs a
 * condition, an extractor that binds the edited entity to a typed options object, and an action
 * applied to a member's DataSpec. The three extractors also store the entity in the static field
 * _currentOptionsForCdb, and UpdateGroupBasedOnSource reads it back to build the group label, so
 * that action only changes anything after an extractor has stored a reference. The Time member is
 * shown or hidden depending on the TimeOption value, and all properties become read-only while
 * IsSecUpdateInProgress holds.
 */
#pragma warning disable 1591

namespace Melmedex.Simulation.Core {
    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Applicability;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.Utilities;
    using Melmedex.Addins.Infrastructure.Solving.Sec;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Simulation.Core.DataModel;
    using Melmedex.Simulation.Core.DataModel.StringConstants;

    /// <summary>
    /// Supplies the solution-specific filter set and container key; all helpers and the shared
    /// field are static, so every instance shares _currentOptionsForCdb.
    /// </summary>
    public class SolutionApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator {
        
        /// <summary>
        /// Ties these filters to the container identified by SimulationStringConstants.szMagicKey.
        /// </summary>
        protected override ContainerKey ContainerKey {
            get {
                return SimulationStringConstants.szMagicKey;
            }
        }
        
        /// <summary>
        /// Iterator method: no filter is built until the caller enumerates the result, and the
        /// filters come out in the order of the yield statements below.
        /// </summary>
        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters() {
            // Development
            foreach (ApplicabilityFilter filter in ExpertProperties.CreateApplicabilityFilterForDevelopmentOnlyPropertiesExcludingReportingAndNoUpdateOptionsChecking()) {
                yield return filter;
            }
            // Makes properties read-only whenever IsSecUpdateInProgress returns true for the
            // container that ApplicabilityFunctions.GetContainer extracts.
            yield return ExpertProperties.CreateApplicabilityFilterToMakePropertiesReadOnlyWhenPredicateIsTrue(new ChangeSpecCondition(SolutionApplicabilityFilterEvaluator.IsSecUpdateInProgress), new ExtractConditionInput(ApplicabilityFunctions.GetContainer));
            // Adds the helper's filter for extended component settings without changing it.
            ApplicabilityFilter applicabilityFilter = ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateHideExtendedComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm();
            yield return applicabilityFilter;
            // Never assigned; it only gives nameof a typed expression, and nameof reads member
            // names without evaluating the variable, so a renamed member fails the build instead
            // of silently mismatching a string.
            StaticUpdateOptionsForCdbTransfer aProblematicNameInsideStaticUpdateOptionsForCdbTransfer;
            // With AlwaysTrue as the condition, each of these static-options members gets its
            // DataSpec group set by UpdateGroupBasedOnSource, one filter per member so each list
            // holds a single name.
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.TimeOption)}, true);
            
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.Time)}, true);
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.ScaleFactor)}, true);

            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.ProcessElementComponents)}, true);
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.ElementComponentKey)}, true);
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.ProcessNodalComponents)}, true);
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.NodalComponentKey)}, true);
            
            // The face-component members are registered with AlwaysFalse, so the condition of
            // these two filters is never met.
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysFalse), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.ProcessFaceComponents)}, true);
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysFalse), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.FaceComponentKey)}, true);

            // Time gets Basic exposure when TimeOption is UserDefined.
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(SolutionApplicabilityFilterEvaluator.IsTimeOptionSetToUserDefined), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(SolutionApplicabilityFilterEvaluator.ShowOption), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.Time)}, true);
            // Time gets Hidden exposure when TimeOption is EndTime; for any other TimeOption value
            // neither of these two conditions holds and Time's exposure is left as the other
            // filters set it.
            yield return new ApplicabilityFilter(nameof(StaticUpdateOptionsForCdbTransfer), new ChangeSpecCondition(SolutionApplicabilityFilterEvaluator.IsTimeOptionSetToEndTime), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(SolutionApplicabilityFilterEvaluator.HideOption), new List<string>{nameof(aProblematicNameInsideStaticUpdateOptionsForCdbTransfer.Time)}, true);

            // Same nameof-only pattern as above, for the modal options type; the modal block has
            // no Time or TimeOption filters, only grouping.
            ModalUpdateOptionsForCdbTransfer aProblematicNameInsideModalUpdateOptionsForCdbTransfer;
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(SolutionApplicabilityFilterEvaluator.AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.Mode)}, true);
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.ScaleFactor)}, true);
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.ProcessElementComponents)}, true);
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.ElementComponentKey)}, true);
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.ProcessNodalComponents)}, true);
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.NodalComponentKey)}, true);
            // As in the static block, the face-component members of the modal options are
            // registered with a condition that is never met.
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysFalse), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.ProcessFaceComponents)}, true);
            yield return new ApplicabilityFilter(nameof(ModalUpdateOptionsForCdbTransfer), new ChangeSpecCondition(AlwaysFalse), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideModalUpdateOptionsForCdbTransfer.FaceComponentKey)}, true);

            // The RBD block repeats the static block member for member, grouping every listed
            // member via UpdateGroupBasedOnSource.
            RBDUpdateOptionsForMechdbTransfer aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer;
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.TimeOption)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.Time)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.ScaleFactor)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.ProcessElementComponents)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.ElementComponentKey)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.ProcessNodalComponents)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.NodalComponentKey)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysFalse), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.ProcessFaceComponents)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(AlwaysFalse), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.FaceComponentKey)}, true);
            // The RBD Time member reuses the same TimeOption predicates and the ShowOption and
            // HideOption actions as the static block.
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(SolutionApplicabilityFilterEvaluator.IsTimeOptionSetToUserDefined), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(SolutionApplicabilityFilterEvaluator.ShowOption), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.Time)}, true);
            yield return new ApplicabilityFilter(nameof(RBDUpdateOptionsForMechdbTransfer), new ChangeSpecCondition(SolutionApplicabilityFilterEvaluator.IsTimeOptionSetToEndTime), new ExtractConditionInput(ExtractRBDOptionsForMechdb), new ApplyApplicabilityChangeToMember(SolutionApplicabilityFilterEvaluator.HideOption), new List<string>{nameof(aProblematicNameInsideRBDUpdateOptionsForMechdbTransfer.Time)}, true);
        }
        
        /// <summary>
        /// Returns whether a Sec is present in the MECH add-in directory of the system owning the
        /// container; the unchecked cast throws InvalidCastException if the input is not a
        /// DataObjectContainer.
        /// </summary>
        private static bool IsSecUpdateInProgress(object container) {
            var containerObject = (DataObjectContainer)container;
            // Resolves the system ID for the container's reference, then asks the project file
            // manager for that system's active add-in directory under the "MECH" key.
            string secDir = ((IExecutionContext)Melmedex.Core.Commands.CurrentContext.AsQueryContext).Project.FileManager.GetActiveAddinDirectoryPath(ProjectHierarchyHelpers.GetSystemIDForContainer(Melmedex.Core.Commands.CurrentContext.AsQueryContext, containerObject.ContainerReference), "MECH");
            // The result of SecBuilder.IsSecInWorkingDirectory decides the outcome directly: true
            // makes the properties read-only.
            if (SecBuilder.IsSecInWorkingDirectory(secDir)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Constant predicate that makes a filter unconditional; the extracted data is ignored.
        /// </summary>
        private static bool AlwaysTrue(object extractedData) {
            return true;
        }

        /// <summary>
        /// Constant predicate whose filter condition can never be met; the extracted data is
        /// ignored.
        /// </summary>
        private static bool AlwaysFalse(object extractedData) {
            return false;
        }

        /// <summary>
        /// Extractor for static options: rejects a null entity, records it for
        /// UpdateGroupBasedOnSource, then binds it as StaticUpdateOptionsForCdbTransfer.
        /// </summary>
        private static object ExtractStaticOptionsForCdb(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState) {
            if ((object)entity == null) {
                throw new ArgumentNullException("entity");
            }
            // Overwrites the shared reference, so after several extractions it holds the most
            // recently extracted entity.
            _currentOptionsForCdb = entity;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.GetContainerObject(entity.Container, containerKey);
            // The bound object is the value handed to the filter's condition, such as
            // IsTimeOptionSetToUserDefined.
            return DataModelHelper.TryBind<StaticUpdateOptionsForCdbTransfer>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Same steps as ExtractStaticOptionsForCdb, binding the entity as
        /// RBDUpdateOptionsForMechdbTransfer instead.
        /// </summary>
        private static object ExtractRBDOptionsForMechdb(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState) {
            if ((object)entity == null) {
                throw new ArgumentNullException("entity");
            }
            // Shares the same static field as the other extractors, so the last extractor to run
            // wins.
            _currentOptionsForCdb = entity;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.GetContainerObject(entity.Container, containerKey);
            return DataModelHelper.TryBind<RBDUpdateOptionsForMechdbTransfer>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Same steps as ExtractStaticOptionsForCdb, binding the entity as
        /// ModalUpdateOptionsForCdbTransfer.
        /// </summary>
        private static object ExtractModalOptionsForCdb(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState) {
            if ((object)entity == null) {
                throw new ArgumentNullException("entity");
            }
            _currentOptionsForCdb = entity;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.Project.GetContainerObject(entity.Container, containerKey);
            return DataModelHelper.TryBind<ModalUpdateOptionsForCdbTransfer>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Sets the DataSpec group to a label naming the downstream system, so settings from
        /// different downstream components appear under separate headings.
        /// </summary>
        private static void UpdateGroupBasedOnSource(DataSpec dataSpec) {

            // A null spec leaves nothing to update.
            if ((object)dataSpec == null) {
                return;
            }

            // Without an entity recorded by an extractor there is no downstream container to name,
            // so the group stays as it was.
            if ((object)_currentOptionsForCdb == null) {
                return;
            }

            // Reads the DownstreamContainer property of the recorded options entity; this
            // container identifies both the system and the component ID shown in the label.
            var containerReference = DataModelHelper.GetProperty<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, _currentOptionsForCdb, nameof(SimulationImportOptions.DownstreamContainer));
            // Walks up from the container to its owning system, whose DisplayText gives the
            // readable name.
            DataReference systemReference = ProjectHierarchyHelpers.GetSystemForContainer(Melmedex.Core.Commands.CurrentContext.AsQueryContext, containerReference);
            string displayText = DataModelHelper.GetProperty<string>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, systemReference, "DisplayText");
            // For example, a system with display text "Modal" and a container named "SYS 2" yields
            // "Update Settings for Modal (Component ID: SYS 2)".
            string updateGroup = Message.Format("Update Settings for {0} (Component ID: {1})", displayText, containerReference.Name);
            dataSpec.Group = updateGroup;
        }

        /// <summary>
        /// Condition for showing Time: requires non-null data of type
        /// StaticUpdateOptionsForCdbTransfer and throws otherwise instead of returning false.
        /// </summary>
        private static bool IsTimeOptionSetToUserDefined(object extractedData) {
            if (extractedData == null) {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            // The as-cast yields null for any other type, which the next check turns into an
            // InvalidCastException.
            var importOptions = extractedData as StaticUpdateOptionsForCdbTransfer;
            if ((object)importOptions == null) {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }

            // Only the UserDefined value makes this true.
            return (importOptions.TimeOption == TimeOption.UserDefined);
        }

        /// <summary>
        /// Condition for hiding Time, with the same null and type checks as
        /// IsTimeOptionSetToUserDefined.
        /// </summary>
        private static bool IsTimeOptionSetToEndTime(object extractedData) {
            if (extractedData == null) {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            var importOptions = extractedData as StaticUpdateOptionsForCdbTransfer;
            if ((object)importOptions == null) {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }

            // Only the EndTime value makes this true, so UserDefined and EndTime never both hold
            // for one options object.
            return (importOptions.TimeOption == TimeOption.EndTime);
        }

        /// <summary>
        /// Makes the member visible at Basic exposure; a null spec is ignored.
        /// </summary>
        private static void ShowOption(DataSpec dataSpec) {
            if ((object)dataSpec != null) {
                dataSpec.Exposure = ExposureLevel.Basic;
            }
        }

        /// <summary>
        /// Hides the member by setting Hidden exposure; a null spec is ignored.
        /// </summary>
        private static void HideOption(DataSpec dataSpec) {
            if ((object)dataSpec != null) {
                dataSpec.Exposure = ExposureLevel.Hidden;
            }
        }
        /// <summary>
        /// Entity most recently stored by any of the three extractors; read only by
        /// UpdateGroupBasedOnSource, and null until an extractor first runs.
        /// </summary>
        private static DataReference _currentOptionsForCdb;
    }
}
#pragma warning restore 1591
