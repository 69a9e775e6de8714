/*
 * Resolves the folder for ICE reports of a container. It finds the system that owns the container,
 * and if that system's name contains "ICE", builds the add-in work path under the design point
 * directory and swaps its last segment for "Report". Otherwise the returned path is empty.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Scripting;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine.Queries
{
	[Query("GetICEReportDirectory")]
	public partial class GetICEReportDirectoryQuery: IQuery
	{
		[Parameter]
		public DataContainerReference ContainerRefrence;

        [Parameter(IsOptional = true, IsReturnValue=true)]
		public Output<String> ReportDirPath;

		public void Execute(IQueryContext context)
		{
			DataReference system = Addin.GetSystemReferenceFromContainerReference(context,
							ContainerRefrence);
            // Stays empty when no ICE system is found.
            string reportDirPath = "";
            // The match is ordinal and case-sensitive, so a name containing only "ice" does not
            // qualify.
            if (system != null && system.Name.Contains("ICE"))
            {
                // Get Addin Work Directory
                string designPointDirName = context.Project.FileManager.DesignPointWorkDirectoryName;
                string containerName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, ContainerRefrence);
                string icWorkDir = context.Project.FileManager.GetAddinDirectoryPath(designPointDirName, containerName, Addin.AddinName, false);

                // GetDirectoryName drops the final segment, so a work path a/b/Addin becomes
                // a/b/Report, beside the add-in folder.
                reportDirPath = Path.Combine(Path.GetDirectoryName(icWorkDir),"Report");
            }
         
            Output.SetIfNotNull<String>(ReportDirPath, reportDirPath);
		}
	}
}
