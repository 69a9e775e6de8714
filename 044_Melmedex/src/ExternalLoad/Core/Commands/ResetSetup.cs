/*
 * Resets an ExternalLoadSetup container to its setup state. It resets the container's
 * ExternalLoadData in place. It then replaces each of the three output objects that exists
 * (ExternalDataOutput, ExternalDataTraceOutput, ExternalDataCdbOutput) with a fresh instance.
 * Finally it marks the container modified and sets its icon to "setup". ValidateArguments rejects
 * a null container or any other container type.
 */
namespace Melmedex.ExternalLoad.Core.Commands
{
    using System;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.ExternalLoad.Common.DataModel;
    using Melmedex.ExternalLoad.Core.DataModel;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.Utilities;

    [Command("ResetSetup", Namespace = "ExternalLoad",
        Exposure = ExposureLevel.None)]
    public class ResetSetup : CommandHelper
    {
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <inheritdoc/>
        public override void ExecuteCommand(IFullContext context)
        {
            // Reset ExternalLoadData 
            var container = (DataObjectContainer)context.Project.GetContainerObject(this.Container, ExternalLoadConstants.MagicKey);
            // Only the first ExternalLoadData reference found in the container is used; any
            // further ones are left untouched.
            var externalLoadDataReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, nameof(ExternalLoadData)));
            ExternalLoadData externalLoadData = context.Project.Bind<ExternalLoadData>(externalLoadDataReference);
            // ExternalLoadData is reset in place and never replaced, unlike the output objects
            // below.
            ResetData(externalLoadData);

            // Reset ExternalDataOutput
            var externalLoadDataOutputReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, nameof(ExternalDataOutput)));
            // Each output object is optional, so its reset and replacement only happen when a
            // reference of that type exists.
            if (externalLoadDataOutputReference != null)
            {
                ExternalDataOutput externalDataOutput = context.Project.Bind<ExternalDataOutput>(externalLoadDataOutputReference);
                // The object is reset before it is deleted, so its reset logic still runs on the
                // old instance before the fresh one takes its place.
                ResetData(externalDataOutput);

                // The delete and the re-creation share one write lock, so the container is never
                // seen under lock without an object of this type.
                using (context.ContainerWriteLock(this.Container))
                {
                    container.DeleteDataObject(externalDataOutput);
                    // The new instance is created with the type name as its name and attached to
                    // the same container; the reference itself is discarded.
                    _ = new ExternalDataOutput(nameof(ExternalDataOutput), container);
                }
            }

            // Reset ExternalDataTraceOutput
            var externalLoadTraceDataOutputReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, nameof(ExternalDataTraceOutput)));
            if (externalLoadTraceDataOutputReference != null)
            {
                ExternalDataTraceOutput externalDataTraceOutput = context.Project.Bind<ExternalDataTraceOutput>(externalLoadTraceDataOutputReference);
                ResetData(externalDataTraceOutput);

                using (context.ContainerWriteLock(this.Container))
                {
                    container.DeleteDataObject(externalDataTraceOutput);
                    // Same delete-and-recreate pattern as ExternalDataOutput, applied to the trace
                    // output.
                    _ = new ExternalDataTraceOutput(nameof(ExternalDataTraceOutput), container);
                }
            }

            // Reset ExternalDataCdbOutput
            var externalLoadCDBDataOutputReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, nameof(ExternalDataCdbOutput)));
            if (externalLoadCDBDataOutputReference != null)
            {
                ExternalDataCdbOutput externalDataCdbOutput = context.Project.Bind<ExternalDataCdbOutput>(externalLoadCDBDataOutputReference);
                ResetData(externalDataCdbOutput);

                using (context.ContainerWriteLock(this.Container))
                {
                    container.DeleteDataObject(externalDataCdbOutput);
                    // Same pattern again for the Cdb output.
                    _ = new ExternalDataCdbOutput(nameof(ExternalDataCdbOutput), container);
                }
            }

            // The container is signalled modified once, after all replacements, rather than once
            // per object.
            using (context.ContainerWriteLock(this.Container))
            {
                context.Project.SignalModified(this.Container);
            }

            // The icon update runs last and blocks until it completes.
            SetIconForContainerCommand.InvokeAndWait(context, this.Container, "setup");
        }

        /// <inheritdoc/>
        public override void ValidateArguments(IFullContext context)
        {
            // A null container is rejected before any project lookup is attempted.
            if (this.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            var containerType = context.Project.GetContainerType(this.Container);
            // The type check is an exact string comparison, so a container of any other type fails
            // even if it holds the same data objects.
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// A null object, or one that does not implement IResettable, is silently skipped rather
        /// than raising an error.
        /// </summary>
        private static void ResetData(DataObject dataObject)
        {
            if (dataObject is IResettable resettableModelSetup)
            {
                resettableModelSetup.Reset();
            }
        }
    }
}
