// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>The filters are evaluated through Evaluate; here the add-in's own further updates run.</summary>
        public virtual void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            PerformAdditionalApplicabilityUpdates(sandbox, context);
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
                        if (!specs.TryGetValue(member, out spec)) specs[member] = spec = new DataSpec(member);
                        filter.Change(spec);
                    }
                }
            }
            PerformAdditionalApplicabilityUpdates(new Sandbox(context, entities), context);
            return result;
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
        }
    }
}
