using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// IPython Script Executor interface
    /// </summary>
    public interface IPythonScriptExecutor
    {
        /// <summary>
        /// Script engine
        /// </summary>
        ScriptEngine Engine { get; }
        /// <summary>
        /// Save history to file
        /// </summary>
        void SaveHistory();
        /// <summary>
        /// Executes a Python expression given a scope
        /// </summary>
        /// <param name="expression">Python expression</param>
        /// <param name="scope">ScriptScope</param>
        /// <returns>Expression result</returns>
        IExpressionResult Execute(string expression, ScriptScope scope);
    }
}
