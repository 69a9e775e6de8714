using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.FEModeler.Core.DataModel;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// Swaps the display positions of two input meshes in an FE Modeler Model. It is journaled as
    /// the SwitchInputOrder method of FEMInputMesh in the FEMSetup container type.
    /// </summary>
    [Command("SwitchInputMeshOrder", Namespace = "FEModeler", Exposure = ExposureLevel.Invisible)]
    [DataEntityMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "FEMInputMesh", "SwitchInputOrder")]
    public class SwitchInputMeshOrderCommand : FEMCommand
    {
        /// <summary>
        /// The reference of the first input mesh to switch
        /// </summary>
        [Parameter]
        public DataReference InputFile;

        /// <summary>
        /// The reference of the second input mesh to switch
        /// </summary>
        [Parameter]
        public DataReference OtherInputFile;

        /// <summary>
        ///  This method switches the displayed order of two input meshes in the collection of an FE Modeler Model component.
        /// </summary>
        /// <param name="context"> The context through which the command is executed </param>
        public override void ExecuteCommand(IFullContext context)
        {
            //get the FE Model data object from the selected mesh parent
            DataReference FEMModel = Addin.GetFEMModel(context, InputFile.Container);
            // The model is looked up through the container of the first mesh. Both meshes are then
            // looked for in that model's InputMeshes list.
            ModelObject model = DataModelHelper.TryBind<ModelObject>(context, FEMModel);
            List<DataReference> inputFiles = model.InputMeshes;   

            //exchange both values in the list
            int select = inputFiles.IndexOf(InputFile);
            // Both indices are read before either slot is written. Looking one up after the first
            // write would find the moved reference in its new slot.
            int other = inputFiles.IndexOf(OtherInputFile);

            // For example, with [A, B, C], InputFile A and OtherInputFile C, select is 0 and other
            // is 2, which gives [C, B, A].
            inputFiles[select] = OtherInputFile;
            inputFiles[other] = InputFile;

            //mark the project as modified, so that the updated order gets saved in the case there is no scripting journal recording
            using (context.ContainerWriteLock(InputFile.Container))
            {
                // The container is signalled as modified while its write lock is held. It is the
                // same container the model was found through.
                context.Project.SignalModified(InputFile.Container);
            }
        }


        /// <summary>
        ///  This command validates the input arguments submitted with the command.
        /// </summary>
        /// <param name="context"> The context through which the command is executed </param>
        public override void ValidateArguments(IFullContext context)
        {

            //verify if input file arguments are not null
            if (this.InputFile == null)
            {
                // The null checks run before the container type lookup, because that lookup reads
                // InputFile.Container.
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: the first Input Mesh must not be null."));
            }

            if (this.OtherInputFile == null)
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: the sccond Input Mesh must not be null."));
            }


            //verify container type matches the expected type
            string containerType = context.Project.GetContainerType(this.InputFile.Container);
            // Only the first mesh's container is checked. The required type is the same one named
            // in the journaling attribute.
            if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: the container type does not match the expected type."));
            }

        }

    }
}
