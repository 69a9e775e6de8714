using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The specialized class to dynamically determine whether the MinMaxSearchDataObject members are applicable
    /// </summary>
    public static class MinMaxSearchDataObjectMemberApplicabilityHandler
    {
        /// <summary>
        /// Determines which members of the MinMaxSearchDataObject are applicable
        /// </summary>
        /// <param name="typeSpec">The MinMaxSearchDataObject's type spec</param>
        /// <param name="obj">The min-max search data object</param>
        /// <param name="data">The state of the min-max search data object</param>
        /// <param name="context">The query context</param>
        /// <returns>List of the disabled data specs from the MinMaxSearchDataObject type spec</returns>
        public static string[] GetApplicableMembers( TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context )
        {
            // Starts empty, so nothing is editable unless every check below passes.
            List<string> ret = new List<string>();

            if (obj != null)
            {
                Melmedex.Core.DataModel.DataReference mmsRef = (Melmedex.Core.DataModel.DataReference)obj;
                var mismObj = context.Project.TryBind<MinMaxSearchDataObject>(mmsRef);
                // A reference that does not bind to a min-max search leaves both counts
                // non-editable.
                if (mismObj != null)
                {
                    //Get the parametric context from the minmax search data
                    mmsRef = Commands.Addin.GetSourceEntity(context, mismObj.Container.ContainerReference, "ParametricContext");
                    if (mmsRef != null)
                    {
                        // Bind, unlike TryBind, is expected to give an object once a
                        // ParametricContext source exists.
                        ParametricContextDataObject paramContext = context.Project.Bind<ParametricContextDataObject>(mmsRef);
                        //Enable the parameters that are editable only when there are continuous parameters
                        if (paramContext.ParameterDataCache.HasContinuous || paramContext.ParameterDataCache.HasContinuousWithManufacturableValues || paramContext.ParameterDataCache.HasRandomVariable)
                        {
                            // A disabled search keeps both counts locked even when continuous
                            // parameters exist.
                            if ((bool)data["Enabled"])
                            {
                                ret.Add("NumberInitialPoints");
                                ret.Add("NumberStartPoints");
                            }
                        }
                    }

                }
            }
            return ret.ToArray();
        }
    }
}
