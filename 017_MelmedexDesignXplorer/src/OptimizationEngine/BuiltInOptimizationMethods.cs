using Melmedex.DesignXplorer.API.Optimization;

namespace Melmedex.DesignXplorer.OptimizationEngine
{
    /// <summary>
    /// A built-in optimizer that the optimizer factory hands to the engine for its method name. The engine runs
    /// the optimization and keeps its settings and results; only an extension's optimizer gives results by name.
    /// </summary>
    public abstract class DXOptimizationMethod : IOptimizationMethod
    {
        public object get_Setting(string name)
        {
            return null;
        }
    }

    /// <summary>"MELMEDEX_SCREENING": screening (sampling) optimization.</summary>
    public class DXSamplingOptimizationMethod : DXOptimizationMethod
    {
    }

    /// <summary>"MELMEDEX_MOGA": multi-objective genetic algorithm.</summary>
    public class DXMOGAOptimizationMethod : DXOptimizationMethod
    {
    }

    /// <summary>"MELMEDEX_AMO": adaptive multiple-objective optimization.</summary>
    public class DXAMOOptimizationMethod : DXOptimizationMethod
    {
    }

    /// <summary>"MELMEDEX_NLPQL": non-linear programming by quadratic Lagrangian.</summary>
    public class DXNLPQLOptimizationMethod : DXOptimizationMethod
    {
    }

    /// <summary>"MELMEDEX_MISQP": mixed-integer sequential quadratic programming.</summary>
    public class DXMISQPOptimizationMethod : DXOptimizationMethod
    {
    }

    /// <summary>"MELMEDEX_ASO": adaptive single-objective optimization.</summary>
    public class DXASOOptimizationMethod : DXOptimizationMethod
    {
    }
}
