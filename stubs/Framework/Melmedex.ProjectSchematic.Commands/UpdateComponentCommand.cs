// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Updates a component: runs the update command of its template on its container.</summary>
    public static partial class UpdateComponentCommand
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext parent, DataReference component, bool updateUpstream, bool forceUpdate)
        {
            try
            {
                IFullContext context = (IFullContext)parent;
                ComponentEntity cell = context.Project.Bind<ComponentEntity>(component);
                ComponentTemplateRecord template = context.Session.TemplateRepository.ComponentTemplates[Schematic.TemplateName(cell)];
                // A cell that needs attention, or is downstream of one, is not updated: the update says why.
                ComponentEntity attention = CellNeedingAttention(context, cell, new HashSet<ComponentEntity>());
                if (attention != null)
                    throw new UserReadableFailureException(cell.DisplayText + " is not updated: " + attention.DisplayText + " needs attention.");
                // A cell that tells its own state and is up to date is not updated again, unless the update is forced.
                if (!forceUpdate && template.ComponentStatusQuery != null &&
                    GetComponentStateQuery.InvokeAndWait(context, component).State == State.UpToDate)
                    return new CommandAsyncResult(null);
                ICommandBase update = (ICommandBase)Activator.CreateInstance(template.UpdateCommand);
                FieldInfo container = update.GetType().GetFields().First(f => f.FieldType == typeof(DataContainerReference));
                container.SetValue(update, cell.DataContainer);
                // The host hands the cell's update command the options of the update (the defaults here).
                FieldInfo options = update.GetType().GetFields().FirstOrDefault(f => f.FieldType == typeof(UpdateOptions));
                if (options != null) options.SetValue(update, new UpdateOptions());
                // An update that goes on in the background hands back its state: the host follows one left pending or updating.
                FieldInfo state = update.GetType().GetFields().FirstOrDefault(f => f.FieldType == typeof(Output<UpdateState>));
                Output<UpdateState> updateState = new Output<UpdateState>();
                if (state != null) state.SetValue(update, updateState);
                CommandAsyncResult result = context.InvokeAsync(update);
                if (result.Error == null && updateState.IsSet && (updateState.Get().State == UpdateState.StateCode.Pending || updateState.Get().State == UpdateState.StateCode.Updating))
                    FollowPendingUpdate(context, component, updateState.Get());
                return result;
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
        }
    }
}
