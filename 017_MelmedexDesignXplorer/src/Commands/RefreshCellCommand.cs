/*
 * Refreshes a cell container in stages. It first applies pending parameter set changes. When the
 * RomBuilder feature is on, it then rebuilds a selectable field whose model is out of sync with
 * its info file. Next it refreshes the container's meta model and that model's state, and last it
 * signals the container as refreshed under a write lock. InvokeAndWait goes through
 * RefreshCellInvoker, while Execute does the work against the Container field.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("RefreshCell", Namespace="Parameters", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class RefreshCellCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshCellInvoker.InvokeAndWait(context, Container);
        }

        [Parameter]
        public DataContainerReference Container;
        public void Execute(IFullContext context)
        {
            DataReference sourceEntity;

            sourceEntity = Addin.GetSourceEntity(context, this.Container, "ParametricContext");
            ParametricContextDataObject pContext = context.Project.TryBind<ParametricContextDataObject>(sourceEntity);

            // Parameter set changes are processed only when the context flags them as out of date.
            if (pContext.ParameterSetIsOutOfDate)
            {
                pContext.ProcessParameterSetChanges(context);
            }

            if (Features.Current.GetFeatureState("DesignXplorer.RomBuilder").IsEnabled)
            {
                sourceEntity = Addin.GetSourceEntity(context, this.Container, "SelectableFieldContext");

                // A container without a "SelectableFieldContext" source skips the selectable field
                // step.
                if (sourceEntity != null)
                {
                    var selectableField = context.Project.TryBind<SelectableFieldContextDataObject>(sourceEntity);
                   
                    // if the model for which the selectable field owned is not synch with info file, then delete, create and populate it properly                    
                    if (selectableField.AssociatedModel.State.IsTrue(ModelStateDetails.IsNotSynchronizedWithInfoFile))
                    {
                        selectableField.ManageSelectableField(context, ((DataObject)selectableField.AssociatedModel).Container, true);
                        selectableField.AssociatedModel.SynchronizedChildrenWithInfoFile(context);
                        // The flag is cleared only after the rebuild and synchronization return,
                        // so if either throws the flag stays set and the next refresh tries again.
                        selectableField.AssociatedModel.State.Unset(ModelStateDetails.IsNotSynchronizedWithInfoFile);
                    }
                }
            }

            DataReference modelRef = Addin.GetMetaModelFromContainer(context, this.Container);
            if (modelRef != null)
            {
                ModelDataObject model = context.Project.TryBind<ModelDataObject>(modelRef);
                if (model != null)
                {
                    // Only a root OfflineParametersDifferences model is refreshed with data
                    // changes; every other bound model goes straight to the state processing
                    // below.
                    if (model.Nature == enumMetaModelNature.OfflineParametersDifferences && 
                        (!model.HasParent))
                    {
                        List<IDataChange> changes = new List<IDataChange>();
                        foreach (DataReference changedCell in Addin.GetSourceEntities(context, this.Container, "DesignPointsDataTransfer"))
                        {
                            IDataChange change = context.Project.TryBind<IDataChange>(changedCell);
                            // Sources that do not bind as IDataChange are skipped, so Refresh may
                            // receive an empty list.
                            if (change != null)
                            {
                                changes.Add(change);
                            }
                        }
                        model.Refresh(context, changes);
                    }
                    model.RefreshState_ProcessUnmanagedDataChanges(context);
                    model.RefreshState_ProcessSolveStatusChanges();
                }
                // The refresh signal is sent whenever a meta model reference exists, even if
                // binding it returned null; with no reference nothing is signaled.
                using (((IWriteLockContainer)context).ContainerWriteLock(this.Container))
                {
                    context.Project.SignalRefreshed(this.Container);
                }
            }
        }
    }

}
