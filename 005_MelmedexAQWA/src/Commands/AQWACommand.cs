using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.AQWA.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.AQWA.Commands
{
    public abstract class AQWACommand : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Static, so every AQWACommand shares one progression state and only one progression can
        /// be tracked at a time.
        /// </summary>
        private static double m_dRemainingProgressionPercentage = 0; //indicates remaining progression percentage if triggered at a lower level
        private static double m_dTaskSize = 0;

        public double RemainingProgressionPercentage
        {
            get { return m_dRemainingProgressionPercentage; }
        }


        /// <summary>
        /// Attaches progression. Use DetachProgression after finishing calculation
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dr">Data Reference.</param>
        /// <param name="taskName">Name of the task shown in the progress display.</param>
        public static void AttachProgression(IFullContext context, DataReference dr, string taskName)
        {
            //get the progress monitor, set the parameters and attach it to the main data object
            IProgressMonitor ipm = context.ProgressMonitor;
            // Without a real monitor the progress would not be shown, so a bar is forced, but only
            // when a UI is running.
            if (ipm is NullProgressMonitor && Melmedex.UI.UIManager.IsRunningInteractively)
            {
                ipm = new Melmedex.Core.ProgressMonitoring.ProgressMonitor(true); //enforce a progress bar - in interactive mode only
            }

            m_dTaskSize = 100;
            ModelDataObject model = DataModelHelper.TryBind<ModelDataObject>(context, dr);
            model.ProgressHelper.StartProgression(ipm, taskName, m_dTaskSize);
            // Resets the remaining share, so each attach starts the cumulative count from zero.
            m_dRemainingProgressionPercentage = m_dTaskSize;
        }

        public static void CheckForEditorBusyness(IProtectedContext context, DataReference dr)
        {
            Output<bool> UseEnhancedLicensing = new Output<bool>();
            Output<bool> bIsAQWAEditorRunning = new Output<bool>();
            Output<bool> bIsAQWAEditorBusy = new Output<bool>();
            EditorStatusQuery.InvokeAndWait(context, dr.Container, bIsAQWAEditorRunning, bIsAQWAEditorBusy, UseEnhancedLicensing);
            // Throws only when the editor is both running and busy. A stopped editor passes.
            if (bIsAQWAEditorRunning.Get() == true && bIsAQWAEditorBusy.Get() == true)
            {
                // Without enhanced licensing the license exception is raised in place of the busy
                // exception.
                if (UseEnhancedLicensing.Get() == false)
                {
                    CoreAddin.ThrowLicenseException(context, dr.Container);
                }

                throw new ApplicationBusyException(Melmedex.Core.Locale.Message.Format("The AQWA editor is busy and cannot respond"));
            }
        }

        public static void DetachProgression(IFullContext context, DataContainerReference container)
        {
            DataReference modelDR = ContainerHelper.GetAQWAInternalModel(context, container);
            ModelDataObject modelDO = DataModelHelper.TryBind<ModelDataObject>(context, modelDR);
            modelDO.ProgressHelper.FinishProgression();
        }

        /// <summary>
        /// Updates the model's progression.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dr">Data Reference.</param>
        /// <param name="percentageFromParent">Global progression state</param>
        public static void UpdateProgression(IFullContext context, DataReference dr, double percentageFromParent, string TitleMain, string TitleSub)
        {
            //bind to the container
            ModelDataObject model = DataModelHelper.TryBind<ModelDataObject>(context, dr);

            // The parent passes a cumulative percentage, so only the part not yet reported is sent
            // on. With a task size of 100 and 70 remaining, 30 is already reported, and a parent
            // value of 45 gives a step of 15, leaving 55.
            double dProgPerc = percentageFromParent - (m_dTaskSize - m_dRemainingProgressionPercentage);
            // A value at or below what was already reported is ignored, so the bar never moves
            // backwards.
            if (dProgPerc > 0)
            {
                model.ProgressHelper.UpdateProgression(dProgPerc, TitleMain, TitleSub);
                m_dRemainingProgressionPercentage -= dProgPerc;
            }

            //if we are at the end of progression, signal it
            if (percentageFromParent >= 100)
            {
                model.ProgressHelper.FinishProgression();
            }
        }
    }
}
