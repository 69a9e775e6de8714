/*
 * Drives the wizard UI inside a container. It shows a start page, starts wizards chosen there,
 * builds a fresh StepPanel for each step, and responds to the panel's submit, reset and exit
 * events. Moving between steps calls the virtual hooks PrepareApplicationForStep and
 * CloseCurrentApplication. They do nothing here, while subclasses use them and the current system,
 * component and context names to open and close external components. The constructor subscribes to
 * application-context and wizards-manager events and shows the main menu at once. When a wizard
 * exits, the start page returns unless the wizard is hidden.
 */
using System;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.Wizards.Gui
{
    public class WizardLauncher
    {
        #region Properties

        protected UI.UIContainer _container;

        protected Application.ApplicationAPI _application;

        protected WizardsManager _wizardsManager;

        /// <summary>
        /// These names record the component a step runs in, and null means none is open. They are
        /// cleared on wizard start and on wizard exit.
        /// </summary>
        protected string _currentSystemName;
        protected string _currentComponentName;
        protected string _currentContextName;

        #endregion

        #region Methods
        public WizardLauncher(ApplicationAPI app, WizardsManager wizardsManager, UIContainer container)
        {
            _container = container;
            _wizardsManager = wizardsManager;
            _application = app;

            // Unloading uses the same handler as loading, because both only refresh the start
            // page's extension list.
            _application.ApplicationContext.ExtensionsReloaded += ApplicationContextOnExtensionsReloaded;
            _application.ApplicationContext.ExtensionLoaded += ApplicationContextOnExtensionLoaded;
            _application.ApplicationContext.ExtensionUnloaded += ApplicationContextOnExtensionLoaded;
            _application.ApplicationContext.ApplicationsManager.ApplicationEnded +=
                ApplicationsManagerOnApplicationEnded;

            _wizardsManager.WizardExited += OnWizardExitedFromWizardManager;

            ActivateMainMenu();
        }

        private void ApplicationsManagerOnApplicationEnded(object sender, EventArgs eventArgs)
        {
            // When an application ends, the wizard start page becomes the current panel and is
            // shown.
            ShowPanel(_wizardStartPagePanel);
        }

        private void ApplicationContextOnExtensionsReloaded(object sender, EventArgs eventArgs)
        {
            if (_wizardsManager.CurrentWizard != null)
            {
                // After a reload, the current step is rebuilt without a reset, so its panel uses
                // the reloaded extensions.
                ActivateStep(_wizardsManager.CurrentWizard.CurrentStep, false, true);
            }
        }

        private void ApplicationContextOnExtensionLoaded(object sender, ApplicationContext.ExtensionEventArgs extensionEventArgs)
        {
            _wizardStartPagePanel.UpdateExtensionList();
        }

        /// <summary>
        /// ShowPanel() shows this panel, and every navigation path updates it.
        /// </summary>
        protected UI.HTMLRenderer.PanelComponentRenderer _currentPanel;

        protected StepPanel _stepPanel;

        #region wizardStartPage
        protected StartPageUIPanel _startPagePanel;
        protected UI.Panels.WizardStartPageUIPanel _wizardStartPagePanel;
        #endregion


        public void ActivateMainMenu()
        {
            if (_startPagePanel == null)
            {

                var renderer = (UI.UIRenderer)_container.Renderer;
                ApplicationContext context = renderer.ApplicationContext;

                // With a remote manager, the wizard page is created directly from a layout.
                // Otherwise it sits inside a start page panel, and leaving the wizard page makes
                // the start page current again.
                if(context.Manager is RemoteManager)
                {
                    _wizardStartPagePanel = _container.CreatePanelComponentRenderer<UI.Panels.WizardStartPageUIPanel>("DefaultWizardPageLayout",true);
                }
                else
                {
                    _startPagePanel = _container.CreateNoLayoutPanel<StartPageUIPanel>();
                    _wizardStartPagePanel = _startPagePanel.WizardStartPageUIPanel;
                    _wizardStartPagePanel.WizardStartPageExited += (sender, eventArgs) =>
                        {
                            _currentPanel = _startPagePanel;
                        };
                }
            }

            _wizardStartPagePanel.WizardStarted += StartWizardOnCalled;

            // The start page is preferred as the current panel whenever one was created.
            if (_startPagePanel == null)
            {
                _currentPanel = _wizardStartPagePanel;
            }
            else
            {
                _currentPanel = _startPagePanel;
            }
            ShowPanel(_currentPanel);
        }

        /// <summary>
        /// Shows the current panel again and then rebuilds the current step. If there is a previous
        /// enabled step, it is activated without being shown and then advanced through
        /// OnActivateNextStep, so the subclass prepare hook runs for the current step.
        /// </summary>
        public void UpdateAndShow()
        {
            ShowPanel();
            Wizard wizard = _wizardsManager.CurrentWizard;
            if (wizard != null)
            {
                Step step = wizard.CurrentStep;
                if (step != null)
                {
                    if (step.PreviousEnabledStep == null)
                    {
                        ActivateStep(step, false, true);
                    }
                    else
                    {
                        ActivateStep(step.PreviousEnabledStep, false, false);
                        OnActivateNextStep(step.PreviousEnabledStep);
                    }
                }
            }
        }

        public void ShowPanel()
        {
            _container.ShowPanel(_currentPanel);
        }

        private void ShowPanel(UI.HTMLRenderer.PanelComponentRenderer panel)
        {
            _currentPanel = panel;
            ShowPanel();
        }

        /// <summary>
        /// Wizard definitions start a wizard. Application definitions are passed to the sender,
        /// which must be an ApplicationsManager or the as-cast yields null.
        /// </summary>
        private void StartWizardOnCalled(object sender, IApplicationDefinitionEventArgs args)
        {
            var commonDefinition = args.ApplicationDefinition;

            if (commonDefinition is WizardDefinition)
            {
                InternalStartWizardOnCalled(args.ApplicationDefinition as WizardDefinition);
            }
            else if (commonDefinition is ApplicationDefinition)
            {
                ApplicationsManager applicationsManager = sender as ApplicationsManager;
                applicationsManager.StartApplication(commonDefinition as ApplicationDefinition, _container, null, null, false);
            }
        }

        /// <summary>
        /// A new wizard starts with no component open, so the record is cleared first.
        /// </summary>
        protected virtual void InternalStartWizardOnCalled(WizardDefinition wizard)
        {
            _currentComponentName = null;
            _currentSystemName = null;
            _currentContextName = null;

            Log.WriteMessage("Launch Wizard: " + wizard.DataModel.Name);
            InternalStartWizard(wizard);
            ActivateStep(_wizardsManager.CurrentWizard.CurrentStep, false, true);

        }

        protected virtual void InternalStartWizard(WizardDefinition wizard)
        {
            _wizardsManager.StartWizard(wizard);
        }

        /// <summary>
        /// Makes the step current and runs its Reset callback when needReset is set and the
        /// callback exists and is valid. It then always builds a new StepPanel from the step's
        /// layout. When show is false the panel is built but not displayed.
        /// </summary>
        public void ActivateStep(Step step, bool needReset, bool show = true)
        {
            Wizard wizard = step.Wizard;
            wizard.CurrentStep = step;

            if (needReset)
            {
                Log.WriteMessage("Reset step: " + step.Name);
                ActionCallback<Interfaces.Wizard.IWizardStep> reset = step.Reset;
                if (reset != null)
                {
                    if (reset.IsValid)
                    {
                        reset.Invoke(step.UserStep);
                    }
                }
            }
            _stepPanel = _container.CreatePanelComponentRenderer<StepPanel>(step.Layout, true);
            _stepPanel.SetStep(step, show);
            _currentPanel = _stepPanel;
            
            // Each activation creates a new panel with its own handlers, and the panel is disposed
            // after the action it raises.
            _stepPanel.Exited += (sender, args) =>
            {
                StepPanel panel = (StepPanel)sender;
                OnExitWizard();
                panel.Dispose();
            };

            _stepPanel.Submited += (sender, args) =>
            {
                StepPanel panel = (StepPanel)sender;
                // The panel is disposed only when OnActivateNextStep returns true. A false result,
                // where a subclass handed the step elsewhere, keeps the panel.
                bool userAction = OnActivateNextStep((Step)panel.GetStep());
                if (userAction)
                    panel.Dispose();
            };

            _stepPanel.Reseted += (sender, args) =>
            {
                StepPanel panel = (StepPanel)sender;
                OnResetStep((Step)panel.GetStep());
                panel.Dispose();
            };

            if (show) { ShowPanel(_stepPanel); }
        }

        /// <summary>
        /// With no next enabled step, it closes the current application, exits the wizard and
        /// returns true. Otherwise it returns the prepare hook's result and activates the next step
        /// only when that result is true.
        /// </summary>
        public virtual bool OnActivateNextStep(Step step)
        {
            Step nextStep = step.NextEnabledStep;
            if (nextStep != null)
            {
                if (PrepareApplicationForStep(nextStep, false))
                {
                    ActivateStep(nextStep, false, true);
                    return true;
                }
                return false;
            }
            CloseCurrentApplication(step);
            OnExitWizard();
            return true;
        }

        public virtual void OnExitWizard()
        {
            _wizardsManager.StopCurrentWizard();
        }

        /// <summary>
        /// The record is cleared on any exit the manager reports, whatever started it. Hidden
        /// wizards do not bring back the start page.
        /// </summary>
        private void OnWizardExitedFromWizardManager(object sender, WizardEventArgs wizardEventArgs)
        {
            _currentSystemName = null;
            _currentComponentName = null;
            _currentContextName = null;
            if (wizardEventArgs.Wizard.WizardDefinition.DataModel.Hidden == false)
                ShowPanel(_wizardStartPagePanel);
        }

        /// <summary>
        /// A reset detaches the step's panel and goes back one step with needReset set, so the
        /// previous step's Reset callback runs.
        /// </summary>
        public virtual void OnResetStep(Step step)
        {
            step.UserInterface.SetPanel(null);
            OnActivatePreviousStep(step);
        }

        public virtual void OnActivatePreviousStep(Step step)
        {
            Step previousEnabledStep = step.PreviousEnabledStep;
            // Expects a previous enabled step to exist, because ActivateStep reads its Wizard.
            if (PrepareApplicationForStep(previousEnabledStep, true))
            {
                ActivateStep(previousEnabledStep, true, true);
            }
        }

        public void UpdateOnUnitSystemChanged()
        {
            // Nothing updates while the start page is shown or when no wizard is running.
            if (_container.CurrentPanel == _startPagePanel)
            {
                return;
            }

            if (_wizardsManager.CurrentWizard == null)
            {
                return;
            }

            UI.HTMLRenderer.PropertiesComponentRenderer propertiesComponent = _stepPanel.GetComponent<UI.HTMLRenderer.PropertiesComponentRenderer>("Properties");
            if (propertiesComponent != null)
            {
                // The properties are reloaded and redrawn so values show in the new unit system.
                propertiesComponent.UpdateData();
                propertiesComponent.Refresh();
            }
        }

        protected virtual bool PrepareApplicationForStep(Step nextStep, bool needReset)
        {
            // By default every step is activated locally.
            return true;
        }

        protected virtual void CloseCurrentApplication(Step step)
        {
        }

        #endregion

        public UIContainer GetContainer()
        {
            return _container;
        }
    }
}
