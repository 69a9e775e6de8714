/*
 * Declares a custom application description: its base data model, its extension and that
 * extension's identifier, an icon path, and a string-to-bool start check. A child-added event
 * delegate is declared alongside it.
 */
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.XmlDataModel.Application;
using System;

namespace Melmedex.ACT.Core.CustomApplication
{
	public delegate void DataModelChildAddedEventHandler(DataModelUserObject sender, DataModelChildAddedEventArgs e);

	public interface IApplicationDefinition
	{
		Melmedex.ACT.Core.XmlDataModel.Application.BaseApplication BaseDataModel { get; }
		Extension Extension { get; }
		String ExtensionIdentifier { get; }

		String GetIconPath();

		FuncCallback<String, Boolean> GetCanStart();
	}
}
