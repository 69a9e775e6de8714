/*
 * Registers two scripting commands in the "Wizard" namespace. The start command does its work only
 * when the UI runs interactively. It picks a host container: either a virtual container that is
 * created once and kept in a static field, or the add-in's wizard container after switching to the
 * wizard layout. It then finds the extension by unique id and the wizard definition by data model
 * name, creates the add-in's launcher if none exists, starts the wizard and activates its current
 * step. The exit command hands application-close handling to that stored launcher.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.Wizards.Gui;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Workspaces;
using Addin = Melmedex.ACT.WorkBench.Addin;

namespace Melmedex.ACT.WorkBench.Commands
{
    /// <summary>
    /// Allow to start a wizard
    /// </summary>
    [Command("StartWizard", Namespace = "Wizard", Exposure = ExposureLevel.Public)]
    [Documentation(@"<summary>
  <para>This command activate the next step of the current wizard.</para>
  </summary>
  <example>
  <para>
  To activate the next step:
  </para>
  <code>
      Wizard.ActivateNextStep()
  </code>
  </example>")]
    public partial class StartWizardCommand : ICommand
    {
        /// <summary>
        /// Shared by every instance of the command, so all virtual starts render into the one
        /// container built on first use.
        /// </summary>
        private static UIContainer _virtualWizard;

        /// <summary>
        /// Extension Id (GUID or ShortId)
        /// </summary>
        [Parameter]
        [Documentation("ExtensionId", "Id of the extension (ShortId or GUID)")]
        public string ExtensionId;

        /// <summary>
        /// Wizard label
        /// </summary>
        [Parameter]
        [Documentation("WizardName", "Name of the wizard")]
        public string WizardName;
        
        /// <summary>
        /// Is Virtual
        /// </summary>
        [Parameter(IsOptional = true, Default=false)]
        public bool IsVirtual;

        public void Execute(IFullContext context)
        {
            // Outside interactive mode the command returns silently, skipping even the extension
            // and wizard lookups and their errors.
            if (UIManager.IsRunningInteractively)
            {
                ApplicationAPI api = ApplicationRepository.GetApplication("Project");

                UIContainer parentContainer;

                if (IsVirtual)
                {
                    if (_virtualWizard == null)
                    {
                        UIRenderer renderer = api.UIRenderer;

                        // Creation and Initialize happen together and only once, since later
                        // virtual calls reuse the stored container.
                        _virtualWizard = (UIContainer)renderer.CreateVirtualContainer("VirtualWizard");
                        _virtualWizard.Initialize();
                    }

                    parentContainer = _virtualWizard;
                }

                else
                {
                    // The layout switches only when the add-in container exists, but
                    // parentContainer is assigned either way and can therefore be null.
                    if (Addin.WizardContainer != null)
                    {
                        Workspace.ActivateLayout("WorkbenchWizard", "", Message.Format("Wizard"), null);
                    }

                    parentContainer = Addin.WizardContainer;
                }

                var applicationContext = api.ApplicationContext;
                // Exact string match on UniqueId, and the first matching extension is used.
                var extension = applicationContext
                    .Extensions.FirstOrDefault(e => e.UniqueId == ExtensionId);

                if (extension == null)
                {
                    throw new Exception(Message.Format("Extension {0} can't be found.", ExtensionId));
                }

                // Matched on the data model's name, and the first match wins.
                var wizardDefinition = extension.WizardDefinitions
                    .FirstOrDefault(w => w.DataModel.Name == WizardName);

                if (wizardDefinition == null)
                {
                    throw new Exception(Message.Format("Wizard {0} can't be found on extension {1}.", WizardName, ExtensionId));
                }

                // Create the Launcher the first time it is used, or each time application is closed
                if (Addin.WizardLauncher == null)
                {
                    // parentContainer takes effect only here, so an existing launcher keeps its
                    // original container even if IsVirtual differs on a later call.
                    Addin.WizardLauncher = new NativeWizardLauncher(api, api.ApplicationContext.WizardsManager, parentContainer);
                }

                Addin.WizardsManager.StartWizard(wizardDefinition, null);

                // Activates whichever step the manager reports as current right after StartWizard
                // returns.
                Addin.WizardLauncher.ActivateStep(Addin.WizardsManager.CurrentWizard.CurrentStep, false, true);
            }
        }
    }

    /// <summary>
    /// Allow to abort a wizard edition
    /// </summary>
    [Command("StopCurrentWizardOnExit", Namespace = "Wizard", Exposure = ExposureLevel.Public)]
    [Documentation(@"<summary>
  <para>This command activate the next step of the current wizard.</para>
  </summary>
  <example>
  <para>
  To activate the next step:
  </para>
  <code>
      Wizard.ActivateNextStep()
  </code>
  </example>")]
    public partial class StopCurrentWizardOnExitCommand : ICommand
    {
        /// <summary>
        /// Casts the add-in's stored launcher to the native type before passing the close
        /// notification to it.
        /// </summary>
        public void Execute(IFullContext context)
        {
            (Addin.WizardLauncher as NativeWizardLauncher).OnApplicationClosedForMixedWizard();
        }
    }
}
