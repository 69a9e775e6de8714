using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;
using Melmedex.DesignXplorer.ParameterManager;
using Melviren.ParameterManager.Unmanaged;
using System.Linq.Expressions;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Functions to query whether a given LocalSensitivityChartDataObject member supports being exposed to SCDM or not
    /// </summary>
    public static class LocalSensitivityChartDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Defines the list of exposed members based on the input data type namely "LocalSensitivityChartDataObject"
        /// </summary>
        /// <param name="typeSpec">Type Spec</param>
        /// <param name="obj">An instance of similar type</param>
        /// <param name="data">Properties of the type</param>
        /// <param name="context">Query Context</param>
        /// <returns>List of exposed members from the requested type</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // The base handler's members come first, so this chart exposes everything a base
            // sensitivity chart exposes, plus its own additions.
            List<string> members = new List<string>(BaseSensitivityChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context));

            // TryBind can yield null; in that case only the base members are returned and
            // AxesRangeMode stays hidden.
            LocalSensitivityChartDataObject lscdo = context.Project.TryBind<LocalSensitivityChartDataObject>((DataReference)obj);
            // AxesRangeMode is listed only when the bound chart itself says it should be
            // displayed.
            if (lscdo != null && lscdo.DisplayAxesRangeMode())
                members.Add("AxesRangeMode");

            return members.ToArray();
        }
    }
}
