/*
 * Decides which members of an optimization method data object are listed, given the current data
 * values. It binds the data reference to its BaseOptimizationMethodDataObject under a container
 * read lock. It then takes that object's own applicable-member list. Finally it removes any member
 * whose spec is marked Advanced, unless the "DX_ShowAdvancedOptions" preference is on. Data
 * entities name this class as their MemberApplicabilityHandler, so the object itself decides
 * applicability and this class adds only the advanced-option filter.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Commands;
using System.Collections.Generic;
using Melmedex.Utilities.Collections;
using Melviren.ComponentSystem;

using DataReference = Melmedex.Core.DataModel.DataReference;

namespace Melmedex.DesignXplorer.DataModel
{
	public class BaseOptimizationMethodDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Returns the applicable members of the bound optimization method,
        /// leaving out the advanced ones unless advanced options are shown.
        /// </summary>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string,object> data, IQueryContext context)
        {
            string[] returnVal;

            // The caller passes a DataReference as an object, so a value of any other type fails
            // at this cast.
            DataReference dr = (DataReference)obj;
            BaseOptimizationMethodDataObject parent;
            // Binding happens under a read lock on the referenced container. The lock is released
            // before the bound object's members are queried.
            using (context.ContainerReadLock(dr.Container))
            {
                parent = context.Project.Bind<BaseOptimizationMethodDataObject>(dr);
            }
            List<string> currentActiveProperties = new List<string>();
            currentActiveProperties.AddRange(parent.GetApplicableMembers(data));

            bool showAdvanced = (bool)Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ShowAdvancedOptions");

            List<string> applicableMembers = new List<string>();

            // The filter keeps the order the object returned. For example, with the preference
            // off, a MISQP object's "InitialFiniteDifferenceDelta" is dropped because its spec is
            // Advanced, while "MaxConvPercentage" (Core) stays.
            foreach (var prop in currentActiveProperties)
            {
                DataSpec spec = typeSpec.GetMember(prop);
                if (spec.Exposure != ExposureLevel.Advanced || showAdvanced)
                {
                    applicableMembers.Add(prop);
                }
            }

            returnVal = applicableMembers.ToArray();

            return returnVal;
        }
    }
}
