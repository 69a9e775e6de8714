using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Controller;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Member filter for the base chart data object. Its returned names are the members the filter
    /// applies to, and it always yields only DisplayParameterFullName.
    /// </summary>
    public static class BaseChartDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Every argument is ignored, so the result is the same for any type, object or context.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            List<string> propertyNames = new List<string>();

            // note we don't support folding DisplayParameterFullName in the current DX table chart, if an exception is needed, remove this line
            propertyNames.Add("DisplayParameterFullName");

            return propertyNames.ToArray();
        }
    }

    /// <summary>
    /// A filter of members for the base chart data object: filters out DisplayParameterFullName
    /// </summary>
    public static class BaseChartNoDisplayParameterFullNameFilter
    {
        /// <summary>
        /// The list is left empty and returned as it is, so this filter never yields any member
        /// name.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            List<string> propertyNames = new List<string>();

            return propertyNames.ToArray();
        }
    }
}
