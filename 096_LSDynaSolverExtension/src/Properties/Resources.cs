namespace LSDynaSolverExtension.Properties
{
    /// <summary>The extension's strings (LSDynaSolverExtension.resx), as the code names them here.</summary>
    public class Resources : global::LSDynaSolverExtension.LSDynaSolverExtension
    {
    }
}

namespace LSDynaSolverExtension.Resources.Controller
{
    /// <summary>The extension's strings (LSDynaSolverExtension.resx), as the controllers name them.</summary>
    public class LSDynaSolverExtension : global::LSDynaSolverExtension.LSDynaSolverExtension
    {
    }
}

namespace LSDynaSolverExtension
{
    /// <summary>The extension's strings (LSDynaSolverExtension.resx), as the result readers name them.</summary>
    public class MechConstants : global::LSDynaSolverExtension.LSDynaSolverExtension
    {
    }
}
