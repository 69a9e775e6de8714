/*
 * Drives which meshing import and mesh assembly options are visible, editable and grouped,
 * depending on the current state of the data model. RegisterApplicabilityFilters returns a list of
 * filters. Each filter pairs an extractor (the object it reads), a condition on that object, an
 * action on the named members' DataSpecs, and the list of those member names. Most conditions come
 * in complementary pairs, such as copies above zero or below one, and model attached or empty, so
 * exactly one of each pair's actions applies. ExtractMeshingImportOptions stores the entity it
 * last read in a static field, and UpdateGroupBasedOnSource later reads that field to build the
 * group heading. Group updates are therefore only correct after an extraction for the same entity.
 */
namespace Melmedex.Meshing.Core
{
    using Melmedex.Addins.Infrastructure.Applicability;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Meshing.Core.Commands;
    using Melmedex.Meshing.Core.DataModel;
    using Melmedex.Meshing.Core.DataModel.StringConstants;
    using Melmedex.UI;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;

    using Core = Melmedex.Core.Commands;

    /// <summary>
    /// Applicability filter evaluator for Meshing active data model
    /// </summary>
    public class MeshApplicabilityFilterEvaluator
        : ApplicabilityFilterEvaluator
    {
        /// <summary>
        /// The meshing import options entity most recently extracted.
        /// </summary>
        static DataReference _currentMeshingImportOption;

        /// <summary>
        /// Container where the cached objects are stored on the root component.
        /// </summary>
        protected override ContainerKey ContainerKey
        {
            // The key is a fixed constant, so it is the same for every entity this evaluator
            // handles.
            get { return MeshingStringConstants.szMagicKey; }
        }

        /// <summary>
        /// Registers the applicability filters.
        /// </summary>
        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            // Because this method is an iterator, the filters are built lazily, and each
            // enumeration creates new instances. This filter and the next form a pair:
            // TransformOriginal is shown when at least one copy is requested and hidden when the
            // count is below one.
            yield return new ApplicabilityFilter(
                 "MeshingImportOptions",
                 new ChangeSpecCondition(IsNumberOfCopiesGreaterThanZero),
                 new ExtractConditionInput(ExtractMeshingImportOptions),
                 new ApplyApplicabilityChangeToMember(ShowOption),
                 new List<string> { "RigidTransform.TransformOriginal" },
                 true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsNumberOfCopiesLessThanOne),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(HideOption),
                new List<string> { "RigidTransform.TransformOriginal" },
                true);

            // The next six filters give OriginZ, ThetaYZ and ThetaZX the same rule. They are
            // hidden for a two-dimensional source and shown for a three-dimensional one. If the
            // source has no model object, or another attach type, both conditions are false and
            // the exposure is left as it was.
            yield return new ApplicabilityFilter(
                 "MeshingImportOptions",
                 new ChangeSpecCondition(IsSourceMeshTwoDimensional),
                 new ExtractConditionInput(ExtractMeshingImportOptions),
                 new ApplyApplicabilityChangeToMember(HideOption),
                 new List<string> { "RigidTransform.OriginZ" },
                 true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsSourceMeshThreeDimensional),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(ShowOption),
                new List<string> { "RigidTransform.OriginZ" },
                true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsSourceMeshTwoDimensional),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(HideOption),
                new List<string> { "RigidTransform.ThetaYZ" },
                true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsSourceMeshThreeDimensional),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(ShowOption),
                new List<string> { "RigidTransform.ThetaYZ" },
                true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsSourceMeshTwoDimensional),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(HideOption),
                new List<string> { "RigidTransform.ThetaZX" },
                true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsSourceMeshThreeDimensional),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(ShowOption),
                new List<string> { "RigidTransform.ThetaZX" },
                true);

            // UserSpecifiedTag is shown only while the sibling GeneralMeshAssemblyProperties sets
            // object renaming to BasedOnUserInput. The next filter hides it in every other case,
            // including when no such properties object exists.
            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(this.IsRenameBasedOnUserSpecifiedTag),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(ShowOption),
                new List<string> { "UserSpecifiedTag" },
                true);

            yield return new ApplicabilityFilter(
               "MeshingImportOptions",
               new ChangeSpecCondition(this.IsRenameNotBasedOnUserSpecifiedTag),
               new ExtractConditionInput(ExtractMeshingImportOptions),
               new ApplyApplicabilityChangeToMember(HideOption),
               new List<string> { "UserSpecifiedTag" },
               true);

            // Unlike the other import option filters, this pair reads the entity's container
            // rather than the bound options, because it counts the model assemblies in the whole
            // container.
            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(HasMultipleSources),
                new ExtractConditionInput(ExtractMeshContainer),
                new ApplyApplicabilityChangeToMember(ShowOption),
                new List<string> { "GroupObjectsBySource" },
                true);

            yield return new ApplicabilityFilter(
               "MeshingImportOptions",
               new ChangeSpecCondition(HasSingleSource),
               new ExtractConditionInput(ExtractMeshContainer),
               new ApplyApplicabilityChangeToMember(HideOption),
               new List<string> { "GroupObjectsBySource" },
               true);
            // These four unconditional filters give NumberOfCopies,
            // RenumberMeshElementsAutomatically, RigidTransform and UserSpecifiedTag the same
            // group heading, which names the source system. They depend on
            // _currentMeshingImportOption having been set by ExtractMeshingImportOptions.
            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(AlwaysTrue),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource),
                new List<string>() { "NumberOfCopies" },
                true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(AlwaysTrue),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource),
                new List<string>() { "RenumberMeshElementsAutomatically" },
                true);

             yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(AlwaysTrue),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource),
                new List<string>() { "RigidTransform" },
                true);

            // update the group name of the user specified tag based on the source
            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(AlwaysTrue),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource),
                new List<string>() { "UserSpecifiedTag" },
                true);

            // LengthUnit becomes system-controlled once a MechanicalModel with a positive ModelId
            // exists. It stays user-editable when there is no model or its id is below one. For
            // example, ModelId 0 leads to SetUserWritable.
            yield return new ApplicabilityFilter(
                "GeneralMeshAssemblyProperties",
                new ChangeSpecCondition(IsModelAttached),
                new ExtractConditionInput(ExtractModel),
                new ApplyApplicabilityChangeToMember(SetSystemWritable),
                new List<string> { "LengthUnit" },
                true);

            yield return new ApplicabilityFilter(
                "GeneralMeshAssemblyProperties",
                new ChangeSpecCondition(IsModelEmpty),
                new ExtractConditionInput(ExtractModel),
                new ApplyApplicabilityChangeToMember(SetUserWritable),
                new List<string> { "LengthUnit" },
                true);

            // Renumbering is locked to system access while copies are requested (for example
            // NumberOfCopies 2). It returns to user access when the count is 0 or negative.
            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsNumberOfCopiesGreaterThanZero),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(SetSystemWritable),
                new List<string> { "RenumberMeshElementsAutomatically" },
                true);

            yield return new ApplicabilityFilter(
                "MeshingImportOptions",
                new ChangeSpecCondition(IsNumberOfCopiesLessThanOne),
                new ExtractConditionInput(ExtractMeshingImportOptions),
                new ApplyApplicabilityChangeToMember(SetUserWritable),
                new List<string> { "RenumberMeshElementsAutomatically" },
                true);
        }

        /// <summary>
        /// Determines whether object renaming is not based on the user specified tag.
        /// </summary>
        /// <param name="extractedData">instances extracted from USER data model</param>
        /// <returns>Returns true when object renaming is not set to BasedOnUserInput,
        /// returns false otherwise.</returns>
        private bool IsRenameNotBasedOnUserSpecifiedTag(object extractedData)
        {
            // This is the exact negation, so it throws for null or wrongly typed input in the same
            // way as its counterpart.
            return !this.IsRenameBasedOnUserSpecifiedTag(extractedData);
        }

        /// <summary>
        /// Determines whether object renaming is based on the user specified tag.
        /// </summary>
        /// <param name="extractedData">instances extracted from USER data model</param>
        /// <returns>Returns true when object renaming is set to BasedOnUserInput,
        /// returns false otherwise.</returns>
        private bool IsRenameBasedOnUserSpecifiedTag(object extractedData)
        {
            // Null and non-MeshingImportOptions input throw instead of returning false, so an
            // extraction failure surfaces as an exception.
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            MeshingImportOptions meshingImportOptions = extractedData as MeshingImportOptions;

            if (meshingImportOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as MeshingImportOptions");
            }

            // The renaming mode is not stored on the import options. It is read from the first
            // GeneralMeshAssemblyProperties object in the same container.
            GeneralMeshAssemblyProperties generalMeshAssemblyProperties = ListOperations
                .TryFirst(meshingImportOptions.Container
                .GetDataObjectsByType(nameof(GeneralMeshAssemblyProperties))) as GeneralMeshAssemblyProperties;

            // A missing properties object counts as not BasedOnUserInput, so the tag is hidden
            // rather than causing an error.
            return generalMeshAssemblyProperties != null &&
                generalMeshAssemblyProperties.ObjectRenaming ==
                GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing.BasedOnUserInput;
        }

        /// <summary>
        /// Extracts the meshing import options.
        /// </summary>
        /// <param name="containerKey">The container key.</param>
        /// <param name="entity">The entity.</param>
        /// <param name="entityState">State of the entity.</param>
        private static object ExtractMeshingImportOptions(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            // A null entity throws before the static field is touched, so the previous value stays
            // in place.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The raw reference is kept because UpdateGroupBasedOnSource receives only a DataSpec
            // and needs this entity to find the source. The field is static, so it is shared by
            // every instance and holds whichever entity was extracted last.
            _currentMeshingImportOption = entity;

            // Binding goes through the current query context. What the filters receive is whatever
            // TryBind returns, and the conditions throw if that is null.
            return DataModelHelper.TryBind<MeshingImportOptions>(Core.CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Updates the group based on source.
        /// </summary>
        /// <param name="dataSpec">The data specification.</param>
        private static void UpdateGroupBasedOnSource(DataSpec dataSpec)
        {
            // A null spec is ignored quietly, as in the other apply actions.
            if (dataSpec == null)
            {
                return;
            }

            // The source is read from the most recently extracted import options, not from the
            // spec. If the extraction has not run yet, this call receives the field's unset value.
            var source = DataModelHelper.GetProperty<DataReference>(Core.CurrentContext.AsQueryContext, _currentMeshingImportOption, "Source");
            // The heading combines the display text of the system that owns the source's container
            // with that container's name. The result has the form "Transfer Settings for <system
            // display text> (Component ID: <container name>)".
            var system = ProjectHierarchyHelpers.GetSystemForContainer(Core.CurrentContext.AsQueryContext, source.Container);
            var systemName = DataModelHelper.GetProperty<string>(Core.CurrentContext.AsQueryContext, system, "DisplayText");
            var groupText = Message.Format("Transfer Settings for {0} (Component ID: {1})", systemName, source.Container.Name);
            // Assigning Group places the member under that heading. All four members using this
            // action therefore end up in the same group for a given source.
            dataSpec.Group = groupText;
        }

        /// <summary>
        /// Shows the Cell
        /// </summary>
        /// <param name="dataSpec">The Data Specification to show</param>
        private static void ShowOption(DataSpec dataSpec)
        {
            // Showing means full read-write exposure, not merely read-only visibility.
            if (dataSpec != null)
            {
                dataSpec.Exposure = ExposureLevel.ReadWrite;
            }
        }

        /// <summary>
        /// Hide the Cell
        /// </summary>
        /// <param name="dataSpec">The Data Specification to hide</param>
        private static void HideOption(DataSpec dataSpec)
        {
            // A hidden member keeps its value. Only its exposure changes.
            if (dataSpec != null)
            {
                dataSpec.Exposure = ExposureLevel.Hidden;
            }
        }

        /// <summary>
        /// Method returns true.
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns>Returns true always</returns>
        private static bool AlwaysTrue(object extractedData)
        {
            // The extracted data is ignored, so every filter using this condition always applies
            // its action.
            return true;
        }

        /// <summary>
        /// Determines whether the Number of copies is greater than zero.
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsNumberOfCopiesGreaterThanZero(object extractedData)
        {
            // Null or mistyped input throws rather than being treated as zero copies.
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            MeshingImportOptions meshingImportOptions = extractedData as MeshingImportOptions;

            if (meshingImportOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as MeshingImportOptions");
            }

            // Together with IsNumberOfCopiesLessThanOne this splits every integer count: for
            // example, 1 or more returns true here, and 0 or a negative value returns true there.
            return meshingImportOptions.NumberOfCopies > 0;
        }

        /// <summary>
        /// Determines whether the Number of copies is less than one.
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsNumberOfCopiesLessThanOne(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            MeshingImportOptions meshingImportOptions = extractedData as MeshingImportOptions;

            if (meshingImportOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as MeshingImportOptions");
            }

            // Below one covers both 0 and negative counts.
            return meshingImportOptions.NumberOfCopies < 1;
        }

        /// <summary>
        /// Extract the model
        /// </summary>
        /// <param name="containerKey"></param>
        /// <param name="entity">The entity.</param>
        /// <param name="entityState">State of the entity.</param>
        /// <returns></returns>
        static object ExtractModel(
            ContainerKey containerKey,
            DataReference entity,
            IDictionary<string, object> entityState)
        {
            // A null entity throws here. A missing model, on the other hand, is reported by
            // returning null.
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The MechanicalModel lookup uses the command context and searches the entity's own
            // container. Only the first match is used.
            DataReference model = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(
                Core.CurrentContext.AsCommandContext,
                entity.Container,
                "MechanicalModel"));

            // When no model reference is found, null is returned. IsModelEmpty treats null as
            // empty and IsModelAttached treats it as not attached, so the pair stays
            // complementary.
            return model != null
                ? DataModelHelper.TryBind<ModelLevelDataObject>(Core.CurrentContext.AsQueryContext, model)
                : null;
        }

        /// <summary>
        /// Set the systeminput applicable.
        /// </summary>
        /// <param name="dataSpec">The Data Specification to show</param>
        private static void SetSystemWritable(DataSpec dataSpec)
        {
            // A null spec leaves nothing to change, so the method returns without error.
            if (dataSpec == null)
            {
                return;
            }

            // ReadSystem marks the value as set by the system and not editable by the user.
            dataSpec.Access = SpecAccess.ReadSystem;
        }

        /// <summary>
        /// Set the User input applicable.
        /// </summary>
        /// <param name="dataSpec">The Data Specification to show</param>
        private static void SetUserWritable(DataSpec dataSpec)
        {
            if (dataSpec == null)
            {
                return;
            }

            // ReadWriteUser gives editing back to the user.
            dataSpec.Access = SpecAccess.ReadWriteUser;
        }

        /// <summary>
        /// Determines whether [is Model Attached] [the specified extracted data].
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsModelAttached(object extractedData)
        {
            // A null result from ExtractModel means no model, so this returns false instead of
            // throwing.
            if (extractedData == null)
            {
                return false;
            }

            // Any non-null input that is not a ModelLevelDataObject throws.
            ModelLevelDataObject modelLevelDataObject = extractedData as ModelLevelDataObject;

            if (modelLevelDataObject == null)
            {
                throw new InvalidCastException("Can not cast extractedData as ModelLevelDataObject");
            }

            // A ModelId of 1 or more counts as attached, for example 3. Exactly 0 does not.
            return modelLevelDataObject.ModelId > 0;
        }

        /// <summary>
        /// Determines whether [is Model Empty] [the specified extracted data].
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsModelEmpty(object extractedData)
        {
            // This mirrors IsModelAttached: null counts as empty.
            if (extractedData == null)
            {
                return true;
            }

            ModelLevelDataObject modelLevelDataObject = extractedData as ModelLevelDataObject;

            if (modelLevelDataObject == null)
            {
                throw new InvalidCastException("Can not cast extractedData as ModelLevelDataObject");
            }

            // Below one is the exact complement of IsModelAttached's test for a positive id.
            return modelLevelDataObject.ModelId < 1;
        }

        /// <summary>
        /// Determines whether [is Beta On] [the specified extracted data].
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsBetaOn(object extractedData)
        {
            // Null input throws, even though the result does not depend on the data.
            if (extractedData == null)
            {
                throw new System.ArgumentNullException("extractedData", "extractedData may not be null");
            }

            // The answer comes from the global beta-options setting, not from the extracted data.
            return OptionsHelper.ShowBetaOptions;
        }

        /// <summary>
        /// Determines whether [is Beta Off] [the specified extracted data].
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsBetaOff(object extractedData)
        {
            if (extractedData == null)
            {
                throw new System.ArgumentNullException("extractedData", "extractedData may not be null");
            }

            // This is the negation of the same global setting, with the same null check.
            return !OptionsHelper.ShowBetaOptions;
        }

        /// <summary>
        /// Determines whether [is Source Mesh Two Dimensional] [the specified extracted data].
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsSourceMeshTwoDimensional(object extractedData)
        {
            // Null or wrongly typed input throws before any lookup is made.
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            MeshingImportOptions meshingImportOptions = extractedData as MeshingImportOptions;
            if (meshingImportOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }

            // The dimensionality comes from the model object in the source's container, not from
            // the import options themselves.
            DataReference simulationObject = ProjectHierarchyHelpers.GetModelObjectDataReference(
                Core.CurrentContext.AsQueryContext, meshingImportOptions.Source.Container);
            // A source without a model object counts as neither two- nor three-dimensional.
            if (simulationObject == null)
            {
                return false;
            }

            // AttachType is read from that model object through the query context.
            GeometryAttachType type = DataModelHelper.GetProperty<GeometryAttachType>(
                Core.CurrentContext.AsQueryContext,
                simulationObject,
                "AttachType");
            // The test uses equality, so attach types other than TwoDimensional return false here.
            return type == GeometryAttachType.TwoDimensional;
        }

        /// <summary>
        /// Determines whether [is Source Mesh Three Dimensional] [the specified extracted data].
        /// </summary>
        /// <param name="extractedData">The extracted data.</param>
        /// <returns></returns>
        private static Boolean IsSourceMeshThreeDimensional(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            MeshingImportOptions meshingImportOptions = extractedData as MeshingImportOptions;
            if (meshingImportOptions == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptions");
            }

            DataReference simulationObject = ProjectHierarchyHelpers.GetModelObjectDataReference(
                Core.CurrentContext.AsQueryContext, meshingImportOptions.Source.Container);
            if (simulationObject == null)
            {
                return false;
            }

            GeometryAttachType type = DataModelHelper.GetProperty<GeometryAttachType>(
                Core.CurrentContext.AsQueryContext,
                simulationObject,
                "AttachType");
            // This returns true only for ThreeDimensional, so another attach type leaves both
            // conditions false.
            return type == GeometryAttachType.ThreeDimensional;
        }

        /// <summary>
        /// Determines if there are multiple sources attached to the Mesh Assembly
        /// </summary>
        /// <param name="extractedData"></param>
        /// <returns></returns>
        internal static bool HasMultipleSources(object extractedData)
        {
            // Null throws. The hard cast below throws InvalidCastException for any other type.
            if (extractedData == null)
            {
                throw new System.ArgumentNullException("extractedData", "extractedData may not be null");
            }

            // Get the container
            DataContainerReference dataProvider = (DataContainerReference)extractedData;

            // Get the first set of model data providers which is actually model/mesh assemblies
            var assemblies = ModelSourceHelper.GetModelAssemblyDataProviders(dataProvider);

            // Two or more model assemblies always count as multiple sources.
            if(assemblies.Count > 1)
            {
                return true;
            }
            else
            {
                // With zero assemblies this stays null, and the method returns false.
                DataReference timportOptions = null;
                // A single assembly still counts as multiple when its import options request
                // copies. For example, one assembly with NumberOfCopies 2 returns true, while
                // NumberOfCopies 0 returns false.
                if(assemblies.Count == 1)
                {
                    // The import options for that assembly are looked up by source within this
                    // container.
                    timportOptions = ProjectHierarchyHelpers.GetMeshImportOptionsBySource(
                    Core.CurrentContext.AsQueryContext, dataProvider, assemblies[0]);
                }

                // Retrive the number of copies
                return (timportOptions != null && DataModelHelper.GetProperty<Int32>(Core.CurrentContext.AsQueryContext, timportOptions, "NumberOfCopies") > 0);
            }
        }

        /// <summary>
        /// This is the exact negation of HasMultipleSources, so zero assemblies also count as a
        /// single source, and null input throws.
        /// </summary>
        internal static bool HasSingleSource(object extractedData)
        {
            return !HasMultipleSources(extractedData);
        }

        /// <summary>
        /// Extracts the container of the given entity.
        /// </summary>
        /// <param name="containerKey"></param>
        /// <param name="entity">The entity.</param>
        /// <param name="entityState">State of the entity.</param>
        private static object ExtractMeshContainer(
            ContainerKey containerKey,
            DataReference entity,
            IDictionary<string, object> entityState)
        {
            // A null entity throws rather than producing a null container.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The container itself is returned unbound. HasMultipleSources casts it to
            // DataContainerReference.
            return entity.Container;
        }
    }
}
