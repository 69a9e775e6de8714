namespace Melmedex.MultiphysicsCoupling.Core.Rules
{
    using System.Collections.Generic;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic;

    /// <summary>
    /// Holds the validity rules of the coupling entities (registered by ValidationRules) and runs
    /// the rules whose predicate accepts an entity.
    /// </summary>
    internal sealed class SCRulesManager
    {
        private static readonly SCRulesManager instance = new SCRulesManager();

        private readonly List<KeyValuePair<DataEntityPredicate, ValidationRule>> rules = new List<KeyValuePair<DataEntityPredicate, ValidationRule>>();

        private SCRulesManager()
        {
            ValidationRules.RegisterRules(this);
        }

        internal static SCRulesManager GetInstance()
        {
            return instance;
        }

        internal void AddValidityRule(DataEntityPredicate predicate, ValidationRule rule)
        {
            rules.Add(new KeyValuePair<DataEntityPredicate, ValidationRule>(predicate, rule));
        }

        internal void Validate(DataReference itemRef)
        {
            foreach (KeyValuePair<DataEntityPredicate, ValidationRule> rule in rules.Where(r => r.Key(itemRef)).ToList())
            {
                rule.Value(itemRef);
            }
        }

        internal void ValidateChart(DataReference chart)
        {
            Validate(chart);
        }

        /// <summary>Fills the setup's error and warning lists (the setup cell's tooltip) from the rules of its data transfers.</summary>
        internal static void CheckSCSetupEntitiesStates(DataContainerReference container, List<string> errMessages, List<string> warnMessages)
        {
            GetInstance().ValidateDataTransfers(container, errMessages, warnMessages);
        }

        /// <summary>Runs the rules of the set of data transfers of the setup container.</summary>
        internal State ValidateDataTransfers(DataContainerReference container, List<string> errMessages, List<string> warnMessages)
        {
            List<DataReference> transfers = CurrentContext.AsQueryContext.Project
                .GetDataReferencesByType(container, "DataTransfer").ToList();
            ValidationRules.DataTransferSetValidationRules(transfers, errMessages, warnMessages);
            return errMessages.Count == 0 ? State.Fine : State.NeedsAttention;
        }
    }
}
