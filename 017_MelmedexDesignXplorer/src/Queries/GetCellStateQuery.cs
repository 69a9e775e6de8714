/*
 * Reports a cell's component state and quick-help id for a data container. Execute starts from
 * Unknown or the caller's DefaultState, sets Problem when the container object is absent or failed
 * to load, and otherwise copies the state from the model object bound through the container's meta
 * model reference. The result is written to State in the finally block, so exceptions inside the
 * try still yield an output.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    [Query("GetCellState", Namespace="Parameters")]
    public class GetCellStateQuery : IQuery
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState = null)
        {
            return GetCellStateInvoker.InvokeAndWait(context, Container, DefaultState);
        }

        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        
        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;
        
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<Melmedex.ProjectSchematic.Queries.ComponentState> State;

        public void Execute(IQueryContext context)
        {
            Melmedex.ProjectSchematic.State state = Melmedex.ProjectSchematic.State.Unknown;
            string quickHelpId = string.Empty;

            if (DefaultState != null)
            {
                // DefaultState must hold both the "State" and "ComponentQuickHelpId" keys, and
                // "State" must be a boxed State value. A missing key or wrong type throws here,
                // before the try, so no output is set.
                state = (Melmedex.ProjectSchematic.State)DefaultState["State"];
                quickHelpId = (string)DefaultState["ComponentQuickHelpId"];
            }

            try
            {
                ModelContainer dxContainer;
                // The read lock covers only fetching the container object. The meta model lookup
                // and binding below run outside it.
                using (context.ContainerReadLock(Container))
                {
                    dxContainer = context.Project.GetContainerObject(Container, "DesignXplorer_MagicKey") as ModelContainer;
                }

                if (dxContainer == null || dxContainer.FailedToLoad)
                {
                    // Problem replaces any default state, but quickHelpId keeps its default.
                    state = Melmedex.ProjectSchematic.State.Problem;
                }
                else
                {
                    Melmedex.Core.DataModel.DataReference metaModelRef = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(context, Container);
                    if (metaModelRef != null)
                    {
                        ModelDataObject modelObject = context.Project.TryBind<ModelDataObject>(metaModelRef);
                        if (modelObject != null)
                        {
                            ModelState modelState = modelObject.State;
                            // Each null link in this chain leaves the starting values in place.
                            // For example, with no DefaultState and no meta model reference, the
                            // result is Unknown with an empty help id.
                            if (modelState != null)
                            {
                                state = modelState.State;
                                quickHelpId = modelState.QuickHelpId;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // After an exception is swallowed, this writes whatever state and help id were set
                // before the throw.
                Output.SetIfNotNull(State, new Melmedex.ProjectSchematic.Queries.ComponentState(state, quickHelpId));
            }
        }
    }
}
