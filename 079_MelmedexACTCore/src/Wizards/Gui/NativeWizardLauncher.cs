/*
 * Adds mixed-wizard handling to the base launcher, for wizards whose steps run in another
 * application's component. Before such a step it opens the step's system and component with
 * Open/Close extension commands, then hands the step to the most recently registered remote
 * application. The inherited current system, component and context names record what is open, so
 * switching components closes the previous one first. Project-context and non-mixed steps return
 * true and the base activates them locally. Ctrl+Shift+Q stops the running wizard.
 */
using System;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.Wizards.Gui
{
    public class NativeWizardLauncher : WizardLauncher
    {
        #region Attributes

        /// <summary>
        /// Set only when a component is opened, so it stays null until the first mixed step that
        /// opens one.
        /// </summary>
        private ExtensionAPI _currentApi;
        private Wizard _wizard;
        #endregion

        public NativeWizardLauncher(ApplicationAPI app, WizardsManager wizardsManager, UIContainer container) : base(app, wizardsManager, container)
        {
            container.OnKeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyUpDownEventArgs args)
        {
            // Keys are ignored until a step panel has been built.
            if (_stepPanel == null)
                return;

            // All three keys, Control, Shift and Q, must be down at once.
            if (!_container.IsKeyDown(VirtualKeys.VK_CONTROL) || !_container.IsKeyDown(VirtualKeys.VK_SHIFT) || !_container.IsKeyDown(VirtualKeys.Q))
                return;

            try
            {
                // If stopping through the remote API throws, including when _currentApi is still
                // null, the local exit is forced only for a wizard that has started.
                _currentApi.StopCurrentWizard();
            }
            catch (Exception)
            {
                // Wizard has not even been successfully initialized, need to force the exit
                if (_wizard != null && _wizard.Started)
                    OnExitWizard();
            }
        }

        /// <summary>
        /// Clears the record of the open component after the hosting application closed, so a later
        /// step reopens its component instead of reusing a closed one.
        /// </summary>
        public void OnApplicationClosedForMixedWizard()
        {
            _stepPanel.HideRunningDialog();
            _currentSystemName = null;
            _currentComponentName = null;
            _currentContextName = null;
            _stepPanel.ShowMixedWizardMessage();
        }

        private static string EscapeArgument(string value)
        {
            // Backslashes are escaped before quotes; the reverse order would double the
            // backslashes added for the quotes. So a"b becomes a\"b, and null stays null.
            return value?.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        #region Overrides

        /// <summary>
        /// Returns false when the step was handed to the remote application, which tells the base
        /// not to build the step locally. Otherwise it returns true.
        /// </summary>
        protected override bool PrepareApplicationForStep(Step nextStep, bool needReset)
        {
            _wizard = nextStep.Wizard;
            if (_wizard.IsMixed)
            {
                if (nextStep.ContextName != "Project")
                {
                    if (nextStep.SystemName == null || nextStep.ComponentName == null)
                    {
                        throw new Exception("System/Component not defined.");
                    }
                    try
                    {
                        // The running dialog is hidden again in the catch block if any of the
                        // following steps throws.
                        _stepPanel.ShowRunningDialog();
                        _stepPanel.SetMixedStep(nextStep);
                        _wizard.CurrentStep = nextStep;
                        StepsListComponentRenderer stepsComponent = _stepPanel.GetComponent<StepsListComponentRenderer>("Steps");
                        if (stepsComponent != null)
                        {
                            stepsComponent.UpdateData();
                            stepsComponent.Refresh();
                        }

                        PropertiesComponentRenderer propertiesComponent = _stepPanel.GetComponent<PropertiesComponentRenderer>("Properties");
                        if (propertiesComponent != null)
                        {
                            // The local properties list is emptied for this step.
                            propertiesComponent.SetProperties(null);
                            propertiesComponent.Refresh();
                        }

                        // The component is switched only when the system name or the component
                        // name differs. Otherwise the open component is reused and only the step
                        // is relaunched.
                        if (nextStep.SystemName != _currentSystemName || nextStep.ComponentName != _currentComponentName)
                        {
                            if (_currentSystemName != null && _currentComponentName != null)
                            { 
                                // Need to close previously opened component
                                nextStep.Extension.ExecuteCommand($"Close{_currentContextName}(\"{EscapeArgument(_currentSystemName)}\", \"{EscapeArgument(_currentComponentName)}\")");
                                
                            }
                            // New component to open
                            nextStep.Extension.ExecuteCommand($"Open{nextStep.ContextName}(\"{EscapeArgument(nextStep.SystemName)}\", \"{EscapeArgument(nextStep.ComponentName)}\")");
                            // The most recently registered remote application becomes the target
                            // for this step and for later steps in the same component.
                            _currentApi = ApplicationRepository.GetLastRegisteredRemoteApplication();

                            // The step is launched only once the wizard has started.
                            if (_wizard.Started)
                                _currentApi.LaunchCurrentWizardStep(nextStep.Wizard.Extension.Identifier.Serialize(), _wizard, needReset);
                        }
                        else
                        {
                            if (_wizard.Started)
                                _currentApi.LaunchCurrentWizardStep(nextStep.Wizard.Extension.Identifier.Serialize(), _wizard, needReset);
                        }
                    }
                    catch (Exception e)
                    {
                        // The dialog is hidden before the exception is rethrown, so a failure does
                        // not leave it on screen.
                        _stepPanel.HideRunningDialog();
                        throw e;
                    }
                    // The open-component record is updated only after every call above has
                    // succeeded.
                    _currentSystemName = nextStep.SystemName;
                    _currentComponentName = nextStep.ComponentName;
                    _currentContextName = nextStep.ContextName;
                    return false;
                }
                // A Project-context step closes any open component and clears the record before
                // returning true.
                if (_currentSystemName != null && _currentComponentName != null)
                {
                    nextStep.Extension.ExecuteCommand($"Close{_currentContextName}(\"{EscapeArgument(_currentSystemName)}\", \"{EscapeArgument(_currentComponentName)}\")");
                }
                _currentSystemName = null;
                _currentComponentName = null;
                _currentContextName = null;
            }
            return true;
        }

        protected override void CloseCurrentApplication(Step step)
        {
            // Nothing is closed when no component is recorded as open.
            if (_currentSystemName != null && _currentComponentName != null)
            {
                step.Extension.ExecuteCommand($"Close{_currentContextName}(\"{EscapeArgument(_currentSystemName)}\", \"{EscapeArgument(_currentComponentName)}\")");
            }
        }

        #endregion

    }
}
