/*
 * Makes every key of the incoming data dictionary an applicable member, except that nothing is
 * applicable when obj is not a live DataReference or when Source refers to a solution output
 * provider whose container's solver type is RBD.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.DataModel
{
    public class SimulationImportOptionsEntityApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, Melmedex.Core.Commands.IQueryContext context)
        {
            var list = new List<string>();
            DataReference dr = obj as DataReference;
            if (dr == null || !dr.IsAlive)
            {
                return list.ToArray();
            }
            // A Source value that is missing or not a DataReference falls through to listing all
            // keys.
            if (data.ContainsKey("Source"))
            {
                var ds = data["Source"] as DataReference;
                if(ds != null && Addin.GetSolverType(context, ds.Container).Equals("RBD") && ds.Type.Equals("SimulationSolutionOutputProvider"))
                    return list.ToArray();
            }

            list.AddRange(data.Keys);
           
            return list.ToArray();
        }
    }
}
