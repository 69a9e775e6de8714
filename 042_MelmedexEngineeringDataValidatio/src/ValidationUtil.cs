// Missing from the first commit (the EngineeringData command assembly): the validation look-ups the GUI add-in (031)
// calls in the command assembly's namespace, written from its calls. They read the validation results this part
// caches (ResultCache), for the material that owns the entity.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Validation;

namespace Melmedex.EngineeringData.Commands
{
    public static class ValidationUtil
    {
        /// <summary>Whether the material, property data or variable is valid; the message says why where not.</summary>
        public static bool GetValidation(IQueryContext context, DataReference entity, out string message)
        {
            IFixValidation fix;
            return GetValidation(context, entity, out message, out fix);
        }

        public static bool GetValidation(IQueryContext context, DataReference entity, out string message, out IFixValidation fix)
        {
            message = string.Empty;
            fix = null;
            if (entity == null)
                return true;
            switch (entity.Type)
            {
                case "Material":
                    return ResultCache.GetValidation(context.Project.TryBind<IMaterial>(entity), out message, out fix);
                case "MaterialVariable":
                    IDataVariable variable = context.Project.TryBind<IDataVariable>(entity);
                    return ResultCache.GetValidation(variable, variable.Owner, OwnerMaterial(context, entity), out message, out fix);
                default:
                    return ResultCache.GetValidation(context.Project.TryBind<IVariableTable>(entity), OwnerMaterial(context, entity), out message, out fix);
            }
        }

        /// <summary>Whether one value (row) of a variable is valid.</summary>
        public static bool GetDatumValidation(IQueryContext context, DataReference variableReference, int rowIndex, out string message, object unused)
        {
            IFixValidation fix;
            IDataVariable variable = context.Project.TryBind<IDataVariable>(variableReference);
            return ResultCache.GetValidation((uint)rowIndex, variable, variable.Owner, OwnerMaterial(context, variableReference), out message, out fix);
        }

        /// <summary>Forgets the cached validation of an entity (its type and ID), so that it is validated again.</summary>
        public static void RemoveCachedValidationResult(DataReference entity, uint id)
        {
            ResultCache.RemoveCachedValidationResult(entity.Type, id);
        }

        private static IMaterial OwnerMaterial(IQueryContext context, DataReference entity)
        {
            DataReference material = entity;
            while (material != null && material.Type != "Material")
                material = DataModel.Addin.GetParentRelation(material);
            return material == null ? null : context.Project.TryBind<IMaterial>(material);
        }
    }

    /// <summary>Whether a property data of a material is valid (the message says why where not).</summary>
    public static class ValidateMaterialPropertyData
    {
        public static bool InvokeAndWait(IQueryContext context, DataReference propertyData, DataReference material)
        {
            return InvokeAndWait(context, propertyData, material, null);
        }

        public static bool InvokeAndWait(IQueryContext context, DataReference propertyData, DataReference material, Output<string> message)
        {
            string text;
            IFixValidation fix;
            bool valid = ResultCache.GetValidation(context.Project.TryBind<IVariableTable>(propertyData), context.Project.TryBind<IMaterial>(material), out text, out fix);
            Output.SetIfNotNull(message, text);
            return valid;
        }
    }
}
