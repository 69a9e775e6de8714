/*
 * Declares the services a host product exposes. They cover reloading extensions, running journal
 * commands asynchronously or synchronously with named return values, and registering remote
 * applications. They also answer queries on debug mode, logs, folders, language and extension
 * attributes, check features and step through wizards. The file also defines a generic event
 * delegate for LightProperty senders and the Success/Abort OperationResult.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
	public interface IQCServices
	{
		// extensions manager
		void ReloadExtensionsCommand();
		void ReloadOneExtensionCommand(string uniqueId, string version, string format, bool readXml);

		// journaling services
		void ExecuteJournalCommandAsync(string command, Dictionary<string, object> args);
		void RegisterRemoteApplication(string id, ExtensionAPI api);
		void TryUnregisterRemoteApplication(string id);
		Dictionary<string, object> ExecuteJournalCommand(string command, Dictionary<string, object> args, List<string> retNames);

		// various queries
		byte[] GetExtensionManagerBufferQuery(string context);
		bool GetDebugModeQuery();
		/// <summary>
		/// One call covers clearing, appending and getting the log, chosen by the SynchronizeAction
		/// argument, and it returns a string.
		/// </summary>
		string SynchronizeLogCommand(SynchronizeAction action, LogStatus status, string message);
		string GetACTFolderQuery();
		string GetUserLanguage();
		void DatabaseSaved(string filename);
		void SendExtensionAttribute(string extensionName, string attrName, object attrValue);
		AttributeCollection GetExtensionAttributes(string serializedIdentifier);

		// check third party license
		bool IsFeatureEnabled(string featureName);

		//Wizards
		byte[] GetWizardsData();
		void ActivateNextWizardStep(Wizards.Wizard wizard);
		void ActivatePreviousWizardStep(Wizards.Wizard wizard);
		void StopCurrentWizardOnExit();
		void ExitCurrentWizard();
	}

	public delegate void LightPropertyEventHandler<T>(LightProperty sender, T args) where T : EventArgs;

	public enum OperationResult
	{
		Success,
		Abort
	}
}
