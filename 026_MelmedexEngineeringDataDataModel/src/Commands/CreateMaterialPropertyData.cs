// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Adds a property data table of the given type, definition, behavior and qualifiers to a property.</summary>
    [Command("CreateMaterialPropertyData")]
    public class CreateMaterialPropertyData : ICommand
    {
        /// <summary>
        /// The property the new table is added under; its data object also supplies the container
        /// and becomes the new data object's parent.
        /// </summary>
        [Parameter] public DataReference Property;
        [Parameter] public string TypeName;
        [Parameter(IsOptional = true)] public string Definition;
        [Parameter(IsOptional = true)] public string Behavior;
        [Parameter(IsOptional = true)] public Dictionary<string, string> Qualifiers;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> PropertyData;

        public void Execute(IFullContext context)
        {
            // The table is created by the property's own data collection through AddNew and is
            // then used as an IMaterialPropertyData.
            IMaterialProperty property = context.Project.TryBind<IMaterialProperty>(Property);
            var table = (IMaterialPropertyData)property.MaterialPropertyDatas.AddNew();
            table.TypeName = TypeName;
            // A null definition or behavior is stored as an empty string.
            table.DefinitionMethod = Definition ?? "";
            table.Behavior = Behavior ?? "";
            // With no qualifiers given, the table gets none; otherwise each dictionary pair
            // becomes one qualifier, with the key as its name and the value as its qualification.
            if (Qualifiers != null)
                foreach (KeyValuePair<string, string> pair in Qualifiers)
                {
                    IQualifier qualifier = table.QualifierColl.AddNew();
                    qualifier.Name = pair.Key;
                    qualifier.Qualification = pair.Value;
                }
            // The new data object goes into the same container as the property's data object.
            DataObjectContainer container = context.Project.GetDataObject(Property).Container;
            var dataObject = new MaterialPropertyDataDataObject(table, container);
            // This links the table back to Property; GetParentRelation reads the same relation, as
            // CurveFitManager does for curve fits.
            DataModel.Addin.AddParentRelation(dataObject.GetDataReference(), Property);
            // The reference is written only when the caller supplied an Output.
            Output.SetIfNotNull(PropertyData, dataObject.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference property, string typeName, string definition, string behavior,
            Dictionary<string, string> qualifiers)
        {
            // This overload passes no custom data.
            return InvokeAndWait(context, property, typeName, definition, behavior, qualifiers, null);
        }

        /// <summary>The form the GUI (031) invokes; no caller gives the table custom data (the last argument).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference property, string typeName, string definition, string behavior,
            Dictionary<string, string> qualifiers, Dictionary<string, string> customData)
        {
            // A fresh Output is created here so the new reference can be read once the command has
            // run.
            var command = new CreateMaterialPropertyData
            {
                Property = property, TypeName = typeName, Definition = definition, Behavior = behavior, Qualifiers = qualifiers,
                PropertyData = new Output<DataReference>()
            };
            // Waiting on the invocation means Execute has finished, and set the output, before Get
            // is called.
            context.InvokeAsync(command).Wait();
            return command.PropertyData.Get();
        }
    }
}
