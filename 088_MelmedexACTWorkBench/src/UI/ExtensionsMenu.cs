/*
 * Defines the entries that install a packaged extension file, build one, reload extensions, show
 * the start page, and open the log, console, App Builder and debugger. Attributes give each entry
 * its menu or toolbar placement, caption, icon and visibility options; Invoke runs the action and
 * GuiItemCallBack sets visibility or enabled state on the context. The log, console, App Builder
 * and debugger entries fetch the "Project" application from ApplicationRepository and hand its
 * renderer or application context to UILauncher. The start-page button shares the static
 * WizardLauncher and WizardContainer on Addin with the other wizard buttons, and creates the
 * launcher on first use.
 */
using System.Diagnostics;
using System.IO;

using Melmedex.Core;
using Melmedex.Core.Components.Validation;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Core.Wizards.Gui;

using Melmedex.ACT.Interop;

using Melmedex.ACT.WorkBench;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.ACT.WorkBench.Queries;
using Melmedex.ACT.WorkBench.Commands;

using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;

using Exception = System.Exception;

namespace Melmedex.ACT.WorkBench.UI
{
    /// <summary>
    /// This button allows you to install a binary extension package (wbex file)
    /// on your local configuration
    /// </summary>
    [MenuEntry("Extensions", Priority = 2.3f)]
    [GuiOperation("Install Extension...", ImageName = "small_plus")]
    [Visibility(AttributeOptions.EntryExtension | AttributeOptions.Start)]
    public class ACTInstallBinaryExtensionOperation : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation

        /// <summary>
        /// Install flow: pick a file, read its extension definition, compare versions, confirm
        /// overwriting an installed copy, run the install command synchronously, then report
        /// success.
        /// </summary>
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            string filename;
            FileDialog.ShowOpenDialog(context.Workspace.FrameWindow.Window, "", "Binary Extension files (*.wbex)|*.wbex|All files (*.*)|*.*", FileDialogFlags.None, out filename);
            // File.Exists is false for a null or empty path, so when no existing file was chosen
            // the method ends without doing anything.
            if (System.IO.File.Exists(filename))
            {
                // first retrieve extension attributes to make sure the extension is compatible
                IExtensionDefinition ext = NativeManager.DefaultManager.ExtensionManager.ReadExtensionFile(filename);
                // A null definition means the file could not be read; the reader's own error takes
                // precedence, otherwise a generic localized message is logged and thrown. Either
                // way the exception leaves Invoke before anything is installed.
                if (ext == null)
                {
                    if (NativeManager.DefaultManager.LastReaderError != null)
                        throw new Exception(NativeManager.DefaultManager.LastReaderError);
                    else
                    {
                        string msg = Melmedex.Core.Locale.Message.Format("Invalid extension file {0}. This can occur when an extension built with a newer version of MELMEDEX Workbench is installed.", filename);
                        Melmedex.ACT.Core.Messages.Log.WriteError(msg);
                        throw new Exception(msg);
                    }
                }
                // An empty version string is treated as 14.0; a non-empty string that is not in
                // major.minor form makes the Version constructor throw. Example: an extension at
                // 19.2 with a current version of 20.1 gives 19.2 < 20.1, so a warning is logged
                // and installation continues; an equal or newer version produces no message.
                System.Version version = string.IsNullOrEmpty(ext.WBVersion) ? new System.Version(14, 0) : new System.Version(ext.WBVersion);
                System.Version wbVersion = new System.Version(NativeManager.DefaultManager.GetWBVersion());
                if (version < wbVersion)
                {
                    string msg = Melmedex.Core.Locale.Message.Format("The {0} extension was built with an older version of MELMEDEX Workbench. Please use this extension carrefully. If unexpected behavior occured, you should rebuild the extension with the current version.", ext.Name);
                    Melmedex.ACT.Core.Messages.Log.WriteWarning(msg);
                }
                IExtensionDefinitionCollection collection = NativeManager.DefaultManager.ExtensionManager.ExtensionDefinitionCollection;
                string caption = Melmedex.Core.Locale.Message.Format("Install");
                // A match means an extension with the same identifier is already present; the user
                // must confirm, and answering No returns before the install command runs.
                IExtensionDefinition extF = collection.Find(ext.Identifier, true, true);
                if (extF != null)
                {
                    DialogResult res = DialogResult.None;
                    string msg = Melmedex.Core.Locale.Message.Format("The {0} extension is already installed, do you want to erase it?", ext.Name);
                    res = MessageBox.Show(null, msg, caption, MessageBoxType.YesNo | MessageBoxType.Question, MessageBoxButtons.YesNo);

                    if (DialogResult.No == res)
                        return;
                }
                // InvokeAndWait blocks until the install command finishes; success is read
                // afterwards from the manager's LastOperationResult, and for any other result this
                // method neither logs nor shows anything.
                InstallExtensionCommand.InvokeAndWait(context.CommandContext, filename, true, true, null);
                if (NativeManager.DefaultManager.LastOperationResult == OperationResult.Success)
                {
                    string msg = Melmedex.Core.Locale.Message.Format("The extension {0} was successfully installed.", ext.Name);
                    Melmedex.ACT.Core.Messages.Log.WriteMessage(msg);
                    MessageBox.Show(null, msg, Melmedex.Core.Locale.Message.Format("Install"), MessageBoxType.Information, MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Leaves the context untouched, so visibility is not decided here.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            return;
        }

        #endregion
    }

    /// <summary>
    /// This button allows you to build an ACT extension that can be delivered under a binary form to a customer.
    /// </summary>
    [MenuEntry("Extensions", Priority = 2.4f)]
    [GuiOperation("Build Binary Extension...", ImageName = "buildbinaryextension")]
    [Visibility(AttributeOptions.EntryExtension | AttributeOptions.Develop)]
    public class ACTBuildBinaryExtensionOperation : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation

        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            // retrieve the active instance
            Addin instance = (Addin)context.CommandContext.AddinManager.GetAddin(typeof(WorkBench.Addin).FullName);
            // The add-in is looked up by the full type name of WorkBench.Addin and hard-cast; the
            // builder dialog works against that instance's NativeManager.
            NativeManager manager = instance.Manager;
            Melmedex.UI.Toolkit.Dialog dlg = new ExtensionBuilderDialog(manager);
            dlg.Show(context.Workspace.FrameWindow.Window);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Shown only when the validator accepts the capability constant on Addin; the App
            // Builder entry applies the same check.
            context.Visible = Melmedex.Core.Components.Validation.Validator.Check(Addin.ANSYSLI_CAP_MELVIREN_ACT);
        }

        #endregion
    }

    /// <summary>
    /// This button opens the Workbench Log file associated to the Project that is currently active in Workbench.
    /// </summary>
    [MenuEntry("Extensions", Priority = 3.1f)]
    [GuiOperation("View Log File", ImageName = "log-file", IsNestableOperation = true)]
    [Visibility(AttributeOptions.Develop | AttributeOptions.EntryExtension)]
    public class ACTViewLogOperation : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation

        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            // retrieve the active instance
            // attach to ACT app
            ProjectApplicationAPI api = ApplicationRepository.GetApplication("Project") as ProjectApplicationAPI;
            UIRenderer renderer = api.UIRenderer;
            UILauncher.OpenLog(renderer);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
        }

        #endregion
    }

    /// <summary>
    /// This button allows to reload all ACT binary extensions installed in the current
    /// session of Workbench. Note that only binary extensions can be reloaded since Python
    /// extensions are automatically detected when modified.
    /// </summary>
    [ToolbarButton]
    [GuiOperation("Reload Extensions", ImageName = "refreshRequired")]
    [Visibility(AttributeOptions.Develop | AttributeOptions.Start)]
    public class ReloadExtensionsButton : GuiOperation
    {
        #region Public

        public override void Invoke(GuiOperationContext context)
        {
            // Blocks until the reload command completes.
            ReloadExtensionsCommand.InvokeAndWait();
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // The debug-mode query runs on every callback, so the button appears or disappears as
            // that mode changes.
            bool dev = GetDebugModeQuery.InvokeAndWait();
            context.Visible = dev;
        }

        #endregion
    }

    [GuiOperation("ACT Start Page", ImageName = "customization")]
    [ToolbarButton]
    [Visibility(AttributeOptions.Develop | AttributeOptions.Start)]
    public class ActStartPageToolbarButton : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Implementation 

        /// <summary>
        /// Performs the function of the called operation
        /// </summary>
        /// <param name="context">Gui Operation context</param>
        public void Invoke(GuiOperationContext context)
        {
            // Switches to the "ASim" workspace first so the wizard layout is activated in that
            // workspace.
            if (context.Workspace.Name != "ASim")
                Workspace.ActivateWorkspace("ASim");

            // The wizard layout is activated only when a container exists; the launcher below is
            // created and shown either way.
            if (Addin.WizardContainer != null)
                Workspace.ActivateLayout("WorkbenchWizard", "", Melmedex.Core.Locale.Message.Format("ACT Start Page"), null);

            // The launcher is static on Addin, so whichever wizard button runs first creates it
            // and later invocations reuse it.
            if (Addin.WizardLauncher == null)
            {
                ProjectApplicationAPI api = ApplicationRepository.GetApplication("Project") as ProjectApplicationAPI;
                context.CommandContext.CreateSubContext();
                Addin.WizardLauncher = new NativeWizardLauncher(api, api.ApplicationContext.WizardsManager, Addin.WizardContainer);
            }
            // Runs on every invocation, including when the launcher already existed.
            Addin.WizardLauncher.UpdateAndShow();
        }

        /// <summary>
        /// GUI item callback
        /// </summary>
        /// <param name="context">Gui Information context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Chained assignment: Visible and Enabled are both true only in the "Schematic"
            // layout.
            context.Visible = context.Enabled = context.Workspace.Layout == "Schematic";
            string configuration = ApplicationConfiguration.DefaultConfiguration.ExecutingAddInConfiguration.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            // The configuration is lowercased with the invariant culture first, so "ASim" becomes
            // "asim" and matches; a match hides the button but leaves Enabled as computed above.
            if (configuration.Contains("aim") || configuration.Contains("asim"))
                context.Visible = false;
        }

        #endregion
    }

    /// <summary>
    /// This button opens the Melmedex ACT Console
    /// </summary>
    [MenuEntry("Extensions", Priority = 2.5f)]
    [GuiOperation("View ACT Console", ImageName = "console")]
    [Visibility(AttributeOptions.Develop | AttributeOptions.EntryExtension)]
    public class ACTViewActConsole : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation

        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            // retrieve the active instance
            // attach to ACT app
            ProjectApplicationAPI api = ApplicationRepository.GetApplication("Project") as ProjectApplicationAPI;
            UIRenderer renderer = api.UIRenderer;
            UILauncher.OpenConsole(renderer, api.ApplicationContext, null);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
        }

        #endregion
    }

    /// <summary>
    /// This button opens the Melmedex ACT App Builder
    /// </summary>
    [MenuEntry("Extensions", Priority = 2.5f)]
    [GuiOperation("Open App Builder", ImageName = "appbuilder")]
    [Visibility(AttributeOptions.EntryExtension | AttributeOptions.License | AttributeOptions.Develop)]
    public class ACTLaunchAppBuilder : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation

        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            // retrieve the active instance
            // attach to ACT app
            ProjectApplicationAPI api = ApplicationRepository.GetApplication("Project") as ProjectApplicationAPI;
            UILauncher.OpenAppBuilder(api.ApplicationContext);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Any platform reported as Unix hides the entry whatever the license check returns.
            bool linux = System.Environment.OSVersion.Platform == System.PlatformID.Unix;
            context.Visible = !linux && Melmedex.Core.Components.Validation.Validator.Check(Addin.ANSYSLI_CAP_MELVIREN_ACT);
        }

        #endregion
    }

    /// <summary>
    /// This button opens the Melmedex ACT Debugger
    /// </summary>
    [MenuEntry("Extensions", Priority = 2.5f)]
    [GuiOperation("Open ACT Debugger", ImageName = "debugger")]
    [Visibility(AttributeOptions.EntryExtension | AttributeOptions.License | AttributeOptions.Develop)]
    public class ACTOpenActDebugger : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation

        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            // retrieve the active instance
            // attach to ACT app
            ProjectApplicationAPI api = ApplicationRepository.GetApplication("Project") as ProjectApplicationAPI;
            UIRenderer renderer = api.UIRenderer;
            // Opens the debugger with the same renderer and application context used by the
            // console entry, passing null for the last argument.
            UILauncher.OpenDebugger(renderer, api.ApplicationContext, null);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
        }

        #endregion
    }
}
