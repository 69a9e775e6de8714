/*
 * Abandons a background parametric update: the task entity's "Model" property is read under a read
 * lock, and if the update proxy still holds a helper for that model, the helper is removed. The
 * task is then marked completed and the model's pending state is cleared, each under a write lock
 * on its own container.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Abandon background parametric update
    /// </summary>
    [Command( "Abandon", Namespace = "Parameters", Exposure = ExposureLevel.Hidden )]
    public class AbandonBackgroundTaskCommand : ICommand
    {
        /// <summary>
        /// The background task entity whose "Model" property names the model being updated.
        /// </summary>
        [Parameter]
        public DataReference Entity;
        [Parameter]
        public string AddinTaskInfoKey;

        public void Execute( IFullContext context )
        {
            DataReference updateModelRef;
            // The read lock covers only the property read and is released before the model is
            // bound or changed.
            using ( context.ContainerReadLock( Entity.Container ) )
            {
                updateModelRef = ( DataReference ) context.Project.GetProperty( Entity, "Model" );
            }
            // With no helper registered for the model, nothing is changed, so a second Abandon on
            // the same task has no effect.
            if ( Singleton<UpdateDesignPointsProxy>.Instance.HasHelper( updateModelRef ) )
            {
                ModelDataObject modelDataObject = context.Project.Bind<ModelDataObject>( updateModelRef );
                // The helper is removed before the task is flagged completed, so the proxy no
                // longer tracks a model whose task is finished.
                Singleton<UpdateDesignPointsProxy>.Instance.RemoveHelper( modelDataObject );
                // The task flag is written under a lock on the entity's own container, and the
                // model state changes under a lock on the model's container.
                using ( context.ContainerWriteLock( Entity.Container ) )
                {
                    context.Project.SetProperty( Entity, "IsCompleted", true );
                }
                using ( context.ContainerWriteLock( updateModelRef.Container ) )
                {
                    // Clearing IsPending takes the model out of its pending state once its
                    // background update is dropped.
                    modelDataObject.State.Unset( ModelStateDetails.IsPending );
                }
            }
        }
    }

    /// <summary>
    /// Reconnect background parametric update
    /// </summary>
    [Command( "Reconnect", Namespace = "Parameters", Exposure = ExposureLevel.Hidden )]
    public class ReconnectBackgroundTaskCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        public void Execute( IFullContext context )
        {
        }
    }
}
