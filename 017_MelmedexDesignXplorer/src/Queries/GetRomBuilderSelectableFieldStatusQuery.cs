namespace Melmedex.DesignXplorer.Queries
{
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignXplorer.DataModel;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Return status of all selectable fields stored in a container.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can get a formated string containing all selectable fields status
    /// </para>
    /// <code>
    ///    sys = Project.GetSystem(Name="RBU")
    ///    cont = sys.GetContainer("Rom Builder")
    ///    field_status = cont.GetSelectableFieldStatus() 
    /// </code>
    /// </example>
    [QueryAttribute("GetRomBuilderSelectableFieldStatus", Namespace = "Parameters", Feature = "DesignXplorer.RomBuilder", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "GetSelectableFieldStatus")]
    public class GetRomBuilderSelectableFieldStatusQuery : IQuery
    {
        /// <summary>
        /// Container reference.
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference ContainerRef;

        /// <summary>
        /// A formated string containing all selectable fields status.
        /// </summary>
        [ParameterAttribute(IsReturnValue=true)]
        public Output<string> SelectableFieldStatus;

        /// <summary>
        /// Builds one comma-separated text of each selectable field's Enabled value, in the order
        /// the container returns them; for example, two fields, the first on and the second off,
        /// give "True,False".
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Both locals start as null so that a missing container or a container with no
            // selectable fields leaves the status null, and then no output is set.
            ModelContainer container = null;
            string selectableFieldStatus = null;

            // The read lock is held only for the container lookup.
            using (context.ContainerReadLock(this.ContainerRef))
            {
                container = context.Project.GetContainerObject(this.ContainerRef, "DesignXplorer_MagicKey") as ModelContainer;
            }

            if (container != null)
            {
                ReadOnlyCollection<DataObject> sfields = container.GetDataObjectsByType("SelectableField");
                foreach (var sf in sfields)
                {
                    SelectableFieldDataObject fld = sf as SelectableFieldDataObject;
                    // A null status marks the first field, so no leading comma is written; each
                    // later field appends a comma and then its value.
                    if (selectableFieldStatus == null)
                    {
                        selectableFieldStatus = fld.Enabled.ToString();
                    }
                    else
                    {
                        selectableFieldStatus = selectableFieldStatus + "," + fld.Enabled.ToString();
                    }
                }
            }

            // Set Output:
            Output.SetIfNotNull(this.SelectableFieldStatus, selectableFieldStatus);
        }
    }
}
