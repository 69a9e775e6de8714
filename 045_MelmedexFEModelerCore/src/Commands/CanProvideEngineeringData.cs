/*
 * Answers a hidden query on whether an FE setup container has engineering data available from its
 * sources. Execute first rejects containers of any other type. It then fetches the container's
 * sources and sets the boolean output true as soon as either engineering data key maps to a
 * non-empty entry; otherwise the output is false.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities.Collections;

namespace Melmedex.FEModeler.Core.Commands
{
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup","CanProvideEngineeringData")]
    [Query("CanProvideEngineeringData",
        Exposure = ExposureLevel.Hidden)]
    public class CanProvideEngineeringData : IQuery
    {
        [Parameter]
        public DataContainerReference Container { get; set; }

        [Parameter(IsReturnValue = true)]
        public Output<bool> CanProvide { get; set; }

        /// <inheritdoc />
        public void Execute(IQueryContext context)
        {
            // Any other container type throws rather than returning false.
            if(this.Container.Type != "Melmedex.FEModeler.Core.Addin:FEMSetup")
            {
                throw new InvalidOperationException(string.Format("The container type does not match the required container type : {0}", "Melmedex.FEModeler.Core.Addin:FEMSetup"));
            }

            // Stays false when the source dictionary is empty or no key matches.
            bool canProvide = false;
            SourceContainerDictionary sourceContainers =
                GetSourcesForContainerQuery.InvokeAndWait(context, this.Container);

            //Both Engineering Data Systems could provide engineering data for the FE Modeler.
            foreach (var source in sourceContainers)
            {
                if (source.Key == "CompositeEngineeringData" ||
                    source.Key == "SimulationEngineeringData")
                {
                    // A matching key with a count of zero does not qualify; the first non-empty
                    // match ends the loop.
                    if (source.Value.Count > 0)
                    {
                        canProvide = true;
                        break;
                    }
                }
            }

            Output.SetIfNotNull(this.CanProvide, canProvide);

        }
    }
}
