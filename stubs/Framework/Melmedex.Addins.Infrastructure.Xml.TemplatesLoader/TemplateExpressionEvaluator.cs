// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>Names a system type by its analysis, physics and solver types.</summary>
    public static partial class TemplateExpressionEvaluator
    {
        public static string AttributeCombination(SystemClass systemClass)
        {
            return systemClass.Property("AnalysisType") + systemClass.Property("PhysicsType") + systemClass.Property("SolverType");
        }

        /// <summary>The same, the three joined by '|' so that they can be told apart again.</summary>
        public static string DelimitedAttributeCombination(SystemClass systemClass)
        {
            return string.Join("|", systemClass.Property("AnalysisType"), systemClass.Property("PhysicsType"), systemClass.Property("SolverType"));
        }
    }
}
