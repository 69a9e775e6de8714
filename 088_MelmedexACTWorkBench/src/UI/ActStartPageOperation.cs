/*
 * Brings up the start page. It switches to the required workspace if another one is active, shows
 * the wizard layout when a wizard container exists, and then refreshes and shows a wizard
 * launcher. The launcher is created on first use and kept on Addin, so later calls reuse the same
 * instance.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Wizards.Gui;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Workspaces;

namespace Melmedex.ACT.WorkBench.UI
{
    [MenuEntry("Extensions", Priority = 1)]
    [GuiOperation("ACT Start Page",
        ImageName = "customization")]
    [Visibility(AttributeOptions.Graphical)]

    public class ActStartPageOperation : IGuiOperation, IGuiOperationContainer
    {
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            if (context.Workspace.Name != "ASim")
            {
                Workspace.ActivateWorkspace("ASim");
            }
            if (Addin.WizardContainer != null)
            {
                Workspace.ActivateLayout("WorkbenchWizard", "", Message.Format("ACT Start Page"), null);
            }

            // Built once from the "Project" application's wizard manager and the shared wizard
            // container.
            if (Addin.WizardLauncher == null)
            {
                ProjectApplicationAPI project = ApplicationRepository.GetApplication("Project") as ProjectApplicationAPI;
                Addin.WizardLauncher = new NativeWizardLauncher(project, project.ApplicationContext.WizardsManager, Addin.WizardContainer);
            }

            Addin.WizardLauncher.UpdateAndShow();
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
        }
    }
}
