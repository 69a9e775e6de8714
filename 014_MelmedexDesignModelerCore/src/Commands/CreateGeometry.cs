/*
 * Creates a geometry data container, attaches a modeler or geometry data object to it, and adds it
 * to the project under Name. Two system property values are cached on the data object before the
 * container is added. The container reference is then returned through the optional output, and
 * default preferences are applied to it. Unless the supplied properties already hold "IsCreated",
 * the system gets an "IsCreated" attribute of "True".
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.DesignModeler.Core.DataModel;
using System.ComponentModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Linq;

namespace Melmedex.DesignModeler.Core.Commands
{
    [Command("CreateGeometry", Namespace = "DesignModeler")]
    public partial class CreateGeometry : ICommand
    {
        /// <summary>
        ///     CreateGeometry Command: Creates a Geometry Data Container
        /// </summary>

        /// <param name="Name">Name of the item</param>
        [Parameter]
        public string Name;

        /// <param name="System">DataReference to the system</param>
        [Parameter(IsOptional = true)]
        public DataReference System;

        /// <param name="AllSystemProperties">The system properties</param>
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <param name="CreatedContainer">Container</param>
        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            //Create Geometry Data Container and Register the data objects
            var geometryDataContainer = Addin.CreateDataContainer( Addin.Identifier + ":Geometry");
            GeometryDataObject dataObject;
            // Contains is case-sensitive, so a Name such as "My Modeler" yields a
            // ModelerDataObject, while "my modeler" yields a plain GeometryDataObject.
            if(Name.Contains("Modeler"))
                dataObject = new ModelerDataObject("ModelingDataObject", geometryDataContainer);
            else
                dataObject = new GeometryDataObject("GeometryDataObject", geometryDataContainer);

            // First() throws when a key's value list is empty, so both keys need at least one
            // value.
            dataObject.CachedSystemTypeAbbr = this.AllSystemProperties["SystemTypeAbbreviation"].First();
            dataObject.CachedUniqueSystemDirectory = this.AllSystemProperties["UniqueSystemDirectoryName"].First();
            Addin.UpdateCachedProjectFilesDirectoryPath(context);

            context.Project.AddContainer(geometryDataContainer, Name, "DesignModelerMagicKey");
            // The output is optional and is set only when the caller supplied it.
            if (this.CreatedContainer != null)
            	this.CreatedContainer.Set(geometryDataContainer.ContainerReference);

            Addin.SetDefaultPreferencesOnContainer(context, geometryDataContainer.ContainerReference);

            // When "IsCreated" is already in the supplied properties, the system attributes are
            // left unchanged.
            if (!this.AllSystemProperties.ContainsKey("IsCreated"))
            {
                // With no System passed in, the system is found from its unique directory name. If
                // that lookup returns null, no attribute is written.
                if (this.System == null)
                {
                    var uniquePathName = this.AllSystemProperties["UniqueSystemDirectoryName"].First();
                    this.System = GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(context, uniquePathName);
                }

                if (this.System != null)
                {
                    var attributes = context.GetProperty<Dictionary<string, string>>(this.System, "Attributes");
                    // Dictionary.Add throws if "IsCreated" is already an attribute. The value is
                    // stored as the string "True", and SetProperty writes the dictionary back to
                    // the system.
                    attributes.Add("IsCreated", true.ToString());
                    context.SetProperty<Dictionary<string, string>>(this.System, "Attributes", attributes);
                }
            }
        }
    }
}
