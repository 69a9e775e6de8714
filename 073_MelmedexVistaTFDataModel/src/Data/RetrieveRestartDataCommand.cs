/*
 * Binds the referenced entity to a Solution, asks it for the restart data held under
 * ConnectionKey, and passes the resulting reference back through Data, the command's return-value
 * parameter. Binding errors are not caught here, so they propagate out of Execute.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    ///     Retrieve restart data command
    /// </summary>
    [Command(Exposure = ExposureLevel.StandaloneExtension, Namespace = "Turbo")]
    [DataEntityMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution", "VistaTFSolution",
        "RetrieveData")]
    public class RetrieveRestartDataCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Guid ConnectionKey;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        public void Execute(IFullContext context)
        {
            Console.WriteLine("Retrieving turbo geometry");

            Solution solution = context.Project.Bind<Solution>(Entity);

            DataReference output = solution.RetrieveRestartData(context, ConnectionKey);

            // Setting the output is how the caller receives the retrieved reference.
            Data.Set(output);
     
        }
    }
}
