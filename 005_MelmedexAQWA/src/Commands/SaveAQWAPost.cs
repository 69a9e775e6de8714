using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Diagnostics;
using Melmedex.UI.Toolkit;


namespace Melmedex.AQWA.Commands
{
    /// <summary>
	/// Updates the location of the Geometry CAD file in an open AQWA editor when save is
	/// executed as all files are moved from the temporary store to the real file locations.
	/// </summary>
	[Command("SaveAQWAPost", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
	[DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "SaveAQWAPost")]
    public class SaveAQWAPost : ICommand
    {
            /// <summary>
            /// Model container to find which Model we are acting on
            /// </summary>
            [Parameter]
            public DataContainerReference dcr;
                /// <o:internal type="code" />
            public bool _IsArgListProcessed_ ;
                /// <o:internal type="code" />
            private List <string> _argumentsList_;
            
                /// <o:internal type="code" />
            public void Execute (IFullContext context)
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                DataReference seReference = dataSourceHelper.GetEntity(dcr,"AqwaModel");

                // ModelHash selects which open editor connection, if any, belongs to this model.
                string hashCodeStr = DataModelHelper.GetProperty<string>(context, seReference, "ModelHash");

                CoreAddin.AddinConnectionManager addinConMgr;
                CoreAddin._addinConMgrDic.TryGetValue(hashCodeStr, out addinConMgr);
                DataReference geomReference = dataSourceHelper.GetEntity(seReference.Container, "Geometry");
                string newFilePath = null;                
                // Because newFilePath is set to null just above, this test is always true and the
                // method always returns here, so nothing below it runs.
                if (String.IsNullOrEmpty(newFilePath))
                {
                    return;
                }
                // The editor is only touched while its client is running and connected.
                bool connected = addinConMgr != null && addinConMgr._AQWAConnection!=null && addinConMgr._AQWAConnection.IsClientRunningAndConnected();

                if(connected)
                {
                    bool geometryEntered = DataModelHelper.GetProperty<bool>(context, seReference, "GeometrySelected");

                    // The editor window is only brought to the front when a geometry has been
                    // selected for the model.
                    if (geometryEntered)
                    {
                        Process process = addinConMgr._AQWAConnection.ClientProcess;
                        Melmedex.UI.Application.ActivateWindow(process);
                    }
                }
	}
}
}
