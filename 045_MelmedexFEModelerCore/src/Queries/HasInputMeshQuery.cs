/*
 * Reports whether the FEM model behind a container lists an input mesh with a given name. Execute
 * checks its output and Name, then sets the answer to false. It then scans the model's InputMeshes
 * references and sets true on the first exact name match.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.FEModeler.Core.Queries
{
    [Query(Description = @"This query returns True if the input mesh specified by Names is located in the specified Container, False otherwise.",
            Namespace = "FEModeler",
            Exposure = Melmedex.Core.DataSpecs.ExposureLevel.External)]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "HasInputMesh")]
    public class HasInputMeshQuery : IQuery
    {
        [Parameter(Description = @"The container in which the input mesh should be located.")]
        public DataContainerReference Container;

        [Parameter(Description = @"The name of the input mesh to search for. The name should not be null nor empty.")]
        public string Name;

        // Output
        [Parameter(Description = @"Returns True if the input mesh is located in the container. This output argument must be set.", IsReturnValue=true)]
        public Output<bool> InputMeshPresent;

        #region Custom Execute Methods.
        public void Execute(IQueryContext context)
        {
            if (InputMeshPresent == null)
            {
                throw new ArgumentException(Message.Format(@"The output parameter ""InputMeshPresent"" must be set."));
            }
            if (String.IsNullOrEmpty(Name))
            {
                throw new ArgumentException(Message.Format(@"The parameter ""Name"" should not be null nor empty."));
            }

            // initialize
            InputMeshPresent.Set(false);

            // The false set above is what the caller gets when the list is empty or no name
            // matches. The checks run first, so a call with a missing output or an empty Name
            // throws before the output is touched.
            DataReference fem = Addin.GetFEMModel(context, Container);
            List<DataReference> inputMeshes = DataModelHelper.GetProperty<List<DataReference>>(context, fem, "InputMeshes");

            foreach (DataReference aInputMesh in inputMeshes)
            {
                // String == is ordinal and case-sensitive, so "Mesh1" does not match "mesh1". The
                // return ends the scan at the first match, so a name listed twice gives the same
                // result.
                if (aInputMesh.Name == Name)
                {
                    InputMeshPresent.Set(true);
                    return;
                }
            }
        }
        #endregion (Custom Execute Methods)
    }
}
