/*
 * Decides how the option fields of three simulation result settings objects are shown in the
 * property UI: whether each one is visible, which group it is placed in, and whether the user may
 * edit it. RegisterApplicabilityFilters lists every rule as an ApplicabilityFilter, built from a
 * condition, an extractor and an action, aimed at named members of one entity type. Each extractor
 * binds the raw data reference to its typed model object and records it in a static field. The
 * conditions read that object, or global settings, to return true or false. When a condition
 * holds, its action changes the Exposure, Group or Access of the targeted data spec.
 */
namespace Melmedex.Simulation.Core
{
    using System;
    using System.Collections.Generic;
    using CoreCommands = global::Melmedex.Core.Commands;
    using CoreDataModel = global::Melmedex.Core.DataModel;
    using ProjectSystem = global::Melmedex.Core.DataModel.ProjectSystem;
    using StaticHelpers = global::Melmedex.Addins.Infrastructure.StaticHelpers;
    using DataSpecs = global::Melmedex.Core.DataSpecs;

    using ApplicabilityFilter = global::Melmedex.Addins.Infrastructure.Applicability.ApplicabilityFilter;
    using ApplicabilityFilterEvaluator = global::Melmedex.Addins.Infrastructure.Applicability.ApplicabilityFilterEvaluator;
    using ApplyApplicabilityChangeToMember = global::Melmedex.Addins.Infrastructure.Applicability.ApplyApplicabilityChangeToMember;
    using ChangeSpecCondition = global::Melmedex.Addins.Infrastructure.Applicability.ChangeSpecCondition;
    using ExtractConditionInput = global::Melmedex.Addins.Infrastructure.Applicability.ExtractConditionInput;

    /// <inheritdoc />
    public class ResultApplicabilityFilterEvaluator : ApplicabilityFilterEvaluator
    {
        /// <summary>
        /// Holds the last SimulationImportOptionsForResult reference given to its extractor;
        /// static, so every evaluator instance shares it, and it is overwritten on each extraction.
        /// </summary>
        private static global::Melmedex.Core.DataModel.DataReference _currentSimulationImportOptionForResult;
        /// <summary>
        /// Last StaticOptionsForCdb reference seen by ExtractStaticOptionsForCdb, overwritten on
        /// each call and shared across instances.
        /// </summary>
        private static global::Melmedex.Core.DataModel.DataReference _currentStaticOptionsForCdb;
        /// <summary>
        /// Last ModalOptionsForCdb reference seen by ExtractModalOptionsForCdb, overwritten on each
        /// call and shared across instances.
        /// </summary>
        private static global::Melmedex.Core.DataModel.DataReference _currentModalOptionsForCdb;

        #region Overrides

        /// <inheritdoc/>
        protected override CoreDataModel.ProjectSystem.ContainerKey ContainerKey
        {
            // The key comes from a simulation string constant rather than from per-instance state,
            // so every evaluator of this type reports the same container key.
            get
            {
                return Simulation.Core.DataModel.StringConstants.SimulationStringConstants.szMagicKey;
            }
        }

        /// <inheritdoc />
        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            // Each filter names the entity type, the condition, the extractor that supplies the
            // condition's input, the action, and the member paths the action targets. Rules come
            // in opposite pairs, so the member is shown in one case and hidden in the other.
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsNumberOfCopiesGreaterThanZero), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(ShowOption), new[] { "RigidTransform.TransformOriginal" }, true);
            
            // Opposite of the rule above. With NumberOfCopies = 0, only
            // IsNumberOfCopiesLessThanOne holds and TransformOriginal is hidden; with 2, only the
            // greater-than-zero rule holds and it is shown.
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsNumberOfCopiesLessThanOne), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(HideOption), new[] { "RigidTransform.TransformOriginal" }, true);
            // OriginZ, ThetaYZ and ThetaZX each get a hide rule for a two-dimensional source and a
            // show rule for a three-dimensional one. If the attach type is neither, both
            // conditions return false and neither rule changes the exposure.
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsSourceModelTwoDimensional), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(HideOption), new[] { "RigidTransform.OriginZ" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsSourceModelThreeDimensional), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(ShowOption), new[] { "RigidTransform.OriginZ" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsSourceModelTwoDimensional), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(HideOption), new[] { "RigidTransform.ThetaYZ" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsSourceModelThreeDimensional), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(ShowOption), new[] { "RigidTransform.ThetaYZ" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsSourceModelTwoDimensional), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(HideOption), new[] { "RigidTransform.ThetaZX" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsSourceModelThreeDimensional), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(ShowOption), new[] { "RigidTransform.ThetaZX" }, true);

            // AlwaysTrue makes these grouping rules unconditional, so Time, Mode and ScaleFactor
            // on the static and modal Cdb options always land in the shared output settings group.
            yield return new ApplicabilityFilter("StaticOptionsForCdb", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new[] { "Time" }, true);
            yield return new ApplicabilityFilter("StaticOptionsForCdb", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractStaticOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new[] { "ScaleFactor" }, true);
            yield return new ApplicabilityFilter("ModalOptionsForCdb", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new[] { "Mode" }, true);
            yield return new ApplicabilityFilter("ModalOptionsForCdb", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractModalOptionsForCdb), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new[] { "ScaleFactor" }, true);

            // LengthUnit and Source are hidden in every case, because their condition is
            // AlwaysTrue and no rule anywhere shows them.
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(HideOption), new[] { "LengthUnit" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(HideOption), new[] { "Source" }, true);
            // These members of the import options go into the same group as the Cdb options, so
            // all of them appear together under one heading.
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new[] { "NumberOfCopies" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new[] { "RigidTransform" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(AlwaysTrue), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(UpdateGroupBasedOnSource), new[] { "RenumberMeshElementsAutomatically" }, true);
            // Access for RenumberMeshElementsAutomatically follows the copy count. With
            // NumberOfCopies above zero the field becomes read-only; at zero or below the user can
            // edit it.
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsNumberOfCopiesGreaterThanZero), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(SetSystemWritable), new[] { "RenumberMeshElementsAutomatically" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsNumberOfCopiesLessThanOne), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(SetUserWritable), new[] { "RenumberMeshElementsAutomatically" }, true);
            // Visibility of the same member depends only on the beta options setting, separate
            // from its access rules. The member therefore takes its group, access and exposure
            // from three independent pairs of filters.
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsBetaOn), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(ShowOption), new[] { "RenumberMeshElementsAutomatically" }, true);
            yield return new ApplicabilityFilter("SimulationImportOptionsForResult", new ChangeSpecCondition(IsBetaOff), new ExtractConditionInput(ExtractSimulationImportOptionsForResult), new ApplyApplicabilityChangeToMember(HideOption), new[] { "RenumberMeshElementsAutomatically" }, true);
        }

        #endregion

        #region ExtractConditions

        /// <summary>
        /// Throws on a null entity. Otherwise it loads the container object for the entity's
        /// container and key, stores the entity in the shared static field, and returns the result
        /// of TryBind as the input every SimulationImportOptionsForResult condition receives.
        /// </summary>
        private static object ExtractSimulationImportOptionsForResult(ProjectSystem.ContainerKey containerKey, CoreDataModel.DataReference entity, IDictionary<string, object> entityState)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            //Note: The returned container object is not going to be used here but is added because we need to wire the event handler for the chances of this class instance to be garbage collected.
            var containerObject = CoreCommands.CurrentContext.AsCommandContext.Project.GetContainerObject(entity.Container, containerKey);
            // Overwritten on every call, so after several entities are evaluated it points only at
            // the most recent one.
            _currentSimulationImportOptionForResult = entity;
            // The condition methods cast this returned object back to
            // SimulationImportOptionsForResult and throw if it is null or of another type, so
            // those conditions depend on this bind succeeding.
            return StaticHelpers.DataModelHelper.TryBind<Simulation.Core.DataModel.SimulationImportOptionsForResult>(CoreCommands.CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Same steps as the import options extractor, but it binds to StaticOptionsForCdb and
        /// records the entity in its own static field.
        /// </summary>
        private static object ExtractStaticOptionsForCdb(ProjectSystem.ContainerKey containerKey, CoreDataModel.DataReference entity, IDictionary<string, object> entityState)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Result is kept in a local only; the call is made for the same reason given in the
            // matching import options extractor.
            var containerObject = CoreCommands.CurrentContext.AsCommandContext.Project.GetContainerObject(entity.Container, containerKey);
            _currentStaticOptionsForCdb = entity;
            return StaticHelpers.DataModelHelper.TryBind<Simulation.Core.DataModel.StaticOptionsForCdb>(CoreCommands.CurrentContext.AsQueryContext, entity);
        }

        /// <summary>
        /// Same steps again for ModalOptionsForCdb. Its filters use AlwaysTrue, which ignores the
        /// returned object, so a failed bind does not stop those rules from applying.
        /// </summary>
        private static object ExtractModalOptionsForCdb(ProjectSystem.ContainerKey containerKey, CoreDataModel.DataReference entity, IDictionary<string, object> entityState)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            var containerObject = CoreCommands.CurrentContext.AsCommandContext.Project.GetContainerObject(entity.Container, containerKey);
            _currentModalOptionsForCdb = entity;
            return StaticHelpers.DataModelHelper.TryBind<Simulation.Core.DataModel.ModalOptionsForCdb>(CoreCommands.CurrentContext.AsQueryContext, entity);
        }

        #endregion

        #region Action Methods

        /// <summary>
        /// Sets the group to a fixed localized label on every call. Unlike the other actions it has
        /// no null check, so a null dataSpec throws here.
        /// </summary>
        private static void UpdateGroupBasedOnSource(DataSpecs.DataSpec dataSpec)
        {
            dataSpec.Group = Melmedex.Core.Locale.Message.Format("Transfer Output Settings");
        }

        /// <summary>
        /// A null dataSpec is ignored without error; otherwise the member is made visible.
        /// </summary>
        private static void ShowOption(DataSpecs.DataSpec dataSpec)
        {
            if (dataSpec != null)
            {
                dataSpec.Exposure = DataSpecs.ExposureLevel.Show;
            }
        }

        /// <summary>
        /// Mirror of ShowOption. It does nothing on null and hides the member otherwise.
        /// </summary>
        private static void HideOption(DataSpecs.DataSpec dataSpec)
        {
            if (dataSpec != null)
            {
                dataSpec.Exposure = DataSpecs.ExposureLevel.Hide;
            }
        }

        #endregion

        #region ChangeCondition

        /// <summary>
        /// Ignores its input entirely, including null, so the paired action always runs.
        /// </summary>
        private static bool AlwaysTrue(object extractedData)
        {
            return true;
        }

        /// <summary>
        /// Throws ArgumentNullException on null input and InvalidCastException when the input is
        /// not SimulationImportOptionsForResult. For example, 1 copy returns true and 0 returns
        /// false.
        /// </summary>
        private static bool IsNumberOfCopiesGreaterThanZero(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            var simulationImportOptionsForResult = extractedData as Simulation.Core.DataModel.SimulationImportOptionsForResult;

            if (simulationImportOptionsForResult == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptionsForResult");
            }

            return simulationImportOptionsForResult.NumberOfCopies > 0;
        }

        /// <summary>
        /// Exact complement of IsNumberOfCopiesGreaterThanZero for whole counts: 0 or a negative
        /// count returns true, 1 or more returns false. It applies the same null and type checks.
        /// </summary>
        private static bool IsNumberOfCopiesLessThanOne(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            var simulationImportOptionsForResult = extractedData as Simulation.Core.DataModel.SimulationImportOptionsForResult;

            if (simulationImportOptionsForResult == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptionsForResult");
            }

            return simulationImportOptionsForResult.NumberOfCopies < 1;
        }

        /// <summary>
        /// The input is checked only for null; the result comes entirely from the global
        /// ShowBetaOptions setting, so every entity gets the same answer.
        /// </summary>
        private static bool IsBetaOn(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            return Melmedex.UI.OptionsHelper.ShowBetaOptions;
        }

        /// <summary>
        /// Logical inverse of IsBetaOn, with the same null check, so exactly one of the paired beta
        /// filters fires.
        /// </summary>
        private static bool IsBetaOff(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            return ! Melmedex.UI.OptionsHelper.ShowBetaOptions;
        }

        /// <summary>
        /// Checks null and type first. It then finds the MechanicalModel entity in the options'
        /// container and reads its AttachType, and returns true only when that value is
        /// TwoDimensional.
        /// </summary>
        private static bool IsSourceModelTwoDimensional(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            var simulationImportOptionsForResult = extractedData as Simulation.Core.DataModel.SimulationImportOptionsForResult;

            if (simulationImportOptionsForResult == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptionsForResult");
            }

            // The container reference is taken from the bound options object itself, not from the
            // static field, so it always matches the entity being evaluated.
            var containerRef = simulationImportOptionsForResult.Container.ContainerReference;
            var protectedContext = CoreCommands.CurrentContext.AsCommandContext;
            var dataSourceHelper = new global::Melmedex.Simulation.Core.Commands.DataSourceHelper(protectedContext);
            var mechanicalModelDataRef = dataSourceHelper.GetEntity(containerRef, "MechanicalModel");
            // A container without a MechanicalModel entity counts as not two-dimensional; the
            // paired three-dimensional check also returns false, so OriginZ and the rotations keep
            // their current exposure.
            if (mechanicalModelDataRef == null)
            {
                return false;
            }
            else
            {
                //Read value from SpaceClaim data model
                var AttachTypeOnMechanicalModel = global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Melmedex.Simulation.Core.DataModel.GeometryAttachType>(CoreCommands.CurrentContext.AsQueryContext, mechanicalModelDataRef, "AttachType");

                // A stored Unknown value means the attach type has not been recorded yet, so it is
                // fetched through RefreshHelper for the same container before the comparison.
                if (AttachTypeOnMechanicalModel == Melmedex.Simulation.Core.DataModel.GeometryAttachType.Unknown) //Check data from SpaceClaim
                {
                    AttachTypeOnMechanicalModel = RefreshHelper.GetAttachType(protectedContext, containerRef);
                }

                //check if the obtained value Is 2D
                return AttachTypeOnMechanicalModel == Melmedex.Simulation.Core.DataModel.GeometryAttachType.TwoDimensional;
            }
        }

        /// <summary>
        /// Same lookup and Unknown fallback as IsSourceModelTwoDimensional, compared against
        /// ThreeDimensional instead. An attach type still Unknown after the refresh returns false
        /// from both methods.
        /// </summary>
        private static bool IsSourceModelThreeDimensional(object extractedData)
        {
            if (extractedData == null)
            {
                throw new ArgumentNullException("extractedData", "extractedData may not be null");
            }

            var simulationImportOptionsForResult = extractedData as Simulation.Core.DataModel.SimulationImportOptionsForResult;

            if (simulationImportOptionsForResult == null)
            {
                throw new InvalidCastException("Can not cast extractedData as SimulationImportOptionsForResult");
            }

            var containerRef = simulationImportOptionsForResult.Container.ContainerReference;
            var protectedContext = CoreCommands.CurrentContext.AsCommandContext;
            var dataSourceHelper = new global::Melmedex.Simulation.Core.Commands.DataSourceHelper(protectedContext);
            var mechanicalModelDataRef = dataSourceHelper.GetEntity(containerRef, "MechanicalModel");

            if (mechanicalModelDataRef == null)
            {
                return false;
            }
            else
            {
                //Read value from SpaceClaim data model
                var AttachTypeOnMechanicalModel = global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Melmedex.Simulation.Core.DataModel.GeometryAttachType>(CoreCommands.CurrentContext.AsQueryContext, mechanicalModelDataRef, "AttachType");

                if (AttachTypeOnMechanicalModel == Melmedex.Simulation.Core.DataModel.GeometryAttachType.Unknown) //Check data from SpaceClaim
                {
                    AttachTypeOnMechanicalModel = RefreshHelper.GetAttachType(protectedContext, simulationImportOptionsForResult.Container.ContainerReference);
                }

                //check if the obtained value Is 3D
                return AttachTypeOnMechanicalModel == Melmedex.Simulation.Core.DataModel.GeometryAttachType.ThreeDimensional;
            }
        }

        #endregion

        #region Make Writablility
        /// <summary>
        /// Does nothing on null and otherwise grants ReadWrite access. It pairs with the
        /// less-than-one copy condition, so users can change renumbering only when no copies are
        /// requested.
        /// </summary>
        private static void SetUserWritable(DataSpecs.DataSpec dataSpec)
        {
            if (dataSpec != null)
            {
                dataSpec.Access = DataSpecs.SpecAccess.ReadWrite;
            }
        }
        /// <summary>
        /// Despite its name, it sets the member to ReadOnly, locking renumbering whenever the copy
        /// count is above zero; a null dataSpec is ignored.
        /// </summary>
        private static void SetSystemWritable(DataSpecs.DataSpec dataSpec)
        {
            if (dataSpec != null)
            {
                dataSpec.Access = DataSpecs.SpecAccess.ReadOnly;
            }
        }
        #endregion
    }

}
