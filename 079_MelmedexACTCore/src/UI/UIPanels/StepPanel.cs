/*
 * Drives the panel for one wizard step. Initialize builds the dialogs. SetStep then binds a Step
 * to the panel and fills the named child components (Properties, Title, Steps, Help, Submit) from
 * it. It also applies default and XML-defined styling and data, and subscribes to property and
 * step change notifications. Those notifications keep the Next/Finish button enabled only while
 * CheckStep passes. Button clicks go to the exit or back confirmation dialogs, or to Submit, which
 * runs the step's Update callback and falls back to its Reset callback if Update throws. The panel
 * never moves between steps itself: it raises Submited, Exited or Reseted for its owner. Dispose
 * undoes the step subscription and calls OnHide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Wizard;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Core.Locale;
using System.IO;
using File = System.IO.File;
using Wizard = Melmedex.ACT.Core.Wizards.Wizard;
using Step = Melmedex.ACT.Core.Wizards.Step;

namespace Melmedex.ACT.Core.UI.UIPanels
{
    /// <summary>
    /// StepPanel class
    /// </summary>
    [UIComponent]
    public class StepPanel : PanelComponentRenderer, IDisposable
    {
        /// <summary>
        /// The step currently bound to this panel, read by every button, dialog and change handler;
        /// SetStep, SetMixedStep and the mixed-wizard Start answer replace it, and Dispose clears
        /// it.
        /// </summary>
        private Step _step;
        private DialogComponentRenderer _progressDialog;
        private ProgressComponentRenderer _progressComponent;
        private StepsListComponentRenderer _stepListComponent;
        private OkCancelDialog _errorMessage;
        private OkCancelDialog _mixedWizardMessage;
        private OkCancelDialog _runningDialog;
        private OkCancelDialog _backDialog;
        private OkCancelDialog _exitDialog;
        /// <summary>
        /// Last enabled state pushed to the submit button, so UpdateSubmitButtonState only calls
        /// SetEnabledFlag when validity actually flips; starts false.
        /// </summary>
        private bool _isValid;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">The container</param>
        /// <param name="parent">Parent panel</param>
        /// <param name="layoutDefinition">Layout of the panel</param>
        /// <param name="definition">Panel definition</param>
        /// <param name="component">Component from container</param>
        public StepPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Melmedex.ACT.Core.XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
  public override void Initialize()
        {
            // All dialogs are created here once and reused, so Initialize must run before SetStep,
            // Submit or any Show method, which dereference them without null checks.
            base.Initialize();

            _exitDialog = new OkCancelDialog(this, "ExitDialog", Message.Format("Exit Wizard"), 300);
            _exitDialog.SetType(OkCancelDialog.TypeOkCancelDialog.Warning);
            _exitDialog.SetMessage(Message.Format("Do you want to exit the wizard and return to the Wizard Start Page?"));
            _exitDialog.SetOkButton(Message.Format("Yes"));
            _exitDialog.SetCancelButton(Message.Format("No"));
            // Only the "ok" answer (Yes) exits; ExitOnCalled hides the dialog for either answer.
            _exitDialog.SetCallback(ExitOnCalled);
            _exitDialog.Dialog.Resizable = false;

            _backDialog = new OkCancelDialog(this, "Back", Message.Format("Back"), 300);
            _backDialog.SetOkButton(Message.Format("Yes"));
            _backDialog.SetCancelButton(Message.Format("No"));
            _backDialog.SetMessage(Message.Format("Do you want to go back the last step? All data that was generated will be lost."));
            _backDialog.SetType(OkCancelDialog.TypeOkCancelDialog.Warning);
            // On Yes, ResetOnCalled raises Reseted; going back is left to the event's handler.
            _backDialog.SetCallback(ResetOnCalled);
            _backDialog.Dialog.Resizable = false;

            _mixedWizardMessage = new OkCancelDialog(this, "MixedWizardMessage", Message.Format("Attention Required"), 400);
            _mixedWizardMessage.SetCancelButton(Message.Format("Exit"));
            _mixedWizardMessage.SetOkButton(Message.Format("Start"));
            _mixedWizardMessage.SetMessage(Message.Format("The application has been closed before the wizard has ended. Do you want to Re-start the application or Exit the wizard?"));
            // OK here is labelled Start and Cancel is labelled Exit, so
            // MixedWizardErrorAndResetOnCalled treats "ok" as restart.
            _mixedWizardMessage.SetCallback(MixedWizardErrorAndResetOnCalled);
            _mixedWizardMessage.Dialog.Resizable = false;

            _errorMessage = new OkCancelDialog(this, "ErrorMessage", Message.Format("Step Failure"), 300);
            _errorMessage.SetOkButton(Message.Format("OK"));
            _errorMessage.SetType(OkCancelDialog.TypeOkCancelDialog.Error);
            // No callback is set here; Submit assigns one on each failure, depending on whether a
            // Reset callback ran.
            _errorMessage.Dialog.Resizable = false;

            _runningDialog = new OkCancelDialog(this, "AppRunning", Message.Format("Attention Required"), 350);
            _runningDialog.SetMessage(Message.Format("Wizard is running in another application. Please wait application is getting launched.<br/><br/>Press ctrl + shift + Q to stop the wizard at any moment."));
            // No buttons or callback are configured; ShowRunningDialog and HideRunningDialog are
            // the only way it opens and closes.
            _runningDialog.Dialog.Resizable = false;

            // Create progress Dialog
            _progressDialog = CreateDialog<ProgressComponentRenderer>("Progress", "progressComponent", Message.Format("Attention Required"), 520, 120, out _progressComponent, 10);
            _progressDialog.Resizable = false;
        }

        /// <summary>
        /// Set a Mixed Step
        /// </summary>
        /// <param name="step">Step data</param>
        public void SetMixedStep(Step step)
        {
            // Only records the step: unlike SetStep it does not bind the UI, subscribe to changes
            // or build buttons, so the mixed-wizard dialog answers still have a step to work from.
            _step = step;
        }

        /// <summary>
        /// Set the step
        /// </summary>
        /// <param name="step">Step data</param>
        /// <param name="show">is the event Show need to be called</param>
        public void SetStep(Step step, bool show)
        {
            // Stored before anything else because handlers fired during setup (property changes,
            // Refresh, OnShow) read _step.
            _step = step;

            // Set panel in step
            step.UserInterface.SetPanel(this);
            Wizard wizard = step.Wizard;

            // Set Panel with data from the Step
            PropertiesComponentRenderer properties_component = GetComponent<PropertiesComponentRenderer>("Properties");
            if (properties_component != null)
            {
                properties_component.AutoFocus = true;
                properties_component.SetProperties(step.Properties);
                properties_component.PropertyChanged += PropertiesPanelOnPropertyChanged;
                properties_component.AddCSSProperty("padding-top", "10px");
                properties_component.AddCSSProperty("padding-left", "20px");
            }
            // Exact type comparison, so subclasses of TabularDataComponentRenderer are not
            // subscribed; each matching table re-evaluates the submit button on edits, like the
            // properties grid.
            var tabularDatecomponents = GetComponents().Where(pair => pair.Value.GetType() == typeof(TabularDataComponentRenderer));
            foreach (var pair in tabularDatecomponents)
            {
                (pair.Value as TabularDataComponentRenderer).PropertyChanged += PropertiesPanelOnPropertyChanged;
            }

            StartPageHeaderComponentRenderer title_component = GetComponent<StartPageHeaderComponentRenderer>("Title");
            if (title_component != null)
            {
                title_component.SetData(wizard.Caption, wizard.GetIconPath());
            }

            _stepListComponent = GetComponent<StepsListComponentRenderer>("Steps");
            if (_stepListComponent != null)
            {
                _stepListComponent.SetWizard(wizard);
                _stepListComponent.UpdateData();
            }

            HelpContentComponentRenderer help_component = GetComponent<HelpContentComponentRenderer>("Help");
            // The help file path is relative to the extension's install directory; when HelpFile
            // is rooted, Path.Combine returns it unchanged. Nothing is shown if the file is
            // missing.
            if (help_component != null && !string.IsNullOrEmpty(step.HelpFile))
            {
                string fileToDisplay = System.IO.Path.Combine(step.Wizard.Extension.InstallDir, step.HelpFile);
                if (File.Exists(fileToDisplay))
                {
                    help_component.SetHtmlContent(fileToDisplay);
                }
            }

            // Call the Refresh method
            ActionCallback<IWizardStep> refresh_call = step.Refresh;
            // Refresh runs before CheckStep so validation sees the values the callback has just
            // computed.
            if (refresh_call != null && refresh_call.IsValid)
            {
                refresh_call.Invoke(step.UserStep);
            }

            bool is_valid = CheckStep(step);

            // Setup buttons code
            ButtonsComponentRenderer submitComponent = GetComponent<ButtonsComponentRenderer>("Submit");
            if (submitComponent != null)
            {
                string contextName = step.ContextName;
                string nextContextName = null;
                // A warning appears only when the next enabled step runs under a different context
                // name, e.g. current "A" and next "B"; no next step or the same name gives an
                // empty message.
                if (step.NextEnabledStep != null)
                    nextContextName = step.NextEnabledStep.ContextName;
                string warningText = "";
                if (nextContextName != null && nextContextName != contextName)
                    warningText = Message.Format("The next step will open up in a new application.");
                submitComponent.SetMessage(warningText);

                submitComponent.AddButton("return", Message.Format("Exit Wizard"), ButtonPositionType.Left, true);

                // reset button (all steps except from the first one)
                Step previousStep = step.PreviousEnabledStep;
                // Back is offered only when a previous enabled step exists and has a valid Reset
                // callback, so the first step gets a disabled Back button.
                bool previousEnabled = previousStep != null && previousStep.Reset != null && previousStep.Reset.IsValid;
                submitComponent.AddButton("reset", Message.Format("Back"), ButtonPositionType.Center, previousEnabled);

                Step nextStep = step.NextEnabledStep;
                // With no next enabled step the button reads Finish instead of Next; its initial
                // enabled state comes from the CheckStep result above.
                submitComponent.AddButton("submit", nextStep == null ? Message.Format("Finish") : Message.Format("Next"), ButtonPositionType.Center, is_valid, true);

                submitComponent.ButtonClicked += ButtonsPanelOnButtonClicked;
                // Index 2 is the third button added above, submit, assuming buttons are kept in
                // the order they are added; reordering the AddButton calls changes which button
                // gets the progress dialog attached.
                submitComponent.GetData<ButtonsWebObject>().Buttons[2].Clicked.AddNoLockComp(_progressDialog);
            }

            // Add CSS
            AddCSSProperty("background-color", "#E5E5E5");

            // One CSSProperty instance is shared by every component that gets the border below.
            CSSProperty css_border = new CSSProperty("border", "1px solid #D8D8D8");
            foreach (var pair in GetComponents())
            {
                ComponentRenderer component = pair.Value;
                // Exact type checks: the step list only borders its current item, the properties
                // grid drops its left border so it joins the list, and everything else gets a
                // border on white.
                if (component.GetType() == typeof(StepsListComponentRenderer))
                {
                    component.AddCSSProperty("border", "1px solid #D8D8D8", ".slcurrent");
                    component.AddCSSProperty("border-right", "none", ".slcurrent");
                }
                else if (component.GetType() == typeof(PropertiesComponentRenderer))
                {
                    component.AddCSSProperty(css_border);
                    component.AddCSSProperty("border-left", "none");
                }
                else
                {
                    component.AddCSSProperty(css_border);
                    component.AddCSSProperty("background-color", "#FFFFFF");
                }
            }

            // Show the panel
            if (show)
            {
                // OnShow is raised only when the caller asks for it; Dispose raises the matching
                // OnHide unconditionally.
                step.OnShow();
            }

            // Apply xml data model
            if (step.DataModel.ComponentDatas != null)
            {
                foreach (ComponentData componentData in step.DataModel.ComponentDatas)
                {
                    ComponentRenderer component;
                    // A blank or whitespace component name targets the panel itself; an unknown
                    // name is logged and skipped rather than aborting the rest of the model.
                    if (string.IsNullOrWhiteSpace(componentData.ComponentName))
                    {
                        component = this;
                    }
                    else
                    {
                        component = GetComponent(componentData.ComponentName);
                    }
                    if (component != null)
                    {
                        // Parse the data
                        component.InitDataFromXml(componentData.Xml);
                    }
                    else
                    {
                        Log.WriteWarning("Component " + componentData.ComponentName + " doesn't exist");
                    }
                }
            }

            // XML styles are added after the built-in CSS above, on top of it; the optional Filter
            // is passed through as the selector, as with ".slcurrent".
            if (step.DataModel.ComponentStyles != null)
            {
                // Apply xml style model
                foreach (ComponentStyle componentStyle in step.DataModel.ComponentStyles)
                {
                    
                    // Find the component
                    ComponentRenderer component;
                    if (string.IsNullOrWhiteSpace(componentStyle.ComponentName))
                    {
                        component = this;
                    }
                    else
                    {
                        component = GetComponent(componentStyle.ComponentName);
                    }
                    if (component != null)
                    {
                        // Apply the styles
                        foreach (KeyValuePair<string, string> pair in componentStyle.Styles)
                        {
                            component.AddCSSProperty(pair.Key, pair.Value, componentStyle.Filter);
                        }
                    }
                    else
                    {
                        Log.WriteWarning("Component " + componentStyle.ComponentName + " doesn't exist");
                    }

                }
            }
            // Set events
            step.Change += StepChange;

            // Call canBeSubmitted method
            UpdateSubmitButtonState(step);
        }

        /// <summary>
        /// Valid only if every property that is both Visible and Displayed reports IsValid, and
        /// then step.IsValid() also passes; hidden properties never block. With no visible
        /// properties, the result is just step.IsValid(), which is skipped entirely once a property
        /// fails.
        /// </summary>
        private bool CheckStep(Step step)
        {
            bool is_valid = true;

            IEnumerable<SimProperty> visibleProperties = step.AllProperties.Where(prop => prop.Visible && prop.Displayed);

            foreach (var prop in visibleProperties)
            {
                if (!prop.IsValid)
                {
                    is_valid = false;
                }
            }
            if (is_valid)
            {
                is_valid = step.IsValid();
            }
            return is_valid;
        }

        /// <summary>
        /// Get the step
        /// </summary>
        /// <returns>Step data</returns>
        public Step GetStep()
        {
            return _step;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Requires a step set through SetStep or SetMixedStep; after this, GetStep returns
            // null.
            _step.Change -= StepChange;
            _step.OnHide();
            _step = null;
        }

        /// <summary>
        /// Show the running dialog
        /// </summary>
        public void ShowRunningDialog()
        {
            // Shown from outside the panel; this class never calls it itself.
            _runningDialog.Show();
        }

        /// <summary>
        /// Hide the running dialog
        /// </summary>
        public void HideRunningDialog()
        {
            _runningDialog.Hide();
        }

        /// <summary>
        /// Show the mixed wizard dialog
        /// </summary>
        public void ShowMixedWizardMessage()
        {
            _mixedWizardMessage.Show();
        }

        #region Events

        /// <summary>
        /// Raised when the step has been submitted
        /// </summary>
        public event EventHandler Submited;

        /// <summary>
        /// Raised when the wizard is exited
        /// </summary>
        public event EventHandler Exited;

        /// <summary>
        /// Raised when the user goes back to the previous step
        /// </summary>
        public event EventHandler Reseted;

        /// <summary>
        /// Property changes listener
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="propertyChangedEventArgs">Event data</param>
        private void PropertiesPanelOnPropertyChanged(ISimProperty sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Fired by the properties grid and tabular components wired in SetStep; it re-checks
            // the stored step rather than the sender.
            UpdateSubmitButtonState(_step);
        }

        /// <summary>
        /// Private function to update the submit component state
        /// </summary>
        /// <param name="step"></param>
        private void UpdateSubmitButtonState(Step step)
        {
            // Does nothing without a "Submit" component. Otherwise it recomputes validity and
            // pushes it only on change, e.g. valid then valid again makes no call, invalid then
            // valid enables the button.
            ButtonsComponentRenderer submitComponent = GetComponent<ButtonsComponentRenderer>("Submit");
            if (submitComponent != null)
            {
                bool is_valid = CheckStep(step);
                if (is_valid != _isValid)
                {
                    _isValid = is_valid;
                    submitComponent.SetEnabledFlag("submit", is_valid);
                }
            }
        }

        /// <summary>
        /// Button names match those given to AddButton in SetStep; any other name is ignored.
        /// Submit runs immediately, while return and reset only open confirmation dialogs.
        /// </summary>
        private void ButtonsPanelOnButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs buttonClickedEventArgs)
        {
            if (buttonClickedEventArgs.ButtonName == "return")
            {
                _exitDialog.Show();
            }
            else if (buttonClickedEventArgs.ButtonName == "submit")
            {
                Submit();
            }
            else if (buttonClickedEventArgs.ButtonName == "reset")
            {
                _backDialog.Show();
            }
        }

        void Submit()
        {
            // The progress component is reused across submits, so its state, including IsCancel,
            // is cleared first.
            _progressComponent.Reset();

            // Default text, replaced only when Update throws a UserErrorMessageException, whose
            // own message is shown instead.
            string _error_message = Message.Format("The execution of the step has failed. The wizard will exit and return to the Wizard Start Page.<br>Check the error messages.");

            _progressComponent.UpdateProgress(Message.Format("Executing current step..."), 0, false, ProgressTypeMessage.Waiting);
            _progressDialog.Show(true);

            Log.WriteMessage("Submit step: " + _step.Name);

            // callback for update method
            ActionCallback<IWizardStep> update_call = _step.Update;
            bool failed = false;
            bool reset = false;
            IWizardExtension extension = _step.Wizard.Extension;

            // Perform the call
            if (update_call != null && update_call.IsValid)
            {
                // Execute the callback
                update_call.Invoke(_step.UserStep);
                
                if (update_call.IsInvokeException)
                {
                    failed = true;
                    if (update_call.InvokeException is UserErrorMessageException)
                        _error_message = update_call.InvokeException.Message;
               
                    //  Check invoke exception
                    // Call the reset call
                    ActionCallback<IWizardStep> reset_call = _step.Reset;
                    // Rollback uses the current step's Reset callback; whether it ran decides
                    // below if the user stays on the step or is sent out of the wizard.
                    if (reset_call != null && reset_call.IsValid)
                    {
                        reset = true;
                        reset_call.Invoke(_step.UserStep);
                    }
                }
            }

            _progressDialog.Hide();

            // A cancelled progress dialog stops here silently: no event is raised and no error is
            // shown, even if Update failed.
            if (_progressComponent.IsCancel)
                return;
            
            if (!failed)
            {
                // Next step, hide the panel
                _step.UserInterface.SetPanel(null);

                // Activate next step
                OnActivateNextStep(_step);
            }
            else
            {
                // Show the error message
                if (reset)
                {
                    // Enable back
                    _errorMessage.SetCallback(ErrorAndResetOnCalled);
                }
                else
                {
                    // Hide the panel first
                    _step.UserInterface.SetPanel(null);
                    // Without a rollback the step's state is unknown, so the panel is detached and
                    // OK on the error dialog exits the wizard; with a rollback, OK just closes the
                    // dialog and the user stays on the step.
                    _errorMessage.SetCallback(ErrorAndExitOnCalled);
                }

                _errorMessage.SetMessage(_error_message);
                _errorMessage.Show();
            }
        }

        /// <summary>
        /// Hides the dialog for either answer; Reseted is raised with null event data only for
        /// "ok".
        /// </summary>
        private void ResetOnCalled(IComponentRenderer sender, ButtonClickedEventArgs args)
        {
            _backDialog.Hide();
            if (args.ButtonName == "ok")
                Reseted?.Invoke(this, null);               
        }

        private void ExitOnCalled(IComponentRenderer sender, ButtonClickedEventArgs args)
        {
            _exitDialog.Hide();
            if (args.ButtonName == "ok")
                OnExitWizard();
        }

        /// <summary>
        /// "ok" (Start) moves _step back to the previous enabled step and raises Submited; any
        /// other answer, including Exit, raises Exited.
        /// </summary>
        private void MixedWizardErrorAndResetOnCalled(IComponentRenderer sender, ButtonClickedEventArgs args)
        {
            _mixedWizardMessage.Hide();
            if (args.ButtonName == "ok")
            {
                _step = _step.PreviousEnabledStep;
                OnActivateNextStep(_step);
            }
            else
            {
                this.OnExitWizard();
            }
        }

        /// <summary>
        /// Only closes the dialog; the panel stays bound so the user can correct input and submit
        /// again.
        /// </summary>
        private void ErrorAndResetOnCalled(IComponentRenderer sender, ButtonClickedEventArgs args)
        {
            _errorMessage.Hide();
        }

        /// <summary>
        /// Used after an unrecoverable failure; the panel has already been detached in Submit.
        /// </summary>
        private void ErrorAndExitOnCalled(IComponentRenderer sender, ButtonClickedEventArgs args)
        {
            _errorMessage.Hide();
            OnExitWizard();
        }

        /// <summary>
        /// Raises Submited with null EventArgs; the step argument is not forwarded.
        /// </summary>
        private void OnActivateNextStep(Step step)
        {
            Submited?.Invoke(this, null);

        }

        /// <summary>
        /// Raises Exited with null EventArgs; both the exit dialog and the failure paths end here.
        /// </summary>
        private void OnExitWizard()
        {
            Exited?.Invoke(this, null);
           
        }

        /// <summary>
        /// Step changes listener
        /// </summary>
        /// <param name="sender"></param>
        private void StepChange(object sender)
        {
            // The sender must be a Step or the cast throws InvalidCastException. The submit state
            // is re-checked first, then the properties grid reloads and redraws so it shows the
            // step's changed values.
            Step step = (Step)sender;
            UpdateSubmitButtonState(step);
            PropertiesComponentRenderer propertiesComponent = GetComponent<PropertiesComponentRenderer>("Properties");
            if (propertiesComponent != null)
            {
                propertiesComponent.UpdateData();
                propertiesComponent.Refresh();
            }
        }
        #endregion
    }
}
