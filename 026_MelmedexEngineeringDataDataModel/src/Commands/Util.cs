// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Look-ups over the data model's parent relations, and table helpers of the commands.</summary>
    public static partial class Util
    {
        /// <summary>The Engineering Data container a reference points at; null, or an error when required, if it is none.</summary>
        public static EDContainer GetEDContainer(IQueryContext context, DataContainerReference container, bool throwIfNotFound)
        {
            return GetEDContainer(context.Project, container, throwIfNotFound);
        }

        public static EDContainer GetEDContainer(Project project, DataContainerReference container, bool throwIfNotFound)
        {
            var found = project.GetContainerObject(container, "EngineeringData") as EDContainer;
            if (found == null && throwIfNotFound)
                throw new System.ArgumentException(container + " is no Engineering Data container.", "container");
            return found;
        }

        /// <summary>The property that holds the property data of that ID.</summary>
        public static DataReference GetOwnerProperty(IQueryContext context, DataContainerReference container, uint propertyDataId)
        {
            return DataModel.Addin.GetParentRelation(DataModel.Addin.GetPropertyDataDataReference(propertyDataId));
        }

        public static DataReference GetOwnerProperty(IQueryContext context, DataReference propertyData)
        {
            return DataModel.Addin.GetParentRelation(propertyData);
        }

        /// <summary>The material that holds the property of that ID.</summary>
        public static DataReference GetOwnerMaterial(IQueryContext context, DataContainerReference container, uint propertyId)
        {
            return DataModel.Addin.GetParentRelation(DataModel.Addin.GetPropertyDataReference(propertyId));
        }

        /// <summary>The sheet name of a table (its type) and its active qualifiers, as the tabular-data commands take them.</summary>
        public static string GetSheetNameAndQualifiers(IQueryContext context, IVariableTable table, DataReference ownerProperty, out Dictionary<string, string> qualifiers)
        {
            qualifiers = QualifierCollHelper.ActiveQualifierColl(table.QualifierList);
            return table.TypeName;
        }

        /// <summary>
        /// Makes the table whose "Table" qualifier is the active one the table in use: each table of that
        /// type records the active table, and the others are suppressed.
        /// </summary>
        public static void SetActiveTable(IProtectedContext context, IMaterialProperty property, string typeName, string activeTable)
        {
            foreach (IVariableTable table in property.MaterialPropertyDatas)
            {
                if (table.TypeName != typeName)
                    continue;
                IQualifier active = table.GetQualifierByName("Active Table");
                if (active != null)
                    active.Qualification = activeTable;
                IQualifier own = table.GetQualifierByName("Table");
                table.Suppressed = own != null && own.Qualification != activeTable;
            }
        }
    }
}
