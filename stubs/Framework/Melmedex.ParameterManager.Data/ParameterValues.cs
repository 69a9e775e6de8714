// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Globalization;
using System.Reflection;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>A parameter's value is the value of its entity's property.</summary>
    public static partial class ParameterValues
    {
        public static object Get(Project project, ParameterEntity parameter)
        {
            return project.GetProperty(parameter.Entity, parameter.Property);
        }

        /// <summary>Writes the expression, converted to the property's type, into the property.</summary>
        public static void Set(Project project, ParameterEntity parameter, string expression)
        {
            DataObject entity = project.GetDataObject(parameter.Entity);
            project.SetProperty(parameter.Entity, parameter.Property, Convert(expression, PropertyType(entity, parameter.Property)));
        }

        private static Type PropertyType(DataObject entity, string property)
        {
            DynamicDataObject dynamic = entity as DynamicDataObject;
            if (dynamic != null) return dynamic.TypeSpec.GetMember(property).ValueType;
            foreach (MemberInfo member in TypeSpec.GetSpecMembers(entity.GetType()))
                if (member.Name == property) return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
            throw new MissingMemberException(entity.EntityType, property);
        }

        private static object Convert(string expression, Type type)
        {
            if (type == typeof(Quantity)) return Quantity.Parse(expression);
            if (type == typeof(string)) return expression;
            return System.Convert.ChangeType(expression, type, CultureInfo.InvariantCulture);
        }
    }
}
