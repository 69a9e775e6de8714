/*
 * Declares the contract for classes that build the data object behind a transfer connection, with
 * the name and Guid lookups of DataTransferBase available to them.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Meshing.Core.DataModel.StringConstants;
namespace Melmedex.Meshing.Core.Commands
{
    internal abstract class DataTransferCreator : DataTransferBase
    {
        /// <summary>
        /// Builds the data from an existing TransferData entry and returns a reference to it.
        /// </summary>
        public abstract DataReference CreateData(IFullContext context,
                                                 Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container,
                                                 TransferData transferData);

        /// <summary>
        /// Builds the data from a mesh type string instead of from a TransferData entry.
        /// </summary>
        public abstract DataReference CreateData(IFullContext context,
                                                 Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container,
                                                 string meshType);

    }

 }
