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
    /// <para>This command unload a loaded extension.</para>
    /// </summary>
    /// <example>
    /// <para>
    /// To unload an extension:
    /// </para>
    /// <code>
    ///     Extensions.UnloadExtension(Id="7FD4DE83-39D0-4252-859B-2393C67F8EC8")
    ///     Extensions.UnloadExtension(Id="7FD4DE83-39D0-4252-859B-2393C67F8EC8", Version="1.0")
    ///     Extensions.UnloadExtension(Id="7FD4DE83-39D0-4252-859B-2393C67F8EC8", Version="1.0", Format="Binary")
    /// </code>
    /// </example>
    [Command("UnloadExtension", Namespace = "Extensions", Exposure = ExposureLevel.ExecutionContext)]
    public partial class UnloadExtensionCommand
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
        /// Finds the extension matching Id, and Format and Version when given, then unloads it;
        /// throws when no definition matches.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var addin = (Addin)context.AddinManager.GetAddin(typeof(Addin).FullName);

            var manager = addin.Manager;
            if (manager == null)
            {
                // With no manager the command returns quietly, so the script goes on without
                // unloading anything.
                return;
            }

            var definitionCollection = ((_ExtensionManagerClass)manager.ExtensionManager).ExtensionDefinitionCollection;
            var format = ExtensionFormat.GetFromString(this.Format);
            var version = ExtensionHelper.VersionFromString(this.Version);
            // A null Format or Version turns off matching on that field, so Id alone can select an
            // extension, as in the first example call.
            var extension = definitionCollection.Query(this.Id, format, version, this.Format != null, this.Version != null);
            if (extension != null)
            {
                // Unload takes no force flag, unlike UninstallExtension.
                manager.UnloadExtension(extension);
                return;
            }

            // Reached only when the query returns null; the same message is used for a missing Id
            // and for a Format or Version mismatch.
            var errorMessage = Message.Format("Unable to find extension.");
            throw new Exception(errorMessage);
        }
    }
}
