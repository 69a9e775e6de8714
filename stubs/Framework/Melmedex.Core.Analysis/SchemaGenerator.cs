// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Analysis.Schema;

namespace Melmedex.Core.Analysis
{
    /// <summary>What a schema override may look at.</summary>
    public interface IOverrideContext
    {
    }

    /// <summary>Builds an add-in's analysis information schema: the base schema, then the add-in's overrides.</summary>
    public abstract class SchemaGenerator
    {
        private sealed class OverrideContext : IOverrideContext { }

        /// <summary>The schema with the add-in's variables.</summary>
        public AnalysisInformationSchema Generate()
        {
            AnalysisInformationSchema schema = new AnalysisInformationSchema();
            OverrideSchemas(schema, new OverrideContext());
            return schema;
        }

        protected abstract void OverrideSchemas(AnalysisInformationSchema schema, IOverrideContext context);
    }
}
