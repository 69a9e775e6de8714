using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "DeleteGoodnessOfFit")]
    [Command("DeleteGoodnessOfFit", Namespace = "Parameters", Exposure = ExposureLevel.External)]
    public partial class DeleteGoodnessOfFitCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference Model, object GoodnessOfFit)
        {
            DeleteGoodnessOfFitInvoker.InvokeAndWait(context, Model, GoodnessOfFit);
        }

        /// <summary>
        /// ResponseSurface model which holds the GoodnessOfFit entities to delete.
        /// </summary>
        [Parameter]
        public DataReference Model = default(DataReference);

        /// <summary>
        /// DataReferences of the entities to delete
        /// </summary>
        [Parameter]
        public IEnumerable<DataReference> GoodnessOfFit = default(IEnumerable<DataReference>);

        /// <example>
        /// <para>
        /// The following example shows how to delete existing GoodnessOfFit. 
        /// </para>
        /// <code>
        ///     container = system1.GetContainer(ComponentName="Response Surface")
        ///     model = container.GetModel()
        ///     gof1 = model.GetGoodnessOfFit(Name="GOF 1")
        ///     gof5 = model.GetGoodnessOfFit(Name="GOF 5")
        ///     gof6 = model.GetGoodnessOfFit(Name="GOF 6")
        ///     model.DeleteGoodnessOfFit(GoodnessOfFit=[gof1, gof5, gof6])
        /// </code>
        /// </example>
        /// <summary>
        /// Deletes a list of GoodnessOfFit entities and all the depending Chart entities.
        /// </summary>
        public void Execute(IFullContext context)
        {
            EvaluationContainer containerObject = null;
            List<DataObject> dataObjects = new List<DataObject>();
            foreach (DataReference dataRef in this.GoodnessOfFit)
            {
                // References that no longer bind, for example ones already deleted, are skipped
                // silently rather than failing the whole command.
                GoodnessOfFitDataObject dataObject = context.Project.TryBind<GoodnessOfFitDataObject>(dataRef);
                if (dataObject != null)
                {
                    // Each entry deletes itself, with its dependent charts, before the batch
                    // removal from the container below.
                    dataObject.Delete(context);
                    if (containerObject == null && dataRef.Container != null)
                    {
                        using (context.ContainerReadLock(dataRef.Container))
                        {
                            // The container object is resolved from the first bound entry's
                            // container only, under a read lock; every later entry is assumed to
                            // share it and is removed through that single container.
                            containerObject = context.Project.GetContainerObject(dataRef.Container, "DesignXplorer_MagicKey") as EvaluationContainer;
                        }
                    }
                    dataObjects.Add(dataObject);
                }
            }

            // Removal from the container is skipped when nothing bound or no container was
            // resolved, but the tree-changed event is still published.
            if (containerObject != null && dataObjects.Count > 0)
            {
                containerObject.DeleteDataObjects(context, dataObjects);
            }

            // PublishAndWait blocks until subscribers have handled the change, so callers see an
            // updated tree when Execute returns.
            context.EventManager.PublishAndWait(new DXTreeModelChangedEvent("DeleteGoodnessOfFit"));
        }
    }
}
