/*
 * Decides, for several import and conversion option objects, which of their properties are shown,
 * hidden for beginners, made system- or user-writable, given a dropdown's choices, or given a
 * group heading. Each filter passes the containing object to an extractor delegate. The
 * extractor's result goes to a condition delegate, and when the condition holds an operation
 * delegate edits the DataSpec of the listed affected members. Most conditions come in
 * complementary pairs, so exactly one of a show/hide or system/user pair applies. The static
 * _currentSimulationImportOption field links ExtractSimulationImportOptions to
 * UpdateGroupBasedOnSource: the extractor stores the entity it was given, and the operation later
 * reads that entity's Source.
 */
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Supplies the base evaluator with filter definitions whose delegates are all defined below.
    /// </summary>
    public class ModelApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator
    {

        /// <summary>
        /// Static, so one value is shared by every instance and call. It is null until
        /// ExtractSimulationImportOptions first runs, and afterwards it holds the entity from the
        /// most recent extraction. UpdateGroupBasedOnSource reads it, so it only sees the right
        /// object if extraction for the same entity ran before the operation.
        /// </summary>
        static DataReference _currentSimulationImportOption = null;
        /// <summary>
        /// Returns szMagicKey as the container key for this evaluator.
        /// </summary>
        protected override ContainerKey ContainerKey
        {
            get { return SimulationStringConstants.szMagicKey; }
        }

        /// <summary>
        /// Registers applicability filters
        /// </summary>
        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            // RigidTransform.TransformOriginal is shown when NumberOfCopies is above zero and
            // hidden otherwise. The two integer tests are complements: with 0 copies only the
            // "less than one" filter matches (hide), and with 3 copies only the "greater than
            // zero" filter matches (show).
            yield return new ApplicabilityFilter(
                 memberName: "SimulationImportOptions",
                 applyChangeConditaion: IsNumberOfCopiesGreaterThanZero,
                 extractConditionInput: ExtractSimulationImportOptions,
                 operationToPerform: ShowOption,
                 affectingMemberNames: new List<string> { "RigidTransform.TransformOriginal" });

            // Complement of the filter above. Both conditions throw if the extracted object is
            // null or not a SimulationImportOptions.
            yield return new ApplicabilityFilter(
                 memberName: "SimulationImportOptions",
                 applyChangeConditaion: IsNumberOfCopiesLessThanOne,
                 extractConditionInput: ExtractSimulationImportOptions,
                 operationToPerform: HideOption,
                 affectingMemberNames: new List<string> { "RigidTransform.TransformOriginal" });

            // OriginZ is hidden for a two-dimensional source model and shown for a
            // three-dimensional one. These tests are not complements: if the source container is
            // missing or dead, or the attach type stays Unknown, neither condition holds and the
            // member's exposure is left as it was.
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsSourceModelTwoDimensional,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "RigidTransform.OriginZ" }
                );

            // Pairs with the filter above, using the same attach-type lookup through
            // GetGeometryAttachType.
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsSourceModelThreeDimensional,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: ShowOption,
                    affectingMemberNames: new List<string> { "RigidTransform.OriginZ" }
                );


            // Same 2D/3D pairing as OriginZ, applied to the ThetaYZ rotation.
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsSourceModelTwoDimensional,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "RigidTransform.ThetaYZ" }
                );
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsSourceModelThreeDimensional,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: ShowOption,
                    affectingMemberNames: new List<string> { "RigidTransform.ThetaYZ" }
                );

            // Same 2D/3D pairing again, applied to ThetaZX.
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsSourceModelTwoDimensional,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "RigidTransform.ThetaZX" }
                );
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsSourceModelThreeDimensional,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: ShowOption,
                    affectingMemberNames: new List<string> { "RigidTransform.ThetaZX" }
                );

            // UserSpecifiedTag is shown only when the assembly properties in the same container
            // select renaming based on user input. IsRenameNotBasedOnUserSpecifiedTag is the plain
            // negation, so exactly one of this pair applies on each evaluation.
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsRenameBasedOnUserSpecifiedTag,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: ShowOption,
                    affectingMemberNames: new List<string> { "UserSpecifiedTag" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsRenameNotBasedOnUserSpecifiedTag,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "UserSpecifiedTag" }
                );

            /** ACP(Pre) Import Options **/
            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "NumberOfCopies" }
                );

            // ACPImportOptions reuses the SimulationImportOptions extractor, and AlwaysTrue hides
            // NumberOfCopies and RigidTransform whatever their values.
            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "RigidTransform" }
                );

            // The rename pair for ACPImportOptions. IsRenameBasedOnUserSpecifiedTag casts to
            // SimulationImportOptions, so an extracted object of any other type throws
            // InvalidCastException.
            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: IsRenameBasedOnUserSpecifiedTag,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: ShowOption,
                    affectingMemberNames: new List<string> { "UserSpecifiedTag" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: IsRenameNotBasedOnUserSpecifiedTag,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "UserSpecifiedTag" }
                );

            /* Transfer Type dropdown, only ACP currently makes use of it */
            yield return new ApplicabilityFilter(
                 memberName: "ACPImportOptions",
                 applyChangeConditaion: AlwaysTrue,
                 extractConditionInput: ExtractSimulationImportOptions,
                 operationToPerform: ShowOption,
                 affectingMemberNames: new List<string> { "TransferType" });

            // For the assembly properties, the extractor yields the entity's container rather than
            // a bound object. HasMultipleSources casts that container to DataContainerReference.
            yield return new ApplicabilityFilter
                (
                    memberName: "GeneralModelAssemblyProperties",
                    applyChangeConditaion: HasMultipleSources,
                    extractConditionInput: ExtractModelContainer,
                    operationToPerform: ShowOption,
                    affectingMemberNames: new List<string> { "GroupObjectsBySource" }
                );

            // HasSingleSource negates HasMultipleSources, so GroupObjectsBySource is either shown
            // or hidden and never left untouched.
            yield return new ApplicabilityFilter
                (
                    memberName: "GeneralModelAssemblyProperties",
                    applyChangeConditaion: HasSingleSource,
                    extractConditionInput: ExtractModelContainer,
                    operationToPerform: HideOption,
                    affectingMemberNames: new List<string> { "GroupObjectsBySource" }
                );

            // These AlwaysTrue filters give every listed import-option member a group heading
            // built from its source. They depend on the static field set by
            // ExtractSimulationImportOptions for the same entity.
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "NumberOfCopies" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "RenumberMeshElementsAutomatically" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "RigidTransform" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "UserSpecifiedTag" }
                );

            /** ACP(Pre) Import Options **/
            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "NumberOfCopies" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "RenumberMeshElementsAutomatically" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "RigidTransform" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: UpdateGroupBasedOnSource,
                    affectingMemberNames: new List<string> { "UserSpecifiedTag" }
                );

            /* Transfer Type dropdown, only ACP currently makes use of it */
            yield return new ApplicabilityFilter(
                 memberName: "ACPImportOptions",
                 applyChangeConditaion: AlwaysTrue,
                 extractConditionInput: ExtractSimulationImportOptions,
                 operationToPerform: UpdateGroupBasedOnSource,
                 affectingMemberNames: new List<string> { "TransferType" });

            // LengthUnit becomes system-writable once a positive model id exists, and stays
            // user-writable when no model reference is found or its id is below one.
            // IsModelAttached and IsModelEmpty are exact complements, including the null case.
            yield return new ApplicabilityFilter
                (
                    memberName: "GeneralModelAssemblyProperties",
                    applyChangeConditaion: IsModelAttached,
                    extractConditionInput: ExtractModel,
                    operationToPerform: SetSystemWritable,
                    affectingMemberNames: new List<string> { "LengthUnit" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "GeneralModelAssemblyProperties",
                    applyChangeConditaion: IsModelEmpty,
                    extractConditionInput: ExtractModel,
                    operationToPerform: SetUserWritable,
                    affectingMemberNames: new List<string> { "LengthUnit" }
                );

            // RenumberMeshElementsAutomatically is locked to system access whenever copies are
            // requested (NumberOfCopies of 1 or more), and returned to user access at 0 or below.
            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsNumberOfCopiesGreaterThanZero,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: SetSystemWritable,
                    affectingMemberNames: new List<string> { "RenumberMeshElementsAutomatically" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "SimulationImportOptions",
                    applyChangeConditaion: IsNumberOfCopiesLessThanOne,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: SetUserWritable,
                    affectingMemberNames: new List<string> { "RenumberMeshElementsAutomatically" }
                );

            // Same copy-count locking for the ACP options.
            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: IsNumberOfCopiesGreaterThanZero,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: SetSystemWritable,
                    affectingMemberNames: new List<string> { "RenumberMeshElementsAutomatically" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "ACPImportOptions",
                    applyChangeConditaion: IsNumberOfCopiesLessThanOne,
                    extractConditionInput: ExtractSimulationImportOptions,
                    operationToPerform: SetUserWritable,
                    affectingMemberNames: new List<string> { "RenumberMeshElementsAutomatically" }
                );

            /* Transfer Type dropdown, only ACP currently makes use of it */
            yield return new ApplicabilityFilter(
                 memberName: "ACPImportOptions",
                 applyChangeConditaion: AlwaysTrue,
                 extractConditionInput: ExtractSimulationImportOptions,
                 operationToPerform: SetUserWritable,
                 affectingMemberNames: new List<string> { "TransferType" });

            /** Model Conversion Options **/

            yield return new ApplicabilityFilter
                (
                    memberName: "MeshConversionOptionsEntity",
                    applyChangeConditaion: IsMeshConversionAnalysisType2D,
                    extractConditionInput: ExtractMeshConversionOptions,
                    operationToPerform: SetSystemWritable,
                    affectingMemberNames: new List<string> { "BodyGroupingType" }
                );

            // ProcessLineBodies is locked when NoGrouping is chosen with the grouping feature
            // enabled. The next filter also locks it when CreateGeometry is false with that
            // feature enabled. Either condition on its own is enough.
            yield return new ApplicabilityFilter
                (
                    memberName: "MeshConversionOptionsEntity",
                    applyChangeConditaion: IsMeshConversionBodyGroupingNone,
                    extractConditionInput: ExtractMeshConversionOptions,
                    operationToPerform: SetSystemWritable,
                    affectingMemberNames: new List<string> { "ProcessLineBodies" }
                );

            yield return new ApplicabilityFilter
                (
                    memberName: "MeshConversionOptionsEntity",
                    applyChangeConditaion: IsCreateGeometryUnchecked,
                    extractConditionInput: ExtractMeshConversionOptions,
                    operationToPerform: SetSystemWritable,
                    affectingMemberNames: new List<string> { "ProcessLineBodies" }
                );

            // Fills the BodyGroupingType dropdown's choices on every evaluation. The list varies
            // with the feature flag read in SetMeshConversionBodyGroupingOptions.
            yield return new ApplicabilityFilter
                (
                    memberName: "MeshConversionOptionsEntity",
                    applyChangeConditaion: AlwaysTrue,
                    extractConditionInput: ExtractMeshConversionOptions,
                    operationToPerform: SetMeshConversionBodyGroupingOptions,
                    affectingMemberNames: new List<string> { "BodyGroupingType" }
                );

        }

        /// <summary>
        /// Extracts simulation import options for reuse in multiple filters
        /// </summary>
        static object ExtractSimulationImportOptions(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {   
            // A null entity fails fast, before the project lookup and the static field write.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            var container = CurrentContext.AsCommandContext.Project.GetContainerObject(entity.Container, containerKey);
            // Stores the entity before binding so that UpdateGroupBasedOnSource, which only
            // receives a DataSpec, can find the Source of the object being evaluated.
            _currentSimulationImportOption = entity;
            // Binds the entity to SimulationImportOptions. The conditions that receive the result
            // throw on null or on any other type.
            return DataModelHelper.TryBind<SimulationImportOptions>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Updates simulation import group object name based on the source id
        /// </summary>
        static void UpdateGroupBasedOnSource(DataSpec dataSpec)
        {
            // A null spec leaves nothing to update.
            if (dataSpec == null)
            {
                return;
            }

            // Source is read from the entity stored by the last extraction, not from the spec.
            DataReference source = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, _currentSimulationImportOption, "Source");
            // When there is no source, or its container is missing or no longer alive, the
            // existing group heading is kept.
            if (source == null || source.Container == null || !source.Container.IsAlive)
            {
                return;
            }

            // Looks up the system owning the source container and uses its DisplayText in the
            // heading.
            DataReference system = ProjectHierarchyHelpers.GetSystemForContainer(CurrentContext.AsQueryContext, source.Container);
            string displayText = DataModelHelper.GetProperty<string>(Melmedex.Core.Commands.CurrentContext.AsQueryContext, system, "DisplayText");
            // For example, a DisplayText of "Static" and a container Name of "SYS" give "Transfer
            // Settings for Static (Component ID: SYS)".
            string group = Melmedex.Core.Locale.Message.Format("Transfer Settings for {0} (Component ID: {1})", displayText, source.Container.Name);
            dataSpec.Group = group;
        }

        /// <summary>
        /// Sets the member as visible.
        /// </summary>
        /// <param name="dataSpec">The dataSpec.</param>
        static void ShowOption(DataSpec dataSpec)
        {
            // Null specs are ignored. A non-null spec gets Basic exposure.
            if (dataSpec != null)
            {
                dataSpec.Exposure = ExposureLevel.Basic;
            }
        }

        /// <summary>
        /// Sets the member as hide for beginners.
        /// </summary>
        /// <param name="dataSpec">The dataSpec.</param>
        static void HideOption(DataSpec dataSpec)
        {
            // Null specs are ignored. A non-null spec gets HideForBeginners exposure, the value
            // ShowOption reverses.
            if (dataSpec != null)
            {
                dataSpec.Exposure = ExposureLevel.HideForBeginners;
            }
        }

        /// <summary>
        /// Checks for always true
        /// </summary>
        static bool AlwaysTrue(object extractedData)
        {
            // Used as the condition wherever an operation must run on every evaluation.
            return true;
        }
        /// <summary>
        /// Checks if RenameBasedOnUserSpecifiedTag option is false and then returns true
        /// </summary>
        /// <param name="extractedData">The object returned by the extract delegate</param>
        /// <returns>Returns true if RenameBasedOnUserSpecifiedTag option is not true</returns>
        static bool IsRenameNotBasedOnUserSpecifiedTag(object extractedData)
        {
            // Negation of the check below, so its null and wrong-type exceptions pass straight
            // through.
            return !IsRenameBasedOnUserSpecifiedTag(extractedData);
        }

        /// <summary>
        /// Checks if RenameBasedOnUserSpecifiedTag option  is true and then returns true
        /// </summary>
        /// <param name="extractedData">The object returned by the extract delegate</param>
        /// <returns>Returns true if RenameBasedOnUserSpecifiedTag option is true</returns>
        static bool IsRenameBasedOnUserSpecifiedTag(object extractedData)
        {
            // Null and wrong-type inputs throw instead of returning false, so a bad extraction
            // stops the filter rather than silently hiding the tag.
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }
            var importOptions = extractedData as SimulationImportOptions;
            if (importOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }
            // Takes the first GeneralModelAssemblyProperties object in the import options' own
            // container, if there is one.
            var assemblyProperties = importOptions.Container.GetDataObjectsByType("GeneralModelAssemblyProperties").TryFirst() as GeneralModelAssemblyProperties;
            // With no assembly properties object the result is false, so UserSpecifiedTag ends up
            // hidden.
            return (assemblyProperties != null &&
                    assemblyProperties.ObjectRenaming == GeneralModelAssemblyProperties.ObjectRenamingTypeInMechanical.BasedOnUserInput);
        }

        /// <summary>
        /// Checks if given data reference has multiple source.
        /// </summary>
        /// <param name="extractedData">The object returned by the extract conditon extractor delegate.</param>
        /// <returns>True or False</returns>
        internal static bool HasMultipleSources(object extractedData)
        {
            // Null throws. The direct cast below also throws InvalidCastException for anything
            // that is not a DataContainerReference.
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            var dataContainer = (DataContainerReference)extractedData;
            // Collects the model assembly data providers for the container, with bExcludeSlaves
            // set to true.
            var validDataProviderContainers = ModelSourceHelper.GetModelAssemblyDataProviders(dataContainer, bExcludeSlaves: true);
            // Two or more providers count as multiple sources right away.
            if (validDataProviderContainers.Count > 1)
            {
                return true;
            }

            DataReference prevImportOptions = null;
            // With exactly one provider, looks up the import options tied to that provider. With
            // zero providers the reference stays null and the result is false.
            if(validDataProviderContainers.Count == 1)
            {
                prevImportOptions = ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(CurrentContext.AsQueryContext, dataContainer, validDataProviderContainers[0]);
            }
            // A single provider still counts as multiple when its import options request copies.
            // For example, one provider with NumberOfCopies 2 gives true, and the same provider
            // with 0 gives false.
            return prevImportOptions != null && 
                   DataModelHelper.GetProperty<int>(CurrentContext.AsQueryContext, prevImportOptions, "NumberOfCopies") > 0;
        }

        /// <summary>
        /// Checks if given data reference has single source.
        /// </summary>
        /// <param name="extractedData">The object returned by the extract conditon extractor delegate.</param>
        /// <returns>True or False</returns>
        internal static bool HasSingleSource(object extractedData)
        {
            // Exact complement, so the provider lookup runs again for this filter.
            return !HasMultipleSources(extractedData);
        }

        /// <summary>
        /// Determines whether the numberOfCopies is greater than zero.
        /// </summary>
        /// <param name="extractedData">The object returned by the extract delegate.</param>
        /// <exception cref="ArgumentNullException">extractedData</exception>
        static bool IsNumberOfCopiesGreaterThanZero(object extractedData)
        {
            // Null and non-SimulationImportOptions inputs throw rather than returning false.
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }
            var importOptions = extractedData as Simulation.Core.DataModel.SimulationImportOptions;
            if (importOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }

            // True for 1 and above. 0 and negative counts fall to the complementary check below.
            return importOptions.NumberOfCopies > 0;
        }

        /// <summary>
        /// Determines whether the NumberOfCopies is less than one.
        /// </summary>
        /// <param name="extractedData">The object returned by the extract delegate.</param>
        /// <exception cref="ArgumentNullException">extractedData</exception>
        static bool IsNumberOfCopiesLessThanOne(object extractedData)
        {
            // Same validation as the greater-than-zero check, so both members of each pair fail
            // the same way on bad input.
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }
            var importOptions = extractedData as Simulation.Core.DataModel.SimulationImportOptions;
            if (importOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }

            // True for 0 and any negative value, the exact complement of NumberOfCopies > 0.
            return importOptions.NumberOfCopies < 1;
        }
        
        /// <summary>
        /// Finds the model data object for the entity's container, used by the LengthUnit access
        /// filters.
        /// </summary>
        static object ExtractModel(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Takes the first "MechanicalModel" reference in the entity's container, or null if
            // there is none.
            var modelConfiguration = ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsCommandContext, entity.Container, "MechanicalModel").TryFirst();

            // With no model reference this returns null, which IsModelAttached treats as false and
            // IsModelEmpty as true.
            return modelConfiguration != null ? DataModelHelper.TryBind<Simulation.Core.DataModel.ModelLevelDataObject>(CurrentContext.AsQueryContext, modelConfiguration) : null;
        }

        /// <summary>
        /// Returns the entity's container itself. HasMultipleSources and HasSingleSource expect it
        /// as a DataContainerReference.
        /// </summary>
        static object ExtractModelContainer(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            return entity.Container;
        }

        /// <summary>
        /// Gives the member system access. Null specs are ignored.
        /// </summary>
        static void SetSystemWritable(DataSpec dataSpec)
        {
            if (dataSpec != null)
            {
                dataSpec.Access = SpecAccess.System;
            }
        }

        /// <summary>
        /// Gives the member user access. This reverses SetSystemWritable.
        /// </summary>
        static void SetUserWritable(DataSpec dataSpec)
        {
            if (dataSpec != null)
            {
                dataSpec.Access = SpecAccess.User;
            }
        }

        /// <summary>
        /// A missing model counts as not attached rather than as an error.
        /// </summary>
        static bool IsModelAttached(object extractedData)
        {
            if (extractedData == null)
            {
                return false;
            }
            // A non-null value of another type throws instead of being treated as detached.
            var modelData = extractedData as Simulation.Core.DataModel.ModelLevelDataObject;
            if (modelData == null)
            {
                throw new InvalidCastException("Can not cast extractedData as ModelLevelDataObject");
            }

            // Attached means a model id of 1 or more.
            return modelData.ModelId > 0;
        }

        /// <summary>
        /// A missing model counts as empty, mirroring IsModelAttached.
        /// </summary>
        static bool IsModelEmpty(object extractedData)
        {
            if (extractedData == null)
            {
                return true;
            }
            var modelData = extractedData as Simulation.Core.DataModel.ModelLevelDataObject;
            if (modelData == null)
            {
                throw new InvalidCastException("Can not cast extractedData as ModelLevelDataObject");
            }

            // Empty means a model id of 0 or below. For example, an id of 0 gives true here and
            // false in IsModelAttached.
            return modelData.ModelId < 1;
        }

        /// <summary>
        /// False whenever the attach type cannot be found, so a missing source never hides the
        /// 3D-only members.
        /// </summary>
        static bool IsSourceModelTwoDimensional(object extractedData)
        {
            GeometryAttachType attachType;
            if (!GetGeometryAttachType(extractedData, out attachType))
                return false;

            return attachType == GeometryAttachType.TwoDimensional;
        }

        /// <summary>
        /// False whenever the attach type cannot be found, so a missing source never shows the
        /// 3D-only members either.
        /// </summary>
        static bool IsSourceModelThreeDimensional(object extractedData)
        {
            GeometryAttachType attachType;
            if (!GetGeometryAttachType(extractedData, out attachType))
                return false;

            return attachType == GeometryAttachType.ThreeDimensional;
        }

        /// <summary>
        /// Returns false with Unknown when the source container or its model cannot be reached. It
        /// throws for null or wrongly typed input, and returns true once an attach type has been
        /// read or refreshed.
        /// </summary>
        static bool GetGeometryAttachType(object extractedData, out GeometryAttachType attachType)
        {
            // Sets the out value first so every path, including the exceptions, leaves it
            // assigned.
            attachType = GeometryAttachType.Unknown;
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }
            var importOptions = extractedData as SimulationImportOptions;
            if (importOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }
            // No source container means no model to inspect.
            if (importOptions.Source.Container == null)
            {
                return false;
            }
            // A container that is no longer alive is treated like a missing one.
            if (!importOptions.Source.Container.IsAlive)
            {
                return false;
            }

            // Resolves the model object held in the source container.
            var mechanicalModel = ProjectHierarchyHelpers.GetModelObjectDataReference(CurrentContext.AsQueryContext, importOptions.Source.Container);

            if (mechanicalModel == null)
            {
                return false;
            }

            // Reads the stored AttachType property of that model.
            attachType = DataModelHelper.GetProperty<GeometryAttachType>(CurrentContext.AsQueryContext, mechanicalModel, "AttachType");

            // Intermediate Mechanical Models predating 18.1 will not have the value of AttachType 
            // set on MechanicalModel containers. Refresh it.
            if (attachType == GeometryAttachType.Unknown)
            {
                // If the refresh also yields Unknown, this still returns true, and neither the 2D
                // nor the 3D check matches.
                attachType = RefreshHelper.GetAttachType(CurrentContext.AsCommandContext, importOptions.Source.Container);
            }

            return true;
        }

        /// <summary>
        /// Binds the entity as MeshConversionOptions for the conversion filters.
        /// </summary>
        static object ExtractMeshConversionOptions(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Each condition that receives this result throws on null or on any other type.
            return DataModelHelper.TryBind<MeshConversionOptions>(CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Instance method, used as the condition that locks BodyGroupingType.
        /// </summary>
        bool IsMeshConversionAnalysisType2D(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }
            var meshConversionOptions = extractedData as MeshConversionOptions;
            if (meshConversionOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as MeshConversionOptions");
            }

            // Compares against TwoDimensional only, so a three-dimensional or Unknown analysis
            // type leaves the spec's access unchanged.
            return meshConversionOptions.GeometryImportAnalysisType == GeometryAttachType.TwoDimensional;
        }

        /// <summary>
        /// Only an EnumSpec of BodyGroupingType is changed. Any other spec type, or null, is
        /// ignored.
        /// </summary>
        void SetMeshConversionBodyGroupingOptions(DataSpec dataSpec)
        {
            var body = dataSpec as EnumSpec<BodyGroupingType>;

            if (body != null)
            {
                string[] options;
                string[] optionLabels;

                // The feature flag is checked each time the filter runs, so the list follows the
                // flag's current state.
                if (Features.Current.GetFeatureState("Mechanical.ExternalModelNoGrouping").IsEnabled)
                {
                    // With the flag on, NoGrouping is offered first. options and optionLabels are
                    // parallel arrays and must stay the same length and order.
                    options = new string[] { BodyGroupingType.NoGrouping.ToString(), BodyGroupingType.MaterialNumber.ToString(), BodyGroupingType.MaterialNumberAndThickness.ToString() };
                    optionLabels = new string[] { "No Grouping", "Material Number", "Material Number and Thickness" }; 
                }
                else
                {
                    // With the flag off, only the two material-based choices are offered.
                    options = new string[] { BodyGroupingType.MaterialNumber.ToString(), BodyGroupingType.MaterialNumberAndThickness.ToString() };
                    optionLabels = new string[] { "Material Number", "Material Number and Thickness" };
                }
                
                // Both arrays are assigned together so the values and labels stay matched.
                body.Options = options;
                body.OptionLabels = optionLabels;
            }
        }

        /// <summary>
        /// Locks ProcessLineBodies when NoGrouping is selected.
        /// </summary>
        bool IsMeshConversionBodyGroupingNone(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }
            var _meshConversionOptions = extractedData as MeshConversionOptions;
            if (_meshConversionOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as MeshConversionOptions");
            }
            // Requires the feature flag as well, so a stored NoGrouping value does not lock
            // ProcessLineBodies while the flag is off.
            return Features.Current.GetFeatureState("Mechanical.ExternalModelNoGrouping").IsEnabled && _meshConversionOptions.BodyGroupingType == BodyGroupingType.NoGrouping;
        }

        /// <summary>
        /// Locks ProcessLineBodies when geometry creation is off.
        /// </summary>
        bool IsCreateGeometryUnchecked(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }
            var _meshConversionOptions = extractedData as MeshConversionOptions;
            if (_meshConversionOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as MeshConversionOptions");
            }
            // Also depends on the grouping feature flag. With the flag off, this returns false
            // whatever CreateGeometry holds.
            return Features.Current.GetFeatureState("Mechanical.ExternalModelNoGrouping").IsEnabled && _meshConversionOptions.CreateGeometry == false;
        }
    }
}
