using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Base <see cref="IDataMemberApplicabilityHandler"/> for <see cref="BaseSensitivityChartDataObject"/>s.
    /// </summary>
    public static class BaseSensitivityChartDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Returns the applicable members to a given type and object.
        /// </summary>
        /// <param name="typeSpec">The <see cref="TypeSpec"/> for the type of object provided.</param>
        /// <param name="dataObject">The data object whose members applicability is to be checked.</param>
        /// <param name="data">The data that is readable from the object at this point.</param>
        /// <param name="context">The context being used currently.</param>
        /// <returns>An array of the applicable class members.</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object dataObject, Dictionary<string, object> data, IQueryContext context)
        {
            // Extends the base chart's applicable members with "Mode", so sensitivity charts
            // expose their mode in addition to the common chart properties.
            List<string> applicableMembers = new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, dataObject, data, context)) { "Mode" };
            return applicableMembers.ToArray();
        }
    }
}
