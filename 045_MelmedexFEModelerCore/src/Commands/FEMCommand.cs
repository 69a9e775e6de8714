using System;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;

using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.FEModeler.Core.Queries;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// Base for commands that run a progress session against the FEM model: attach, nest blocks,
    /// then detach or abort, with editor status checks before any work starts.
    /// </summary>
    public abstract class FEMCommand : CommandHelper
    {
        private double m_dRemainingProgressionPercentage;
        protected double RemainingProgressionPercentage
        {
            get { return m_dRemainingProgressionPercentage; }
        }

        /// <summary>
        /// Attach the progression to every subsequent command.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="container">Container</param>
        /// <param name="taskName">Title of the progression</param>
        protected void AttachProgression(IFullContext context, DataContainerReference container, string taskName)
        {
            IProgressMonitor progressMonitor = context.ProgressMonitor;
            // Every progress method binds the model again on each call rather than caching it, so
            // it always acts on the model currently behind the container.
            DataReference dataRef = Addin.GetFEMInternalModel(context, container);
            InternalModelObject FEM = DataModelHelper.TryBind<InternalModelObject>(context, dataRef);
            FEM.ProgressHelper.StartProgression(progressMonitor, taskName);

            // Set the remaining progression
            m_dRemainingProgressionPercentage = 100;

        }
        /// <summary>
        /// Checks whether the FEModeler editor is busy or not.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="container"></param>
        protected void CheckForEditorBusyness(IProtectedContext context, DataContainerReference container)
        {
            Output<bool> hasActiveTasks = new Output<bool>();
            Output<bool> isModal = new Output<bool>();
            EditorStatusInvoker.InvokeAndWait(context, container, hasActiveTasks, isModal, null);

            // Busy means both flags are true: active tasks alone, or a modal editor with no active
            // tasks, lets the command run.
            if ((hasActiveTasks.Get() == true) && (isModal.Get() == true))
            {
                throw new ApplicationBusyException(Message.Format("The FEModeler editor is busy and cannot respond."));
            }
        }
        /// <summary>
        /// Checks whether the FEModeler editor has active tasks while in read-only mode.
        /// </summary>
        /// <param name="context">IProtectedContext</param>
        /// <param name="container">DataContainerReference</param>
        /// <param name="startingErrorMessage">Beginning of the error message</param>
        protected void CheckForEditorReadOnlyMode(IProtectedContext context, DataContainerReference container, string startingErrorMessage)
        {
            Output<bool> hasActiveTasks = new Output<bool>();
            Output<bool> isReadOnly = new Output<bool>();
            EditorStatusInvoker.InvokeAndWait(context, container, hasActiveTasks, null, isReadOnly);

            // This reuses the status query but reads the read-only flag instead of the modal one,
            // and it reports the case as a missing license, not as a busy editor.
            if ((hasActiveTasks.Get() == true) && (isReadOnly.Get() == true))
            {
                // The caller's text is the start of the sentence, so it should read as a clause
                // that "because..." can follow.
                throw new AddinUserException(Message.Format("{0} because the appropriate license couldn't be retrieved.", startingErrorMessage));
            }
        }
        /// <summary>
        /// Detach the last progression at the end of a command
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="container">Container</param>
        protected void DetachProgression(IFullContext context, DataContainerReference container)
        {
            DataReference dataRef = Addin.GetFEMInternalModel(context, container);
            InternalModelObject FEM = DataModelHelper.TryBind<InternalModelObject>(context, dataRef);
            FEM.ProgressHelper.FinishProgression();

        }
        /// <summary>
        /// Enter a new progression block inside an existing one.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="container">Container</param>
        /// <param name="percentageFromParent">Allowed percentage of the current Progress Bar.</param>
        /// <param name="taskName">Title of the progression</param>
        protected void EnterSubProgression(IFullContext context, DataContainerReference container, double percentageFromParent, string taskName)
        {
            // Blocks entered through this overload can always be aborted.
            EnterSubProgression(context, container, percentageFromParent, taskName, true);
        }
        /// <summary>
        /// Each block entered here should be matched by one LeaveSubProgression, because this class
        /// keeps no depth count of its own.
        /// </summary>
        protected void EnterSubProgression(IFullContext context, DataContainerReference container, double percentageFromParent, string taskName, bool CanAbort)
        {
            DataReference dataRef = Addin.GetFEMInternalModel(context, container);
            InternalModelObject FEM = DataModelHelper.TryBind<InternalModelObject>(context, dataRef);
            FEM.ProgressHelper.CreateNewBlock(percentageFromParent, taskName, CanAbort);

            // Remove the corresponding percentage
            m_dRemainingProgressionPercentage -= percentageFromParent;

        }
        /// <summary>
        /// Leave the current progression block.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="container">Container</param>
        protected void LeaveSubProgression(IFullContext context, DataContainerReference container)
        {
            DataReference dataRef = Addin.GetFEMInternalModel(context, container);
            InternalModelObject FEM = DataModelHelper.TryBind<InternalModelObject>(context, dataRef);
            FEM.ProgressHelper.EndCurrentBlock();

        }
        /// <summary>
        /// Abort the progression
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="container">Container</param>
        protected void AbortProgression(IFullContext context, DataContainerReference container)
        {
            DataReference dataRef = Addin.GetFEMInternalModel(context, container);
            InternalModelObject FEM = DataModelHelper.TryBind<InternalModelObject>(context, dataRef);
            FEM.ProgressHelper.AbortProgression();
        }

    }
}
