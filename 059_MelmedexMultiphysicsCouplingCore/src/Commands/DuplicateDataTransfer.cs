using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Duplicates the data transfer.
    /// </summary>
    [Namespace("MultiphysicsCoupling")]
    [Command(Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "DataTransfer", "Duplicate")]
    public partial class DuplicateDataTransfer : CommandHelper
    {
        /// <summary>
        /// Data transfer to be duplicated.
        /// </summary>
        /// <seealso cref="Type">DataTransfer</seealso>
        [Parameter]
        public DataReference DataTransfer;

        /// <summary>
        /// Data reference to the duplicate data transfer.
        /// </summary>
        /// <seealso cref="Type">DataTransfer</seealso>
        [Parameter(ReturnValueVariableName = "dataTransfer", IsReturnValue = true, IsOptional = true)]
        public Output<DataReference> DuplicatedDataTransfer;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // The write lock is held across copy, validation and output, so no other writer
            // changes the container until the duplicate is complete and checked.
            using (context.ContainerWriteLock(DataTransfer.Container))
            {
                var dataTransfer = context.Project.TryBind<DataTransferEntity>(DataTransfer);
                if (dataTransfer == null)
                {
                    throw new ArgumentException("DataTransfer does not refer to an existing data transfer");
                }

                // The copy goes into the source transfer's own container, so the duplicate sits in
                // the same setup as the original.
                DataReference newDataTransfer = dataTransfer.CopyToContainer(dataTransfer.Container, null);
                // Rules are checked against the new copy only; the original transfer is not
                // revalidated.
                SCRulesManager.GetInstance().Validate(newDataTransfer);

                // The output is optional, so the new reference is only returned when the caller
                // asked for it.
                Output.SetIfNotNull(DuplicatedDataTransfer, newDataTransfer);
            }
        }

        /// <summary>
        /// Validates the arguments of the command. Required arguments must not be null and of the right type.
        /// </summary>
        /// <param name="context">The context in which to validate the arguments.</param>
        public override void ValidateArguments(IFullContext context)
        {
            if (DataTransfer == null)
            {
                throw new ArgumentException("DataTransfer cannot be null");
            }
            // The type check runs after the null check, since reading Type on a null reference
            // would throw first.
            if (DataTransfer.Type != "DataTransfer")
            {
                throw new ArgumentException("DataTransfer not of type : " + "DataTransfer");
            }
        }
    }
}
