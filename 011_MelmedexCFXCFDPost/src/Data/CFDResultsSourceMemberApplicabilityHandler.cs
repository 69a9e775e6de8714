using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Utilities;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.CFX.CFDPost.Data
{
    /// <summary>
    /// Check dynamic property applicability.
    /// </summary>
    public class CFDResultsSourceMemberApplicabilityHandler
    {
        /// <summary>
        /// Given the relevant information find out what data model properties are applicable. Should be used by the invoke command dialog to determine
        /// which properties to show and which ones to hide from the user.
        /// </summary>
        /// <param name="typeSpec">A 'struct' that relates to the type of the input parameter we are showing in the UI.</param>
        /// <param name="obj">The data model object which corresponds to the shape we're showing.</param>
        /// <param name="data">A dictionary of all the previous parameters in the command the user selected.</param>
        /// <param name="context">A IQueryContext.</param>
        /// <returns>A string array with the names of all the members that are applicable.</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, Object obj, Dictionary<string, Object> data, IQueryContext context)
        {
            // Any non-empty value turns session playback on, whatever it says; an unset or empty
            // variable leaves it off.
            string wbEnableSessionPlaybackStr = System.Environment.GetEnvironmentVariable("WB_CFX_ENABLE_SESSION_PLAYBACK");
            bool wbEnableSessionPlayback = (wbEnableSessionPlaybackStr != null) && (wbEnableSessionPlaybackStr.Length > 0);

            // Members listed here stay hidden unless session playback is enabled.
            List<String> fluidsOnlyList = new List<String>();
            fluidsOnlyList.Add("RunSessionScript");
            fluidsOnlyList.Add("UpdateScriptCCL");
            bool hasOnlyFluids = false;
            // The code goes on to use entity without a null check, so obj must be a DataReference.
            DataReference entity = obj as DataReference;

            bool doParamsExist = CFDResultsSource.DoParamsExist(context, entity);

            // Source keys decide two gates: ICEData forces state initialization on, and
            // VistaTFSolution hides LoadReport and CustomReportTemplate.
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, entity.Container);
            bool hasICEData = sources.ContainsKey("ICEData");
            bool hasVIDA = sources.ContainsKey("VistaTFSolution");

            // ICE/VIDA data needs enabling via WB_CFX_ENABLE_STATE_INITIALIZATION even for fluids only simulations
            string wbEnableStateInitializationStr = System.Environment.GetEnvironmentVariable("WB_CFX_ENABLE_STATE_INITIALIZATION");
            // && binds tighter than ||, so ICE data alone is enough; otherwise the variable must
            // be set and non-empty.
            bool enableStateInitialization = hasICEData || (wbEnableStateInitializationStr != null) && (wbEnableStateInitializationStr.Length > 0);

            //Check if this is fluids only
            Dictionary<Melmedex.Core.DataModel.DataReference, Melmedex.Core.DataModel.DataReference> datalinks = DataModelHelper.GetProperty<System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.DataReference,Melmedex.Core.DataModel.DataReference>>(context, entity, "DataLinks");
            // A single CFXSolution link anywhere sets the flag, and nothing clears it, so a mix of
            // fluid and other links still counts as true.
            foreach (KeyValuePair<DataReference, DataReference> datalink in datalinks)
            {
                // Each link's target container is read-locked only while its DataEntityType is
                // read.
                using (var project = context.ContainerReadLock(datalink.Value.Container))
                {
                    string dataEntityType = (string)context.Project.GetProperty(datalink.Value, "DataEntityType");
                    if (dataEntityType == "CFXSolution")
                    {
                        hasOnlyFluids = true;
                    }
                }
            }

            List<String> applicableMembers = new System.Collections.Generic.List<string>();

            //I can't think of any circumstances where a user who isn't an expert would want to use this command,
            //remove it from the list to avoid confusion (wbEnableSessionPlayback)
            //Also, don't make it available to Mechanical simulations (hasOnlyFluids) - PSE-3793
            foreach (String name in ((StructSpec)typeSpec).GetMemberNames())
            {
                // Every member must pass all of the nested gates below; failing any one of them
                // leaves it out.
                if (wbEnableSessionPlayback || !fluidsOnlyList.Contains(name))
                {
                    // MRESLoadOptionsMsg is only offered when a CFX solution is linked.
                    if (hasOnlyFluids || !(name == "MRESLoadOptionsMsg"))
                    {
                        // ICE/VIDA data needs enabling via WB_CFX_ENABLE_STATE_INITIALIZATION even for fluids only simulations
                        if (enableStateInitialization || !(name == "StateInitializationFile"))
                        {
                            // only show ClearState when no parameters exist
                            if (!doParamsExist || !(name == "ClearState"))
                            {
                                // data must already hold GenerateReport, because the indexer
                                // throws when the key is missing.
                                if (name == "ReportName" || name == "ReportLocationDirectory")
                                {
                                    bool generateReport = (bool)data["GenerateReport"];
                                    if (generateReport)
                                    {
                                        applicableMembers.Add(name);
                                    }
                                }
                                else if (!hasVIDA || !(name == "LoadReport"))
                                {
                                    // data must already hold LoadReport; the template only shows
                                    // when that choice is Custom and no VistaTFSolution source is
                                    // present.
                                    if (name == "CustomReportTemplate")
                                    {
                                        bool createSolutionReport = ((CFDResultsSource.PostReportNamesType)data["LoadReport"]) == CFDResultsSource.PostReportNamesType.Custom;
                                        if (createSolutionReport && !hasVIDA)
                                        {
                                            applicableMembers.Add(name);
                                        }
                                    }
                                    else
                                    {
                                        applicableMembers.Add(name);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // An empty array means nothing is shown, and the order follows GetMemberNames.
            return applicableMembers.ToArray();

        }



    }
}
