using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
 
namespace Melmedex.DesignXplorer.DataModel
{
   /// <summary>
   /// Applies the settings every chart offers, plus the two point-display switches of the
   /// predicted-versus-observed scatter chart.
   /// </summary>
   public static class PredictedvsObservedScatterChartDataObjectMemberApplicabilityHandler
    {
       
       /// <summary>
        /// Returns applicable members for a given <paramref name="obj"/>.
        /// </summary>
        /// <param name="typeSpec">Type spec for <paramref name="obj"/>.</param>
        /// <param name="obj">Object instance to return members for.</param>
        /// <param name="data">Used to provide extra data for advanced functionality.
        /// Can be null when not in use.
        /// </param>
        /// <param name="context">Context with any extra information that is needed to return the members.</param>
        /// <returns> Array of applicable member names for the object.</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // The base chart members are copied into a new list, so adding the two switches never
            // changes the array the base handler returned; the base members keep their order and
            // come first.
            List<string> list = new List<string>(BaseChartDataObjectMemberApplicabilityHandler.GetApplicableMembers(typeSpec, obj, data, context));

            // The names are appended unchecked, so if the base handler already lists either one,
            // it appears twice.
            list.Add("ShowVerificationPoints");
            list.Add("ShowLearningPoints");

            return list.ToArray();
        }
    }
}
