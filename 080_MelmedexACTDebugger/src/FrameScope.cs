using Melmedex.ACT.Interfaces.Common;
using IronPython.Runtime;
using System.Linq;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Class that contains variables for current scope.
    /// </summary>
    public class FrameScope
    {
        private PythonDictionary _locals;
        private PythonDictionary _globals;
        private readonly IPythonScriptExecutor _executor;
        private ScriptScope _internalScope;

        internal FrameScope(IPythonScriptExecutor scriptExecutor)
        {
            _locals = null;
            _globals = null;
            _executor = scriptExecutor;
            _internalScope = _executor.Engine.CreateScope();
        }

        #region Public API
        /// <summary>
        /// Local variables contained in this scope.
        /// </summary>
        public PythonDictionary Locals
        {
            get { return _locals; }
            internal set
            {
                _locals = value;
                if(value != null)
                {
                    // Values are copied into the internal scope so expressions see them; assigning
                    // null clears the field but leaves earlier scope variables in place.
                    UpdateScopeVariables(_locals);
                }
            }
        }
        /// <summary>
        /// Gloval variables contained in this scope.
        /// </summary>
        public PythonDictionary Globals
        {
            get { return _globals; }
            internal set
            {
                _globals = value;
                if (value != null)
                {
                    UpdateScopeVariables(_globals);
                }
            }
        }

        public PythonDictionary GetAllVariables()
        {
            var result = new PythonDictionary();
            if (_globals != null)
            {
                foreach (var variable in _globals)
                {
                    result[variable.Key] = variable.Value;
                }
            }
            // Locals are written after globals so a local shadows a global of the same name.
            // Locals must be set or this throws.
            foreach (var variable in _locals)
            {
                result[variable.Key] = variable.Value;
            }
            return result;
        }

        public ScriptScope InternalScope
        {
            get { return _internalScope; }
        }

        /// <summary>
        /// Executes expression using current local and global variables and updates them.
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="executor"></param>
        /// <returns></returns>
        public IExpressionResult Execute(string expression, IPythonScriptExecutor executor = null)
        {
            var usedExecutor = executor ?? _executor;
            var result = usedExecutor.Execute(expression, _internalScope);
            // After running, changes made in the internal scope are written back to the locals
            // dictionary.
            UpdateLocalsAndGlobals();
            return result;
        }

        #endregion

        private void UpdateScopeVariables(PythonDictionary variables)
        {
            foreach (var variable in variables)
            {
                _internalScope.SetVariable(variable.Key.ToString(), variable.Value);
            }
        }

        private void UpdateLocalsAndGlobals()
        {
            UpdateImmutableLocals();
            AddNewLocalVariables();

        }

        private void AddNewLocalVariables()
        {
            var currentVariables = GetAllVariables();
            var engineVariableNames = _internalScope.GetVariableNames(); // Globals and locals
            foreach (var variableName in engineVariableNames)
            {
                if (!currentVariables.ContainsKey(variableName))
                {
                    // Names created by the expression, e.g. "x = 5" with no existing x, are added
                    // as locals.
                    _locals.Add(variableName, _internalScope.GetVariable(variableName));
                }
            }
        }

        /// <summary>
        /// Compares local variables to immutable types such as bool, string and int. 
        /// If value differs from value in the dictionary, it gets updated.
        /// </summary>
        private void UpdateImmutableLocals()
        {
            object variableContent;
            foreach (var localVariable in _locals.ToList())
            {
                // Every entry is re-read so that reassignments, including strings, other
                // reference values and None, are written back.
                _internalScope.TryGetVariable(localVariable.Key.ToString(), out variableContent);
                if (!Equals(localVariable.Value, variableContent))
                {
                    // The local is removed and re-added while a snapshot of the dictionary
                    // is enumerated.
                    _locals.pop(localVariable.Key);
                    _locals.Add(localVariable.Key, variableContent);
                }
            }
        }
    }
}
