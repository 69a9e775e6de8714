/*
 * Decides the applicable members of ModelOutputSettingsForACP entities: LengthUnit is listed only
 * when the container's required output types include the HDF5 model type, and every other case,
 * including a dead or mismatched reference or a null type list, yields an empty array.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.Commands;
using System;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.DataModel
{
    public class SimulationGeneratedMeshOutputSettingsApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            var list = new List<string>();
            var dref = obj as DataReference;
            if (dref == null || dref.Type != "ModelOutputSettingsForACP" || !dref.IsAlive)
                return list.ToArray();

            var requiredOutputTypes = DataTransferHelper.GetRequiredOutputTypes(context, dref.Container);

            if (requiredOutputTypes != null)
            {
                var hdf5OutputTypePresent = requiredOutputTypes.Contains("ANSYSHDF5Model");

                if (hdf5OutputTypePresent)
                {
                    list.Add("LengthUnit");
                }
            }
            return list.ToArray();
        }
    }
}
