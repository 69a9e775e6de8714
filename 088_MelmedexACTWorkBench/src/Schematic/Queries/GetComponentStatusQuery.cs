/*
 * Works out the schematic status shown for the component that owns a data container. Execute finds
 * the task for the container and, if it has a valid OnStatus callback, invokes it and turns its
 * result into a ComponentState. Without a callback, it builds a NeedsAttention state from the
 * task's invalid properties. When neither path yields a state, a state made from DefaultState and
 * its GetQuickHelpText message is written to the State output instead.
 */
#region Imports

using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.State;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using SchematicState = Melmedex.ProjectSchematic.State;

#endregion

// ReSharper disable InconsistentNaming

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    [Query("GetComponentStatus", Namespace="ACT", Exposure = ExposureLevel.NonPublic)]
    public class GetComponentStatusQuery : IQuery
    {
        #region Parameter Properties

        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Optional; its State and help text are used only when Execute produces no state of its
        /// own.
        /// </summary>
        [Parameter(IsOptional = true)]
        public ComponentState DefaultState;

        /// <summary>
        /// Return value of the query, written once at the end of Execute through SetIfNotNull.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        #endregion // Parameter Properties

        #region IQuery Interface

        public void Execute(IQueryContext context)
        {
            // With no DefaultState this is the enum's default member.
            SchematicState actDefaultState = DefaultState != null ? DefaultState.State : default(SchematicState);
            ComponentState state = null;
            // If no task is found or the result is not a UserTask, the task is skipped and the
            // fallback state is returned.
            UserTask task = GetACTTaskForContainerQuery.InvokeAndWait(Container) as UserTask;
            if (task != null)
            {
                Task entity = task.Entity;
                if (entity.OnStatus != null && entity.OnStatus.IsValid)  //if callback has been defined then invoke it
                {
                    bool useUIThread = Project.ProjectApplicationAPI.UseUIThread;
                    Project.ProjectApplicationAPI.UseUIThread = false;// Disable UI thread usuage during execution of OnStatus callback

                    object o = entity.OnStatus.Invoke(entity.UserEntity);

                    Project.ProjectApplicationAPI.UseUIThread = useUIThread; // Reset UI thread usuage state after execution of OnStatus

                    if (entity.OnStatus.IsInvokeException)
                    {
                        Exception e = entity.OnStatus.InvokeException;
                        // Unwraps up to two levels: for an invoke exception wrapping A, which
                        // wraps B, e becomes A, the message is B's, and A is kept as the inner
                        // exception of the thrown error.
                        e = e.InnerException == null ? e : e.InnerException;

                        string msg = e.InnerException == null ? e.Message : e.InnerException.Message;
                        throw new UserReadableFailureException(string.Format("User OnStatus Callback Error:{0}", msg), e);
                    }

                    // A null result, or a result that is neither a ComponentState nor a two-item
                    // list, leaves state null, so the fallback is used.
                    if (o != null)
                    {
                        if (o is ComponentState)
                        {
                            state = (ComponentState)(o);
                        }
                        else
                        {
                            var list = o as IEnumerable<object>;

                            // A list result must hold exactly two items: the ACT state first and
                            // the message second; any other count is ignored.
                            if (list != null && ListOperations.Count(list) == 2)
                            {
                                // These direct casts throw if the items are of other types.
                                var s       = (Melmedex.ACT.Interfaces.Common.State)ListOperations.TryItemAt(0u, list);
                                var message = (string)ListOperations.TryItemAt(1u, list);

                                // The ACT state is converted to the schematic state enum before
                                // the ComponentState is built.
                                state = new ComponentState(ProjectStateHelper.GetSchematicStateForACTState(s),message);
                            }
                        }
                    }
                }
                else //if callback is not defined, make better default decisions
                {
                    string message = string.Empty;
                    foreach (ISimProperty simProperty in entity.GetAllProperties())
                    {
                        if (!simProperty.IsValid)
                        {
                            // Each invalid property adds its caption, or its name when the caption
                            // is empty, followed by a line break; invalid properties "Length" and
                            // "Width" give "Length<br>Width<br>".
                            message += (string.IsNullOrEmpty(simProperty.Caption) ? simProperty.Name : simProperty.Caption) + "<br>";
                        }
                    }
                    // If every property is valid, state stays null and the default state is used.
                    if (message != string.Empty)
                    {
                        message = "<p>Task contains invalid property values for:<br><br>" + message + "</p>";
                        state = new ComponentState(SchematicState.NeedsAttention, message);
                    }
                }
            }

            Melmedex.Core.Commands.Output.SetIfNotNull(State, state == null ? new ComponentState(actDefaultState, GetQuickHelpText(DefaultState))
                                                                         : state);
        }

        #endregion // IQuery Interface

        #region Helper

        /// <summary>
        /// Maps a schematic state to a short quick-help message. Attention and Dirty share a
        /// message, and any state without a case gets "indeterminate.".
        /// </summary>
        internal static string GetQuickHelpText(ComponentState state)
        {
            string message = "";
            switch (state.State)
            {
                case SchematicState.Warning:
                    message = "<p>All output data has been generated.</p>";
                    break;
                case SchematicState.NeedsAttention:
                    message = "Input data is missing.";
                    break;
                case SchematicState.Attention:
                    message = "Input data has been modified.";
                    break;
                case SchematicState.Dirty:
                    message = "Input data has been modified.";
                    break;
                case SchematicState.Interrupted:
                    message = "Processing has been interrupted.";
                    break;
                case SchematicState.Error:
                    message = "Error.";
                    break;
                case SchematicState.Pending:
                    message = "Input changes are pending.";
                    break;
                case SchematicState.Refresh:
                    message = "Exposed output data has not been fully generated.";
                    break;
                case SchematicState.Update:
                    message = "Edit required.";
                    break;
                case SchematicState.Inapplicable:
                    message = "Disabled.";
                    break;
                default:
                    message = "indeterminate.";
                    break;
            }

            return message;
        }

    
# endregion // Helper
    }
}
