using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Melmedex.ProjectSchematic;
using System.Xml.Serialization;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>Base class for queries returning data transfer informations.</summary>
    public abstract class BaseTransferDataQuery : IQuery
    {
        /// <summary>The component template from which to check if the transfer is possible.</summary>
        [Parameter]
        public DataReference SourceComponentTemplate;

        /// <summary>The component template to the transfer would be made.</summary>
        [Parameter]
        public DataReference TargetComponentTemplate;

        /// <summary>The name for the transfer to query. Optional.</summary>
        [Parameter(IsOptional = true)]
        public string TransferName;

        /// <summary>System properties to query for how the source component is configured.</summary>
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;

        /// <summary>System properties to query for how the target component is configured.</summary>
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;

        /// <summary>Data keys for which the transferability is to be tested.</summary>
        [Parameter]
        public IEnumerable<string> TransferDataTypes;

        /// <summary>The valid data transfer keys.</summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;


        /// <summary>
        /// Executes the query and returns its results (DataEntity content) through its Output parameter(s) 
        /// (depending on the signature and parameter order chosen). 
        /// The returned value or DataEntity content depends on the Query signature and parameter order chosen. 
        /// </summary>
        /// <param name="context"></param>
        public virtual void Execute(IQueryContext context)
        {
            // The base implementation always returns an empty list, meaning no data type is
            // transferable, regardless of the templates, transfer name, system properties or
            // requested keys. Derived queries override Execute to return the subset of
            // TransferDataTypes that is valid; callers receive a list, never null, from this base.
            CanUseDataTypes.Set(new List<string>());
        }
    }
}
