// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>Helpers of applicability evaluators.</summary>
    public static partial class ApplicabilityEvalutatorHelper
    {
        /// <summary>The entity's spec as its class declares it: one member a [Spec] field or property, with its
        /// access, usage and whether it can be a parameter.</summary>
        public static DataEntitySpec GetBaseApplicableEntitySpec(IApplicabilityEvaluatorSandbox sandbox, DataReference entity, IQueryContext context)
        {
            var spec = new DataEntitySpec(entity.Type);
            System.Type type;
            using (context.ContainerReadLock(entity.Container))
                type = context.Project.GetTypeSpec(entity).SystemType;
            foreach (MemberInfo member in TypeSpec.GetSpecMembers(type))
            {
                var attribute = (SpecAttribute)member.GetCustomAttribute(typeof(SpecAttribute));
                var memberType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                spec.AddMember(member.Name, new DataSpec(memberType) { Access = attribute.Access, Usage = attribute.Usage, IsParameterizable = attribute.IsParameterizable });
            }
            return spec;
        }
    }
}
