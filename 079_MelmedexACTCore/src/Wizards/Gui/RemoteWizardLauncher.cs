/*
 * On the remote side, forwards navigation of mixed wizards to the services of the remote
 * application context instead of rebuilding panels locally. Non-mixed wizards use the base
 * behaviour.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Application;

namespace Melmedex.ACT.Core.Wizards.Gui
{
    public class RemoteWizardLauncher : WizardLauncher
    {
        private ApplicationAPI _app;
        public RemoteWizardLauncher(ApplicationAPI app, WizardsManager wizardsManager, UIContainer container) : base(app, wizardsManager, container)
        {
            _app = app;
        }

        #region Overrides

        public override bool OnActivateNextStep(Step step)
        {
            bool userAction = true;
            // ApplicationContext must be a RemoteApplicationContext, or the as-cast yields null
            // and the call throws.
            if (step.Wizard.IsMixed)
            {
                // HaveToStop is cleared before the request is forwarded.
                _app.HaveToStop = false;
                (_app.ApplicationContext as RemoteApplicationContext).Services.ActivateNextWizardStep(step.Wizard);
            }
            else
            {
                userAction = base.OnActivateNextStep(step);
            }
            // A mixed wizard always reports true, so the calling panel is disposed.
            return userAction;
        }

        public override void OnActivatePreviousStep(Step step)
        {
            if (step.Wizard.IsMixed)
            {
                _app.HaveToStop = false;
                ((RemoteApplicationContext)_app.ApplicationContext).Services.ActivatePreviousWizardStep(step.Wizard);
            }
            else
            {
                base.OnActivatePreviousStep(step);
            }
        }

        public override void OnExitWizard()
        {
            // The remote exit is added only for mixed wizards.
            if (_wizardsManager.CurrentWizard.IsMixed)
            {
                _app.MixedWizardRunning = false;
                ((RemoteApplicationContext)_app.ApplicationContext).Services.ExitCurrentWizard();
            }
            // The base exit runs in both cases, so the local wizards manager also stops.
            base.OnExitWizard();
        }
        #endregion
    }
}
