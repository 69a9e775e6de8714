/*
 * Records UI actions while recording is on and turns them into a Python script that replays them.
 * Callers Start the recorder, optionally naming the containers to keep. They then feed it
 * component actions, dialog results and variable entries, and call DumpPython or DumpPythonConsole
 * to get the script text. Entries keep their call order, with two exceptions: a dialog result is
 * slotted in before the last action, and a variable entry's name is passed as an extra argument to
 * the next component action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.UI
{
    public class UIRecorder
    {
        /// <summary>
        /// One recorded step; Type decides which properties are set, and the rest stay null.
        /// </summary>
        private class RecorderEntry
        {
            public enum TypeEntry
            {
                COMP_ACTION = 0,
                DIALOG_ACTION = 1,
                ADD_USE_VARIABLE = 2
            }

            public string Action { get; private set; }
            public string ContainerName { get; private set; }
            public string[] ParentsNames { get; private set; }
            public string ComponentName { get; private set; }
            public object[] Args { get; private set; }
            public string DialogResult { get; private set; }
            public TypeEntry Type { get; private set; }
            public string VariableName { get; private set; }
            public IDictionary<string, object> Variable { get; set; }

            public RecorderEntry(string containerName, IEnumerable<string> parentsName, string componentName,
                                 string action, object[] args)
            {
                Type = TypeEntry.COMP_ACTION;
                Action = action;
                ContainerName = containerName;
                ComponentName = componentName;
                ParentsNames = parentsName.ToArray();

                // A null argument list becomes an empty array, so DumpPython can count and join
                // Args without a null check.
                Args = args ?? new object[0];
            }

            public RecorderEntry(string variableName, IDictionary<string, object> variable)
            {
                Type = TypeEntry.ADD_USE_VARIABLE;
                VariableName = variableName;
                Variable = variable;
            }

            public RecorderEntry(string dialogResult)
            {
                Type = TypeEntry.DIALOG_ACTION;
                DialogResult = dialogResult;
            }
        }


        public bool IsRecording { get; private set; }

        private readonly List<RecorderEntry> _entries;

        private string _contextName;

        /// <summary>
        /// Containers to keep; an empty array keeps every container. It is null until Start, but
        /// AddEntry tests IsRecording first, so it is not read before then.
        /// </summary>
        private string[] _containers;

        public UIRecorder(string contextName)
        {
            _contextName = contextName;
            IsRecording = false;
            _entries = new List<RecorderEntry>();
        }

        public void Start(params string[] containers)
        {
            _containers = containers;
            // Earlier entries are cleared, so each Start begins a fresh recording.
            Reset();
            IsRecording = true;
        }

        public void AddDialogEntry(string dialogResult)
        {
            // A dialog result needs an earlier action to sit before, so with no entries, or when
            // not recording, it is dropped.
            if (_entries.Count == 0 || !IsRecording)
            {
                return;
            }
            RecorderEntry entry = new RecorderEntry(dialogResult);

            // Moves the last action after the new dialog entry: entries [A, B] become [A, dialog,
            // B], so in the script the dialog call comes before B.
            var rem = _entries[_entries.Count - 1];
            _entries.RemoveAt(_entries.Count - 1);
            _entries.Add(entry);
            _entries.Add(rem);
        }

        public void AddEntry(string containerName, IEnumerable<string> parentsNames, string componentName, string action,
                             object[] args)
        {
            // Skips the action when not recording, or when a container list was given and
            // containerName is not in it.
            if (!IsRecording || (_containers.Any() && !_containers.Contains(containerName)))
            {
                return;
            }

            _entries.Add(new RecorderEntry(containerName, parentsNames, componentName, action, args));
        }

        public void Reset()
        {
            _entries.Clear();
        }

        public void Stop()
        {
            IsRecording = false;
        }

        private string ConvertObjectToPythonStr(object obj)
        {
            if (obj == null)
            {
                return "None";
            }

            var t = obj.GetType();
            // Strings are tested before IEnumerable because a string is also enumerable and would
            // otherwise be written as a list of characters.
            if (t == typeof(string))
            {
                // The string is wrapped in quotes; embedded backslashes and quotes are escaped.
                return "\"" + obj.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
            else if (obj is System.Collections.IEnumerable)
            {
                // Any other sequence becomes a Python list, with each item converted recursively:
                // new object[] { 1, "a", null } gives [1, "a", None].
                var enumerable = (System.Collections.IEnumerable)obj;
                string ret = "";
                bool isFirst = true;
                foreach (var o in enumerable)
                {
                    if (!isFirst)
                    {
                        ret += ", ";
                    }
                    isFirst = false;
                    ret += ConvertObjectToPythonStr(o);
                }
                return "[" + ret + "]";
            }
            else if (t.IsEnum)
            {
                // Type.ToString gives the full type name, so the value Red of enum N.Color is
                // written as N.Color.Red.
                return "" + t + "." + obj;
            }

            else
            {
                // Other values use ToString, so a bool true is written as True.
                return "" + obj;
            }
        }

        public string DumpPythonConsole()
        {
            // Separates the lines with an HTML break so the script can be shown in a page.
            return DumpPython("<br/>");
        }

        public string DumpPython(string newLineChar = null)
        {
            // A null or empty separator falls back to the platform newline.
            if (string.IsNullOrEmpty(newLineChar))
            {
                newLineChar = Environment.NewLine;
            }

            // With nothing recorded, the result is an empty string rather than an empty function.
            if (!_entries.Any())
            {
                return "";
            }

            // Every step goes into one function body, indented four spaces; the final line starts
            // that function on a new thread.
            string ret = "def __xxx__():" + newLineChar;
            string temp = "";

            foreach (RecorderEntry entry in _entries)
            {
                ret += "    ";
                if (entry.Type == RecorderEntry.TypeEntry.DIALOG_ACTION)
                {
                    string str;
                    if (!string.IsNullOrEmpty(entry.DialogResult))
                    {
                        str = ConvertObjectToPythonStr(entry.DialogResult);
                    }
                    else
                    {
                        // An empty or null dialog result is written as None.
                        str = "None";
                    }
                    ret += "ExtAPI.UserInterface.UIRenderer.DontShowNextDialog(" + str + ")";
                }
                else if (entry.Type == RecorderEntry.TypeEntry.ADD_USE_VARIABLE)
                {
                    if (entry.Variable != null)
                    {
                        // Writes name = dict(k = v,...); the trailing comma after the last pair is
                        // valid Python.
                        ret += entry.VariableName + " = dict(";
                        foreach (KeyValuePair<string, object> kv in entry.Variable)
                        {
                            ret += kv.Key + " = " + ConvertObjectToPythonStr(kv.Value) + ",";
                        }
                        ret += ")";
                    }
                    else
                    {
                        ret += entry.VariableName + " = None";
                    }
                    // Remembers the variable name so that the next component action passes it as
                    // its last argument.
                    temp = entry.VariableName;
                }
                else
                {
                    ret += "ExtAPI.UserInterface.UIRenderer.GetContainer(\"" + entry.ContainerName +
                           "\").CurrentPanel";
                    bool isFirst = true;
                    // The first parent name is not written: the chain starts at the container's
                    // CurrentPanel, and each later parent adds a GetComponent step. For container
                    // C, parents [p, q], component b, action Click and args [1], the line is
                    // GetContainer("C").CurrentPanel.GetComponent("q").GetComponent("b").Click(1).
                    foreach (var parentName in entry.ParentsNames)
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            ret += ".GetComponent(\"" + parentName + "\")";
                        }
                    }

                    ret += ".GetComponent(\"" + entry.ComponentName + "\")";

                    string arg = "";
                    for (int i = 0; i < entry.Args.Count(); i++)
                    {
                        var o = entry.Args[i];
                        if (i > 0)
                        {
                            arg += ", ";
                        }
                        arg += ConvertObjectToPythonStr(o);
                    }

                    // A pending variable name is appended after the recorded args, with a comma if
                    // there are any, and then cleared, so only the first component action after
                    // the variable receives it.
                    if (!string.IsNullOrEmpty(temp))
                    {
                        if (entry.Args.Any())
                        {
                            arg += ", ";
                        }
                        arg += temp;
                        temp = "";
                    }

                    ret += "." + entry.Action + "(" + arg + ")";
                }
                ret += newLineChar;
            }

            // No separator follows this final line.
            ret += "System.Threading.Thread(System.Threading.ThreadStart(__xxx__)).Start()";

            return ret;
        }

        /// <summary>
        /// Unlike AddEntry, this adds the entry even when not recording, and it ignores the
        /// container filter.
        /// </summary>
        public void AddEntryAddThenUseVariable(string variableName, IDictionary<string, object> variable)
        {
            _entries.Add(new RecorderEntry(variableName, variable));
        }
    }
}
