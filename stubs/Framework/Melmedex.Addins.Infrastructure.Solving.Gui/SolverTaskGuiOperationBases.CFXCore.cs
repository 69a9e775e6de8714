// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Gui
{
    public abstract partial class SolverTaskGuiOperationBase
    {
        /// <summary>Whether the operation may act on the running task; always by default.</summary>
        protected virtual bool AllowOperation(SolverTask solverTask) { return true; }
    }

    /// <summary>"Update" of the selected cell: updates the components of the cell's container.</summary>
    public abstract partial class UpdateSolutionGuiOperationBase : IGuiOperation, IGuiOperationContainer
    {
        protected abstract string ContainerType { get; }

        public virtual void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, ContainerType) != null;
        }

        public virtual void Invoke(GuiOperationContext context)
        {
            DataContainerReference container = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, ContainerType);
            if (container == null || !PreInvokeCallback(context, container)) return;
            foreach (DataReference component in GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, container, false))
                UpdateComponentCommand.InvokeAsync(context.CommandContext, component, false, true).Wait();
            PostInvokeCallback(context, container);
        }

        /// <summary>Runs before the update; false cancels it.</summary>
        protected virtual bool PreInvokeCallback(GuiOperationContext context, DataContainerReference container) { return true; }

        /// <summary>Runs after the update.</summary>
        protected virtual void PostInvokeCallback(GuiOperationContext context, DataContainerReference container) { }
    }
}
