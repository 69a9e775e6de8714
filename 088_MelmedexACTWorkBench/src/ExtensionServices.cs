/*
 * Manages extensions for the workbench: it loads, unloads, reloads, installs, uninstalls and
 * builds them, and reports whether debug mode is on. Most operations hand off to CommandHelper or
 * to the native extension manager. Confirmation dialogs run inside
 * ProjectApplicationAPI.InternalCall and only when the UI is interactive. The injected
 * NativeManager is used only for reloading all extensions and for builds. Every other call goes
 * through NativeManager.DefaultManager.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.ACT.WorkBench.Queries;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.ACT.WorkBench.Project;
namespace Melmedex.ACT.WorkBench
{
	class ExtensionServices :
        ILoadUnloadExtensions,
        IReloadExtensions,
        IInstallUninstallExtensions,
        IBuildBinaryExtensions,
        IIsInDebug
	{
		/// <summary>
		/// Set once in the constructor; it receives the progress component for builds.
		/// </summary>
		private NativeManager _manager;

		public ExtensionServices (NativeManager manager)
		{
			_manager = manager;
		}

        public void LoadExtension(IExtensionDefinition definition)
		{
			CommandHelper.LoadExtension (definition.Identifier);
		}

        public void UnloadExtension(IExtensionDefinition definition)
        {
            // Cancel is the default, so the unload still goes ahead when no context uses the
            // extension or the session is not interactive; only an explicit No stops it.
            var result = DialogResult.Cancel;
            ProjectApplicationAPI.InternalCall(() =>
            {
                // This query is lazy, so Any and the Select in the message each enumerate the
                // contexts again.
                var contexts = Addin.Contexts.Values.Where(ctx => ctx.IsExtensionUsed(definition.Identifier));
                if (contexts.Any() && UIManager.IsRunningInteractively)
                {
                    var caption = Message.Format("Unload extension");
                    // For example, contexts named "A" and "B" produce "A, B".
                    var usedBy = string.Join(", ", contexts.Select(ctx => ctx.Name));
                    var msg = Message.Format("The extension {0} is currently used by: {1}. Do you really want to unload this extension?", definition.Name, usedBy);
                    result = MessageBox.Show(null, msg, caption, MessageBoxType.WarningQuestion, MessageBoxButtons.YesNo);
                }
            });

            if (result == DialogResult.No) return;
            CommandHelper.UnloadExtension(definition.Identifier);
        }

        public void ReloadExtensions()
        {
            _manager.ReloadExtensions();
        }

        public void ReloadExtension(IExtensionDefinition extensionDefinition, bool readXml = true)
        {
            // Holds each context's serialized extension state, captured before unloading and
            // reapplied after the extension is loaded again.
            var bufferDictionary = new Dictionary<ApplicationContext, byte[]>();
            // Only a loaded extension has state to save and must be unloaded before it can be
            // reloaded.
            if (extensionDefinition.Loaded)
            {
                foreach (var enumContext in Addin.Contexts.Values)
                {
                    var contextExtensions = enumContext.Extensions;
                    // The match is by UniqueId, and FirstOrDefault gives null when the context
                    // does not hold this extension.
                    var extension = contextExtensions.Where(e => e.UniqueId == extensionDefinition.Identifier.UniqueId).FirstOrDefault();
                    if (extension != null)
                    {
                        bufferDictionary.Add(enumContext, extension.SaveToBuffer());
                    }
                }
                // This is a separate loop, so state is saved from every context before any context
                // unloads.
                foreach (var enumContext in Addin.Contexts.Values)
                {
                    enumContext.UnloadExtension(extensionDefinition.Identifier);
                }
            }

            // With readXml false, the definition already in memory is reloaded without re-reading
            // it.
            if (readXml)
            {
                NativeManager.DefaultManager.ExtensionManager.ReloadExtensionDefinition(extensionDefinition);
            }

            foreach (var enumContext in Addin.Contexts.Values)
            {
                enumContext.LoadExtension(extensionDefinition);
            }

            foreach (var enumContext in Addin.Contexts.Values)
            {
                var extensions = enumContext.Extensions;
                var extension = extensions.Where(e => e.UniqueId == extensionDefinition.Identifier.UniqueId).FirstOrDefault();
                // A context with no saved state, for example when the extension was not loaded
                // before, keeps the freshly loaded defaults.
                if (extension != null && bufferDictionary.ContainsKey(enumContext))
                {
                    extension.LoadFromBuffer(bufferDictionary[enumContext]);
                }
                // This fires for every context, even where no state was restored.
                enumContext.FireExtensionsReloaded();
            }

            if (UIManager.IsRunningInteractively)
            {
                // The event and the view refresh are skipped when no event manager exists or when
                // publishing is suspended.
                if (UIManager.Instance.EventManager != null && !UIManager.Instance.EventManager.Suspended)
                {
                    var evt = new StandardEvent("ExtensionLoaded", "MessageControl", "ACT");
                    UIManager.Instance.EventManager.Publish(evt);
                    UIManager.Instance.UIEventSource.OnViewRefreshed(new ViewEventArgs(null));
                }
            }
        }

        public bool InstallBinaryExtension(string installDirectory, string filename)
        {
            // The as cast yields null when the file cannot be read as an extension definition,
            // which leads to the error paths below.
            var definition = NativeManager.DefaultManager.ExtensionManager.ReadExtensionFile(filename) as IExtensionDefinition;
            if (definition == null)
            {
                // The reader's own error, when present, is thrown as the message instead of the
                // generic one.
                if (NativeManager.DefaultManager.LastReaderError != null)
                {
                    throw new Exception(NativeManager.DefaultManager.LastReaderError);
                }
                else
                {
                    var message = Message.Format("Invalid extension file {0}. This can occur when an extension built with a newer version of MELMEDEX Workbench is installed.", filename);
                    Log.WriteError(message);
                    throw new Exception(message);
                }
            }

            // A missing WBVersion counts as 14.0. If the workbench reports "18.2", then 14.0 <
            // 18.2, so a warning is logged but installation continues.
            var extVersion = string.IsNullOrEmpty(definition.WBVersion) ? new Version(14, 0) : new Version(definition.WBVersion);
            var wbVersion = new Version(NativeManager.DefaultManager.GetWBVersion());
            if(extVersion < wbVersion)
            {
                var msg = Message.Format("The {0} extension was built with an older version of MELMEDEX Workbench. Please use this extension carrefully. If unexpected behavior occured, you should rebuild the extension with the current version.", definition.Name);
                Log.WriteWarning(msg);
            }

            var definitionCollection = NativeManager.DefaultManager.ExtensionManager.ExtensionDefinitionCollection;
            var caption = Message.Format("Install");
            // An existing definition with the same identifier triggers the overwrite prompt.
            var duplicatedDefinition = definitionCollection.Find(definition.Identifier, true, true) as IExtensionDefinition;
            if (duplicatedDefinition != null)
            {
                var result = DialogResult.Cancel;
                if (UIManager.IsRunningInteractively)
                {
                    ProjectApplicationAPI.InternalCall(() =>
                    {
                        var msg = Message.Format("The {0} extension is already installed, do you want to erase it?", definition.Name);
                        result = MessageBox.Show(null, msg, caption, MessageBoxType.WarningQuestion, MessageBoxButtons.YesNo);
                    });
                }

                // As with unloading, only an explicit No stops the install; a non-interactive
                // session overwrites the existing extension.
                if (DialogResult.No == result)
                {
                    return false;
                }
            }

            // The install uses the directory combined with the file name, and true is passed
            // through to CommandHelper.
            CommandHelper.InstallExtension(Path.Combine(installDirectory, filename), true);
            return true;
        }

        public OperationResult UninstallExtension(IExtensionDefinition definition, bool force = false)
        {
            // Passing force skips the confirmation entirely.
            if (!force)
            {
                var result = DialogResult.Cancel;
                if (UIManager.IsRunningInteractively)
                {
                    ProjectApplicationAPI.InternalCall(() =>
                    {
                        var msg = Message.Format("Are you sure you want to completely remove the {0} extension?", definition.Name);
                        result = MessageBox.Show(null, msg, Message.Format("Uninstall"), MessageBoxType.WarningQuestion, MessageBoxButtons.YesNo);
                    });
                }

                // Abort is returned only for an explicit No; a non-interactive session proceeds to
                // uninstall.
                if (result == DialogResult.No)
                {
                    return OperationResult.Abort;
                }
            }

            CommandHelper.UninstallExtension(definition.Identifier);
            return OperationResult.Success;
        }

        public void BuildBinaryExtension(IDefinitionIdentifier identifier, string outputFolder, int securityOption, string appStoreId, IProgressComponent progressComponent = null)
        {
            // The progress component is stored on the injected manager before the build starts; a
            // null argument clears any previous one.
            _manager.ProgressObject = progressComponent;
            CommandHelper.BuildBinaryExtension(identifier, outputFolder, securityOption);
        }

        public bool IsInDebug()
        {
            // The result comes from the debug-mode query rather than from any state kept in this
            // class.
            return GetDebugModeQuery.InvokeAndWait();
        }
	}
}
