namespace Melmedex.ACT.WorkBench.Commands
{
    using System;

    using Melmedex.ACT.Core;
    using Melmedex.ACT.Interop;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;

    /// <summary>
    /// <para>This command uninstall an extension.</para>
    /// </summary>
    [Command("UninstallExtension", Namespace = "Extensions", Exposure = ExposureLevel.ExecutionContext)]
    public partial class UninstallExtensionCommand
    {
        /// <summary>
        /// Id argument containing the GUID of the extension.
        /// </summary>
        [Parameter(DeprecatedAlias = "ExtensionName")]
        public string Id;

        /// <summary>
        /// Version argument containing the version of the extension.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Version;

        /// <summary>
        /// Format argument containing the format of the extension (Scripted or Binary).
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Format;

        /// <summary>
        /// Indicates whether the extension will be uninstalled silently.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool ForceUninstall;

        /// <summary>
        /// Finds the extension matching Id, and Format and Version when given, then uninstalls it;
        /// throws when no definition matches.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var addin = (Addin)context.AddinManager.GetAddin(typeof(Addin).FullName);

            var manager = addin.Manager;
            if (manager == null)
            {
                // With no manager the command does nothing and raises no error, unlike the
                // not-found case below.
                return;
            }

            var definitionCollection = ((_ExtensionManagerClass)manager.ExtensionManager).ExtensionDefinitionCollection;
            var format = ExtensionFormat.GetFromString(this.Format);
            var version = ExtensionHelper.VersionFromString(this.Version);
            // The two flags tell the query whether Format and Version were supplied, so an omitted
            // argument is not matched against the parsed default.
            var extension = definitionCollection.Query(this.Id, format, version, this.Format != null, this.Version != null);
            if (extension != null)
            {
                // ForceUninstall is passed through so the manager can remove the extension
                // silently.
                manager.UninstallExtension(extension, this.ForceUninstall);
                return;
            }

            // Reached only when the query returns null, so a missing or mismatched extension
            // always ends in an exception.
            var errorMessage = Message.Format("Unable to find extension.");
            throw new Exception(errorMessage);
        }
    }
}
