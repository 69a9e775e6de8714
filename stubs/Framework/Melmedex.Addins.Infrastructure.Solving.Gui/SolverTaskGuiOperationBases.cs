// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;

namespace Melmedex.Addins.Infrastructure.Solving.Gui
{
    /// <summary>Menu items on the solver task running for the selected cell (container of the type).</summary>
    public abstract partial class SolverTaskGuiOperationBase : IGuiOperation, IGuiOperationContainer
    {
        protected abstract ContainerKey ContainerKey { get; }

        protected abstract string ContainerType { get; }

        /// <summary>The running solver task of the selected cell, or null.</summary>
        protected SolverTask GetRunningTask(View view, Project project)
        {
            DataContainerReference container = UIHelpers.GetSelectedContainerByEntityType(view, project, ContainerType);
            DataObjectContainer objects = container == null ? null : project.GetContainerObject(container, ContainerKey);
            return objects == null ? null : objects.GetDataObjectsByType<SolverTask>().FirstOrDefault(t => t.IsRunning());
        }

        public abstract void Invoke(GuiOperationContext context);

        /// <summary>Shown while a solver task of the selected cell runs.</summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = GetRunningTask(context.View, context.CommandContext.Project) != null;
        }
    }

    /// <summary>"Abort": stops the solver at once; the solvable data object hears of it.</summary>
    public abstract partial class AbortSolverTaskGuiOperationBase : SolverTaskGuiOperationBase
    {
        public override void Invoke(GuiOperationContext context)
        {
            SolverTask task = GetRunningTask(context.View, context.Project);
            if (task == null || !AllowOperation(task)) return;
            task.Solvable.OnTaskAborted(context.CommandContext, task, task);
            task.Process.Kill();
            task.Process.WaitForExit();
        }
    }

    /// <summary>"Interrupt": asks the solver to stop; the solvable data object hears of it.</summary>
    public abstract partial class InterruptSolverTaskGuiOperationBase : SolverTaskGuiOperationBase
    {
        public override void Invoke(GuiOperationContext context)
        {
            SolverTask task = GetRunningTask(context.View, context.Project);
            if (task == null || !AllowOperation(task)) return;
            task.Solvable.OnTaskInterrupted(context.CommandContext, task, task);
        }
    }

    /// <summary>"Switch to background": runs the add-in's command for the selected cell.</summary>
    public abstract partial class SwitchSolutionToBackgroundModeGuiBase : IGuiOperation
    {
        protected abstract ContainerKey ContainerKey { get; }

        protected abstract DataContainerReference GetDataContainerReference(View view, IReadDataModel project);

        protected abstract void InvokeCommand(IProtectedContext context, DataContainerReference dataContainerRef);

        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference container = GetDataContainerReference(context.View, context.Project);
            if (container != null) InvokeCommand(context.CommandContext, container);
        }
    }
}
