using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.Wizards.Gui;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;

using Exception = System.Exception;

namespace Melmedex.ACT.WorkBench.UI
{
    /// <summary>
    /// Gui button to toggle the visibility of the wizard container
    /// </summary>
    [GuiOperation("Open Wizard", ImageName = "wizard_tb_icon")]
    [MenuEntry("View")]
    [Visibility(AttributeOptions.Develop | AttributeOptions.Start)]
    public class ToggleWorkbenchWizardsPaneMenuEntryGuiOperation : IGuiOperation, IGuiOperationContainer
    {
        #region Private members

        /// <summary>
        /// Never assigned, so it stays false and Invoke always runs its body.
        /// </summary>
        private bool _checked;
        #endregion Private members

        #region IGuiOperation

        /// <summary>
        /// Performs the function of the called operation
        /// </summary>
        /// <param name="context">Gui Operation context</param>
        public void Invoke(GuiOperationContext context)
        {
            if (_checked == false)
            {
                // The workspace must be "ASim" before the wizard layout is activated.
                if (context.Workspace.Name != "ASim")
                    Workspace.ActivateWorkspace("ASim");
                if (Addin.WizardContainer != null)
                    Workspace.ActivateLayout("WorkbenchWizard", "", Message.Format("Wizard"));
                ApplicationAPI app = ApplicationRepository.GetApplication("Project");
                // The launcher is created lazily and stored on Addin, so every button that opens
                // wizards shares one instance.
                if (Addin.WizardLauncher == null)
                    Addin.WizardLauncher = new NativeWizardLauncher(app, app.ApplicationContext.WizardsManager, Addin.WizardContainer);
                Addin.WizardLauncher.UpdateAndShow();
            }
        }

        /// <summary>
        /// GUI item callback
        /// </summary>
        /// <param name="context">Gui Information context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
        }

        #endregion
    }

    /// <summary>
    /// Gui button to toggle the visibility of the wizard container
    /// </summary>
    [ToolbarButton]
    [GuiOperation("Open Wizard", ImageName = "wizard_tb_icon")]
    [Visibility(AttributeOptions.Develop | AttributeOptions.Start)]
    public class ToggleWorkbenchWizardsPaneToolbarGuiOperation : IGuiOperation, IGuiOperationContainer
    {
        #region Private members

        /// <summary>
        /// Never assigned, so it stays false and Invoke always runs its body.
        /// </summary>
        private bool _checked;
        #endregion Private members

        #region IGuiOperation

        /// <summary>
        /// Performs the function of the called operation
        /// </summary>
        /// <param name="context">Gui Operation context</param>
        public void Invoke(GuiOperationContext context)
        {
            if (_checked == false)
            {
                if (context.Workspace.Name != "ASim")
                    Workspace.ActivateWorkspace("ASim");
                if (Addin.WizardContainer != null)
                    Workspace.ActivateLayout("WorkbenchWizard", "", Message.Format("Wizard"));
                // Same shared lazy launcher as the menu entry. Here the application is looked up
                // only when the launcher has to be created.
                if (Addin.WizardLauncher == null)
                {
                    ApplicationAPI app = ApplicationRepository.GetApplication("Project");
                    Addin.WizardLauncher = new NativeWizardLauncher(app, app.ApplicationContext.WizardsManager, Addin.WizardContainer);
                }
                Addin.WizardLauncher.UpdateAndShow();
            }
        }

        /// <summary>
        /// GUI item callback
        /// </summary>
        /// <param name="context">Gui Information context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
        }

        #endregion
    }
}
