/*
 * Takes a snapshot of the variables in a script scope as symbol descriptors, keyed by variable
 * name and also flattened into one list. The snapshot is built in the constructor and refreshed
 * only when UpdateMembers is called again, so variables added to the scope later stay unseen until
 * then.
 */
using System.Collections.Generic;
using IronPython.Runtime;
using Microsoft.Scripting.Hosting;
using Melmedex.ACT.Console.Intellisense.SymbolDescriptors;

namespace Melmedex.ACT.Console.Intellisense
{
    public class ScopeVariables
    {
        private ScriptScope _scope;
        private Dictionary<string, List<SymbolDescriptor>> _scopeVariables;
        private List<SymbolDescriptor> _members;

        public ScopeVariables(ScriptScope scope)
        {
            _scope = scope;

            UpdateMembers();
        }

        /// <summary>
        /// Rebuilds the snapshot only if none exists yet.
        /// </summary>
        public IList<SymbolDescriptor> GetMembers()
        {
            if (_members == null)
            {
                UpdateMembers();
            }
            return _members;
        }

        /// <summary>
        /// Rebuilds both the dictionary and the flat list from scratch. A variable whose inspection
        /// throws still gets an entry typed as object, so every scope item appears once by name.
        /// </summary>
        public void UpdateMembers()
        {
            _scopeVariables = new Dictionary<string, List<SymbolDescriptor>>();

            foreach (var item in _scope.GetItems())
            {
                string name = item.Key;
                dynamic variable = item.Value;
                var symbols = new List<SymbolDescriptor>();
                try
                {
                    if (variable == null)
                    {
                        symbols.Add(new VariableDescriptor(name, typeof(object)));
                    }
                    else
                    {
                        // When the conversion reports success, its returned list is not used and
                        // the descriptor is built from the CLR type of the value instead;
                        // otherwise the returned descriptors are taken as they are.
                        List<SymbolDescriptor> descriptorListFromConversion = PythonDescriptor.ConvertPythonValue(name, variable, out bool success);
                        if (success)
                        {
                            System.Type runtimeType = variable.GetType();
                            if (runtimeType != null)
                            {
                                var descriptorType = ClrModule.GetClrType(runtimeType);
                                symbols.Add(new VariableDescriptor(name, descriptorType));
                            }
                        }
                        else
                        {
                            symbols.AddRange(descriptorListFromConversion);
                        }
                    }
                }
                catch
                {
                    symbols.Add(new VariableDescriptor(name, typeof(object)));
                }

                _scopeVariables[name] = symbols;
            }

            _members = new List<SymbolDescriptor>();
            foreach (var symbolDescriptorList in _scopeVariables.Values)
            {
                _members.AddRange(symbolDescriptorList);
            }
        }

        /// <summary>
        /// An unknown name gives a new empty list rather than null.
        /// </summary>
        public List<SymbolDescriptor> GetMember(string variableName)
        {
            _scopeVariables.TryGetValue(variableName, out List<SymbolDescriptor> result);
            result = result ?? new List<SymbolDescriptor>();
            return result;
        }

        public ScriptEngine Engine
        {
            get { return _scope.Engine; }
        }
    }
}
