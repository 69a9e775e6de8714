using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Exposed at journal level under the DesignModeler namespace, so scripts and journals can call
    /// it by this name.
    /// </summary>
    [Query("GetEnvironmentVariablesForRsmDpUpdate", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Journal)]
    public class GetEnvironmentForRsmDpUpdateQuery : IQuery
    {
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container{ get; set; }

        /// <summary>
        /// A list of the environment variables names to include
        /// </summary>
        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<ReadOnlyCollection<string>> Environment { get; set; }

        public void Execute(IQueryContext context)
        {
            // A new list each call, so the returned collection is never shared between calls.
            List<string> environmentToBeReturned = new List<string>();

            // Always exactly one name; the Container parameter does not affect the result.
            environmentToBeReturned.Add("WBDEBUG");
            
            // Convert the list into a readonly collection and return an output with its value.
            Environment.Set(environmentToBeReturned.AsReadOnly());
        }
    }
}
