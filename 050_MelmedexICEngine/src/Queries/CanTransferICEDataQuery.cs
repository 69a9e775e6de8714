/*
 * Keeps only the entries of TransferDataTypes that equal "ICEData" and passes that list to
 * Output.SetIfNotNull with the optional CanUseDataTypes. The source and target templates, the
 * transfer name and the system properties are accepted but never read.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ICEngine.Queries
{
    /// <summary>Which of the offered transfer data types the ICE cell hands on: its own output, ICEData.</summary>
    [Query("CanTransferICEDataQuery")]
    public partial class CanTransferICEDataQuery : IQuery
    {
        [Parameter(IsOptional = true)]
        public DataReference SourceComponentTemplate;

        [Parameter(IsOptional = true)]
        public DataReference TargetComponentTemplate;

        [Parameter(IsOptional = true)]
        public string TransferName;

        [Parameter]
        public List<string> TransferDataTypes;

        [Parameter(IsOptional = true)]
        public object SourceSystemProperties;

        [Parameter(IsOptional = true)]
        public object TargetSystemProperties;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        public void Execute(IQueryContext context)
        {
            // A null TransferDataTypes gives an empty list. The comparison is exact and
            // case-sensitive, and duplicates survive, so ["ICEData","Mesh","icedata","ICEData"]
            // yields ["ICEData","ICEData"].
            Output.SetIfNotNull(CanUseDataTypes, (TransferDataTypes ?? new List<string>()).Where(t => t == "ICEData").ToList());
        }
    }
}
