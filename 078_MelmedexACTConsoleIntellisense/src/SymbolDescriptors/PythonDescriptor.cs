/*
 * Builds completion entries for IronPython values: ConvertPythonValue sorts a value by its runtime
 * kind into one of several descriptor types, and PopulateMemberProposals feeds a held value's
 * members back through that same method. Because the value is held as `dynamic` or `object`, which
 * descriptor and overload is picked is decided at run time. A module's members come from its
 * `__dict__`, and a Python type's from its own `__dict__`. Any other value yields a single
 * proposal for itself, under the descriptor's own name.
 */
using System;
using System.Collections.Generic;

using IronPython.Runtime;
using IronPython.Runtime.Types;
using Microsoft.Scripting.Actions;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
	/// <summary>
	/// Python descriptor
	/// </summary>
	public class PythonDescriptor : SymbolDescriptor
	{
        /// <summary>
        /// Keeps the wrapped Python object, since the base only receives its CLR type; member
        /// listing later branches on this object's runtime kind.
        /// </summary>
        private readonly object _pythonValue;

        public PythonDescriptor(string name, PythonModule pythonModule)
            : base(name, pythonModule.GetType())
        {
            _pythonValue = pythonModule;
        }

        /// <summary>
        /// Both constructors call GetType on the value, so a null value throws here; this is why
        /// the module loop skips null entries.
        /// </summary>
        public PythonDescriptor(string name, object pythonValue)
            : base(name, pythonValue.GetType())
        {
            _pythonValue = pythonValue;
        }

        public override SymbolCategory Category
		{
			get { return SymbolCategory.Python; }
		}

        public override bool IsVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Returns none, one or several proposals: a builtin function yields one per MethodInfo
        /// target. The out flag is set only when the value matched none of the recognized kinds.
        /// </summary>
        internal static List<SymbolDescriptor> ConvertPythonValue(string name, dynamic pythonValue, out bool isUnknownPythonType)
        {
            isUnknownPythonType = false;
            var proposals = new List<SymbolDescriptor>();
            if (pythonValue is PythonFunction)
            {
                // With a dynamic argument the constructor overload is chosen at run time, so a
                // module value here binds to the PythonModule overload.
                proposals.Add(new PythonDescriptor(name, pythonValue));
            }
            else if (pythonValue is PythonModule)
            {
                proposals.Add(new PythonDescriptor(name, pythonValue));
            }
            else if (pythonValue is BuiltinFunction)
            {
                // Targets holds the builtin's overloads; only MethodInfo entries become
                // descriptors, so any other target kind is dropped. Each kept overload gets the
                // builtin's single `__doc__` text as its summary.
                var pythonMethods = ((BuiltinFunction)pythonValue).Targets;

                foreach (var m in pythonMethods)
                {
                    if (m is System.Reflection.MethodInfo)
                    {
                        var mi = m as System.Reflection.MethodInfo;
                        MethodDescriptor newMethodDescriptor = new MethodDescriptor(mi);
                        newMethodDescriptor.Documentation.Summary = ((BuiltinFunction)pythonValue).__doc__;
                        proposals.Add(newMethodDescriptor);
                    }
                }
            }
            else if (pythonValue is PythonType)
            {
                // Uses the CLR type backing the Python type: an enum gets a TypeDescriptor, and
                // any other type is kept as a PythonDescriptor under the given name.
                var type = (Type)pythonValue.__clrtype__();

                SymbolDescriptor t = new TypeDescriptor(type);
                if (type.IsEnum)
                {
                    t = new TypeDescriptor(type);
                }
                else
                    t = new PythonDescriptor(name, pythonValue);

                proposals.Add(t);
            }
            else if (pythonValue is NamespaceTracker)
            {
                var ns = (NamespaceTracker)pythonValue;
                // Uses the tracker's own Name rather than the name passed in, so a namespace keeps
                // its real name even when reached through a different key.
                proposals.Add(new NamespaceDescriptor(ns.Name, ns));
            }
            else
            {
                var p = new PythonDescriptor(name, pythonValue);
                proposals.Add(p);
                isUnknownPythonType = true;
            }
            return proposals;
        }

        protected override void PopulateMemberProposals(List<SymbolDescriptor> proposals)
        {
            var isUnknownPythonType = default(bool);
            if (_pythonValue is PythonModule)
            {
                var dict = ((PythonModule)_pythonValue).Get__dict__();
                foreach (var item in dict)
                {
                    // An entry that throws during conversion is dropped and the loop moves on, so
                    // one bad member does not empty the whole list.
                    try
                    {
                        if (item.Value == null)
                            continue;
                        var newProposals = ConvertPythonValue(item.Key.ToString(), item.Value, out isUnknownPythonType);
                        proposals.AddRange(newProposals);
                    }
                    catch (Exception)
                    {                        
                    }
                }
            }
            else if (_pythonValue is PythonType)
            {
                foreach(var d in ((dynamic)_pythonValue).__dict__)
                {
                    // The key's string form becomes the proposal name; the value passed is a fixed
                    // Type object, so it lands in the fallback branch.
                    var newProposals = ConvertPythonValue(d.ToString(), typeof(object), out isUnknownPythonType);
                    proposals.AddRange(newProposals);
                }
            }
            else
            {
                var newProposals = ConvertPythonValue(Name, _pythonValue, out isUnknownPythonType);
                proposals.AddRange(newProposals);
            }
        }
    }
}
