using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;

using Melmedex.DesignXplorer.DataModel;


namespace Melmedex.DesignXplorer.Queries
{
    /// @addin DesignXplorerApplication
    using ExposureLevel = Melmedex.Core.DataSpecs.ExposureLevel;

    /// <summary>
    /// Return names of all selectable fields stored in a container.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can get a formated string containing all selectable fields names
    /// </para>
    /// <code>
    ///     sys = Project.GetSystem(Name="RBU")
    ///     cont = sys.GetContainer("Rom Builder")
    ///     field_name = cont.GetSelectableFields()    
    /// </code>
    /// </example>
    [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "GetSelectableFields")]
    [Query("GetRomBuilderSelectableFieldNames", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Automation, Feature="DesignXplorer.RomBuilder")]
    public partial class GetRomBuilderSelectableFieldNamesQuery : IQuery
    {
        /// <summary>
        /// Container reference.
        /// </summary>
        [Parameter]
        public DataContainerReference ContainerRef;

        /// <summary>
        /// A formated string containing all selectable fields names.
        /// </summary>
        [ReturnVariable]
        public Output<string> SelectableFieldNames;

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="context">Command context that handles execution.</param>
        public void Execute(IQueryContext context)
        {
            // Stays null when the container cannot be resolved or holds no selectable fields, and
            // in that case no output is set.
            string outputSelectableFieldNames = null;

            // The container is only read, so a read lock on ContainerRef is enough.
            ModelContainer containerObject;
            using (context.ContainerReadLock(ContainerRef))
            {
                // The as cast gives null when the object is not a ModelContainer, and the check
                // below then skips the search.
                containerObject = context.Project.GetContainerObject(ContainerRef, "DesignXplorer_MagicKey") as ModelContainer;

            }// release lock
            // The lock is already released here, so the field objects are read from the container
            // without holding it.
            if(containerObject != null)
            {
                //search for DataObjects of type SelectableField
                var dataobjects = containerObject.GetDataObjectsByType("SelectableField");
                SelectableFieldDataObject dataobject;
                foreach(DataObject o in dataobjects)
                {
                    // A null here, from an object that is not a SelectableFieldDataObject, would
                    // throw when FieldName is read.
                    dataobject = o as SelectableFieldDataObject;
                    // The first name is taken as it is, and later names follow a comma, so fields
                    // "a" and "b" give "a,b" with no leading or trailing comma.
                    if(outputSelectableFieldNames == null)
                    {
                        outputSelectableFieldNames = dataobject.FieldName;
                    }else
                    {
                        outputSelectableFieldNames = outputSelectableFieldNames + "," + dataobject.FieldName;
                    }
                }
            }
            Output.SetIfNotNull(SelectableFieldNames, outputSelectableFieldNames);
        }
    }
}
