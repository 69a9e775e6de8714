using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using MultiphysicsCoupling = Melmedex.MultiphysicsCoupling.Wrappers;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// This is the implementation of the SetupCanUseTransferData query.
    /// </summary>
    [Query("SetupCanUseTransferData", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class SetupCanUseTransferData : IQuery
    {
        /// <summary>
        /// The cell template for the source cell of the data transfer
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference SourceComponentTemplate;
        /// <summary>
        /// The cell template for the destination cell of the data transfer
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference TargetComponentTemplate;
        /// <summary>
        /// The name of the data transfer type
        /// </summary>
        [Parameter(IsOptional = true)]
        public string TransferName;
        /// <summary>
        /// The properties of the source system template
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;
        /// <summary>
        /// The properties of the destination system template
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;
        /// <summary>
        /// The transfer data types
        /// </summary>
        [Parameter]
        public IEnumerable<string> TransferDataTypes;
        /// <summary>
        /// True if the data transfer is valid, false if not
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        /// <summary>
        /// Returns an empty list to block every transfer, otherwise a copy of TransferDataTypes.
        /// The checks run in order and the first rule that blocks ends the query.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            List<string> list;
            // Only the presence of "ICE" anywhere in the abbreviation list counts, not its
            // position; a missing key skips this rule.
            if (SourceSystemProperties.TryGetValue("SystemTypeAbbreviation", out list) && list.Contains("ICE"))
            {
                CanUseDataTypes.SetIfNotNull(new List<string>());
                return;
            }

            // The match is exact and case-sensitive against BaseName.
            if (SourceComponentTemplate.BaseName.Equals("PolyflowSolveCellTemplate"))
            {
                CanUseDataTypes.SetIfNotNull(new List<string>());
                return;
            }

            // Defaults to false, so when the preference does not exist the static
            // thermal-electromagnetic case below stays blocked.
            bool showBetaOption = false;
            if (Melmedex.Core.Preference.Queries.DoesPreferenceExistQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions"))
            {
                // The preference value is cast straight to bool, so a stored value of another type
                // throws here.
                showBetaOption = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions");
            }

            List<string> solverTypeList;
            List<string> analysisTypeList;
            List<string> physicsTypeList;
            // Only the first entry of each list is compared, and the Count checks keep an empty
            // list from throwing. If any of the three keys is missing, the rule does not apply and
            // all types pass.
            if (SourceSystemProperties.TryGetValue("Solver", out solverTypeList) && solverTypeList.Count > 0 && solverTypeList[0] == "MELMEDEX" &&
                SourceSystemProperties.TryGetValue("AnalysisType", out analysisTypeList) && analysisTypeList.Count > 0 &&
                SourceSystemProperties.TryGetValue("PhysicsType", out physicsTypeList) && physicsTypeList.Count > 0 &&
                analysisTypeList[0] == "Static" && physicsTypeList[0] == "ThermalElectromagnetics" && !showBetaOption)
            {
                // Don't allow data transfers for this case, but ONLY if we're not showing the beta options.  If the user
                // expressed the desire to see beta options, show them, along with the beta data transfer.
                CanUseDataTypes.SetIfNotNull(new List<string>());
                return;
            }
            // A new list is built from TransferDataTypes, so later changes to the result do not
            // touch the input sequence.
            CanUseDataTypes.SetIfNotNull(new List<string>(TransferDataTypes));
        }
    }
}
