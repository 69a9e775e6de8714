// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class ExpertProperties
    {
        /// <summary>New expert properties of the container (the flag: the cell can solve in the background; the stand-in keeps no such setting).</summary>
        public static ExpertProperties NewExpertProperties(DataObjectContainer container, bool supportsBackgroundSolve)
        {
            return NewExpertProperties(container);
        }

        /// <summary>A copy of the expert properties in the destination container, made under its write lock.</summary>
        public static ExpertProperties DuplicateInDestinationContainerWithContainerLocking(ExpertProperties source, DataObjectContainer destination)
        {
            using (CurrentContext.AsCommandContext.ContainerWriteLock(destination.ContainerReference))
            {
                ExpertProperties copy = NewExpertProperties(destination);
                SpecValues.Copy(source, copy);
                return copy;
            }
        }

        /// <summary>Development-only properties are hidden (the stand-in's expert properties have none).</summary>
        public static IEnumerable<ApplicabilityFilter> CreateApplicabilityFilterForDevelopmentOnlyPropertiesExcludingReportingAndNoUpdateOptionsChecking()
        {
            return Enumerable.Empty<ApplicabilityFilter>();
        }

        /// <summary>The expert properties are read-only while the predicate holds for the object extracted.</summary>
        public static ApplicabilityFilter CreateApplicabilityFilterToMakePropertiesReadOnlyWhenPredicateIsTrue(ChangeSpecCondition predicate, ExtractConditionInput extract)
        {
            return new ApplicabilityFilter("ExpertProperties", o => predicate(o), (key, entity, state) => extract(key, entity, state),
                s => s.Usage = SpecUsage.Output, new List<string>());
        }
    }

    /// <summary>Copies the [Spec] values of one data object to another of the same type.</summary>
    internal static class SpecValues
    {
        internal static void Copy(DataObject source, DataObject target)
        {
            foreach (MemberInfo member in TypeSpec.GetSpecMembers(source.GetType()))
            {
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                if (field != null) field.SetValue(target, field.GetValue(source));
                else if (property != null && property.CanRead && property.CanWrite) property.SetValue(target, property.GetValue(source, null), null);
            }
        }
    }
}
