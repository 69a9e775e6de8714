// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    /// <summary>Evaluates an add-in's applicability filters on the entities of a container.</summary>
    public abstract partial class ApplicabilityFilterEvaluator : IApplicabilityEvaluator
    {
        protected abstract ContainerKey ContainerKey { get; }

        protected abstract IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters();

        protected virtual IEnumerable<ApplicabilityFilter> RegisterDynamicDataObjectApplicabilityFilters() { return Enumerable.Empty<ApplicabilityFilter>(); }

        protected virtual void PerformAdditionalApplicabilityUpdates(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context) { }

        /// <summary>Applies the filters' changes to the sandbox's entities, container by container.</summary>
        public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            foreach (DataContainerReference container in sandbox.GetEntities().Select(e => e.Container).Distinct().ToList())
                foreach (KeyValuePair<DataReference, Dictionary<string, DataSpec>> changed in Evaluate(context, container))
                {
                    DataEntitySpec spec = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, changed.Key, context);
                    foreach (KeyValuePair<string, DataSpec> member in changed.Value) spec.AddMember(member.Key, member.Value);
                    sandbox.SetEntitySpec(changed.Key, spec);
                }
        }

        public Dictionary<DataReference, Dictionary<string, DataSpec>> Evaluate(IQueryContext context, DataContainerReference container)
        {
            var result = new Dictionary<DataReference, Dictionary<string, DataSpec>>();
            IList<DataReference> entities = context.Project.GetAllDataReferences(container).ToList();
            foreach (ApplicabilityFilter filter in RegisterApplicabilityFilters().Concat(RegisterDynamicDataObjectApplicabilityFilters()))
            {
                foreach (DataReference entity in entities.Where(e => e.Type == filter.EntityType))
                {
                    object target = filter.GetObject(ContainerKey, entity, new Dictionary<string, object>());
                    if (!filter.Condition(target)) continue;
                    Dictionary<string, DataSpec> specs;
                    if (!result.TryGetValue(entity, out specs)) result[entity] = specs = new Dictionary<string, DataSpec>();
                    foreach (string member in filter.Members)
                    {
                        DataSpec spec;
                        if (!specs.TryGetValue(member, out spec)) specs[member] = spec = SpecOf(context, entity, member);
                        filter.Change(spec);
                    }
                }
            }
            PerformAdditionalApplicabilityUpdates(new Sandbox(context, entities), context);
            return result;
        }

        /// <summary>The spec a member starts from: an EnumSpec of its type for an enum member, else a plain one.</summary>
        private static DataSpec SpecOf(IQueryContext context, DataReference entity, string member)
        {
            MemberInfo found = context.Project.GetDataObject(entity).GetType().GetMember(member, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
            Type type = found is FieldInfo ? ((FieldInfo)found).FieldType : found is PropertyInfo ? ((PropertyInfo)found).PropertyType : null;
            return type != null && type.IsEnum ? (DataSpec)Activator.CreateInstance(typeof(EnumSpec<>).MakeGenericType(type)) : new DataSpec(member);
        }

        private sealed partial class Sandbox : IApplicabilityEvaluatorSandbox
        {
            private readonly IQueryContext context;
            private readonly IList<DataReference> entities;

            public Sandbox(IQueryContext context, IList<DataReference> entities)
            {
                this.context = context;
                this.entities = entities;
            }

            public IEnumerable<DataReference> GetEntitiesByContainerType(string containerType)
            {
                return entities.Where(e => context.Project.GetContainerType(e.Container) == containerType);
            }

            public IEnumerable<DataReference> GetEntities() { return entities; }

            private readonly Dictionary<DataReference, IDictionary<string, object>> states = new Dictionary<DataReference, IDictionary<string, object>>();

            public Dictionary<DataReference, DataEntitySpec> Specs { get; } = new Dictionary<DataReference, DataEntitySpec>();

            public bool HasEntityState(DataReference entity) { return states.ContainsKey(entity); }

            public void InitializeEntityState(DataReference entity, IQueryContext queryContext) { states[entity] = new Dictionary<string, object>(); }

            public IDictionary<string, object> GetEntityState(DataReference entity) { return states[entity]; }

            public void SetEntitySpec(DataReference entity, DataEntitySpec spec) { Specs[entity] = spec; }
        }
    }
}
