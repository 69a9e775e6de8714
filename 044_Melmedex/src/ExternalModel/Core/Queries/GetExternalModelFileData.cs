namespace Melmedex.ExternalModel.Core.Queries
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;

    /// <summary>
    /// Query to return the reference to the container's ExternalLoadFileData
    /// data entity.
    /// </summary>
    [Query("GetExternalModelFileData",
    Namespace = "ExternalModel")]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelData", "GetExternalModelFileData")]
    public class GetExternalModelFileData : IQuery
    {
        /// <summary>
        /// Reference to the owning DataReference.
        /// </summary>
        [Parameter]
        public DataReference LoadData;

        /// <summary>
        /// Name of the ExternalModelFileData entity
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// A reference to the requested ExternalLoadFileData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalModelFileData")]
        public Output<DataReference> FileData;

        /// <summary>
        /// Implements the command toward the controller.
        /// </summary>
        /// <param name="context"> The interface from which the command can access
        /// a variety of commonly used operations and resources.
        /// </param>
        public void Execute(IQueryContext context)
        {
            // FilesData is read as a list of references; each entry's Name is what the loop
            // compares against.
            List<DataReference> refList = DataModelHelper.GetProperty<List<DataReference>>(context, this.LoadData, "FilesData");

            foreach (DataReference item in refList)
            {
                // Names are compared with ordinal, case-sensitive string equality, so "Model" and
                // "model" do not match. A null Name matches only an entry whose Name is also null.
                if (item.Name == this.Name)
                {
                    // When several entries share the name, the first one in list order is
                    // returned.
                    this.FileData.Set(item);
                    return;
                }
            }

            // The message shows the requested name, not the owning entity, and is raised both when
            // the list is empty and when no entry has that name.
            throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.", this.Name, "ExternalModelFileData"));
        }
    }
}
