using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA.Commands
{
	[Command("SetSaveDirectory", Exposure = ExposureLevel.Internal, Namespace = "AQWA")]
	[DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "SetSaveDirectory")]
	public partial class SetSaveDirectory : ICommand
	{
		/// <summary>
		/// Target container for the command; the attribute contract requires an AqwaModel
		/// container, and the model entity, hash and file path are all read from it.
		/// </summary>
		[Parameter]
		public DataContainerReference dcr = null;

		/* 
		 * @require - context not null
		 * @require - context.Project not null
		 * @require - dcr not null
		 * @require - MatchingDataContainerTypeQuery.InvokeAndWait(context, dcr, "Melmedex.AQWA.CoreAddin:AqwaModel")
		 * * A Model container must be selected as the Input parameter
		 * 1. Edits the AQWA database root directory based on the selected Model directory
		 */
		public void Execute(IFullContext context)
		{
			DataSourceHelper dsh = new DataSourceHelper(context);
			DataReference drModel = dsh.GetEntity(dcr, "AqwaModel");
			string modelHash = DataModelHelper.GetProperty<string>(context, drModel, "ModelHash");
			CoreAddin.AddinConnectionManager addinConMgr = null;
			// TryGetValue leaves addinConMgr null when no connection was made for this model hash,
			// which the next line treats as not connected.
			CoreAddin._addinConMgrDic.TryGetValue(modelHash, out addinConMgr);
			bool connected = addinConMgr != null ? addinConMgr._AQWAConnection != null && addinConMgr._AQWAConnection.IsClientRunningAndConnected() : false;
			string modelFilePath = (CoreAddin.GetAQWAFilePath(context, dcr, null));
			string modelDirectory = System.IO.Path.GetDirectoryName(modelFilePath);
			// With no running, connected client nothing is sent, so the command does nothing; the
			// directory is only pushed to a live editor.
			if (connected)
			{
				string projectName = DataModelHelper.GetProperty<string>(context, drModel, "ProjectName");
				addinConMgr._melvirenHelper.WB2PutModelRoot(modelDirectory);
				addinConMgr._melvirenHelper.WB2SetName(projectName);
				// Model name is the file name without extension, e.g. a path ending in "Hull.aqdb"
				// gives "Hull".
				addinConMgr._melvirenHelper.WB2SetModelName(System.IO.Path.GetFileNameWithoutExtension(modelFilePath));
			}
		}
	}
}
