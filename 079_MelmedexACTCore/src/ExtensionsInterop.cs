/*
 * Splits extension handling into small interfaces. They cover valid contexts, preferences for
 * default extensions, extra folders and debug mode, installing binaries, uninstalling, loading and
 * unloading, and reloading either all extensions or one.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
	internal interface IExtensionValidContext
	{
		IEnumerable<string> GetValidContexts();
	}

	public interface IExtensionsPreferences
	{
		IEnumerable<IDefinitionIdentifier> GetDefaultExtensions();

		bool AddDefaultExtension(IDefinitionIdentifier identifier);

		bool RemoveDefaultExtension(IDefinitionIdentifier identifier);

		bool IsDefault(IDefinitionIdentifier identifier);

		IEnumerable<string> GetAdditionalExtensionFolders();

		void SetAdditionalExtensionFolders(IEnumerable<string> folders);

		bool GetDebugModeStatus();

		void SetDebugModeStatus(bool b);
	}

	public interface IInstallUninstallExtensions
	{
		bool InstallBinaryExtension(string installDirectory, string filename);

		/// <summary>
		/// force defaults to false when omitted, and the outcome comes back as either Success or
		/// Abort.
		/// </summary>
		OperationResult UninstallExtension(IExtensionDefinition definition, bool force = false);
	}

	public interface ILoadUnloadExtensions
	{
		void LoadExtension(IExtensionDefinition definition);

		void UnloadExtension(IExtensionDefinition definition);
	}

	public interface IReloadExtensions
	{
		void ReloadExtensions();
		void ReloadExtension(IExtensionDefinition extensionDefinition, bool readXml = true);
	}
}
