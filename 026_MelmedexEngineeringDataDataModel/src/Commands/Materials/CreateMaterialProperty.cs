// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Adds a property of a type to a material (or gives the one it has), with a first data table of the
    /// definition, behavior and qualifiers given; the table's variables are those of the master material's
    /// definition of that table where it has one. A custom model's ("UserMat" qualifier) has none: its tables are its
    /// "Model Coefficients" and "Model State Variables", which the GUI adds.</summary>
    [Command("CreateMaterialProperty")]
    public class CreateMaterialProperty : ICommand
    {
        [Parameter] public DataReference Material;
        [Parameter] public string TypeName;
        [Parameter(IsOptional = true)] public string Definition;
        [Parameter(IsOptional = true)] public string Behavior;
        [Parameter(IsOptional = true)] public Dictionary<string, string> Qualifiers;
        [Parameter(IsOptional = true)] public Dictionary<string, string> Options;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> Property;

        public void Execute(IFullContext context)
        {
            IMaterial material = context.Project.TryBind<IMaterial>(Material);
            EDContainer container = Util.GetEDContainer(context, Material.Container, true);
            var qualifiers = new Dictionary<string, string>(Qualifiers ?? new Dictionary<string, string>());
            qualifiers.Remove("Definition");
            qualifiers.Remove("Behavior");
            IMaterialProperty property = material.GetPropertyByType(TypeName);
            IMaterial master = Addin.MasterMaterial;
            if (property == null && master != null && master.GetPropertyByType(TypeName) != null)
            {
                // A property the master material defines comes with its table of that definition and behavior.
                IQualifierColl wanted = MaterialClass.QualifierConsolidation(null, Definition, Behavior,
                    QualifierCollHelper.CreateQualifierColl(qualifiers, false));
                property = material.IncludeProperty2(master, TypeName, wanted, false);
                Output.SetIfNotNull(Property, Wrap(container, property));
                return;
            }
            DataReference propertyReference;
            if (property == null)
            {
                property = material.MaterialProperties.AddNew();
                property.TypeName = TypeName;
                // A custom model's property carries the "UserMat" qualifier itself: its data object registers it.
                string userMat;
                if (qualifiers.TryGetValue("UserMat", out userMat))
                {
                    IQualifier qualifier = property.QualifierColl.AddNew();
                    qualifier.Name = "UserMat";
                    qualifier.Qualification = userMat;
                }
                propertyReference = Wrap(container, property);
            }
            else
            {
                propertyReference = DataModel.Addin.GetPropertyDataReference(property);
            }
            if (!qualifiers.ContainsKey("UserMat"))
            {
                DataReference table = CreateMaterialPropertyData.InvokeAndWait(context, propertyReference, TypeName, Definition, Behavior, qualifiers);
                CopyMasterTable(context.Project.TryBind<IMaterialPropertyData>(table), qualifiers);
            }
            Output.SetIfNotNull(Property, propertyReference);
        }

        private DataReference Wrap(EDContainer container, IMaterialProperty property)
        {
            DataReference reference = new MaterialPropertyDataObject(property, container).GetDataReference();
            DataModel.Addin.AddParentRelation(reference, Material);
            return reference;
        }

        /// <summary>Gives a new table the variables (and default values) of the master material's table of that type,
        /// definition and behavior, keeping the qualifiers it was made with.</summary>
        private static void CopyMasterTable(IMaterialPropertyData table, Dictionary<string, string> qualifiers)
        {
            if (table == null) return;
            IMaterialProperty master = Addin.MasterMaterial == null ? null : Addin.MasterMaterial.GetPropertyByType(table.TypeName);
            if (master == null) return;
            foreach (IMaterialPropertyData masterTable in master.MaterialPropertyDatas)
            {
                if (masterTable.TypeName != table.TypeName || (masterTable.DefinitionMethod ?? "") != (table.DefinitionMethod ?? "")
                    || (masterTable.Behavior ?? "") != (table.Behavior ?? ""))
                    continue;
                table.Clone(masterTable);
                foreach (KeyValuePair<string, string> pair in qualifiers)
                {
                    if (table.QualifierColl.GetByName(pair.Key) != null) continue;
                    IQualifier qualifier = table.QualifierColl.AddNew();
                    qualifier.Name = pair.Key;
                    qualifier.Qualification = pair.Value;
                }
                return;
            }
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference material, string typeName, string definition, string behavior)
        {
            return InvokeAndWait(context, material, typeName, definition, behavior, null, null);
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference material, string typeName, string definition, string behavior,
            Dictionary<string, string> qualifiers)
        {
            return InvokeAndWait(context, material, typeName, definition, behavior, qualifiers, null);
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference material, string typeName, string definition, string behavior,
            Dictionary<string, string> qualifiers, Dictionary<string, string> options)
        {
            var command = new CreateMaterialProperty
            {
                Material = material, TypeName = typeName, Definition = definition, Behavior = behavior, Qualifiers = qualifiers,
                Options = options, Property = new Output<DataReference>()
            };
            context.InvokeAsync(command).Wait();
            return command.Property.Get();
        }
    }
}
