// Stand-in of the spreadsheet application's macro project interop (see README): a workbook's
// macro modules. A macro is "Sub Name()" ... "End Sub"; each line of its body sets a cell,
// "<cell or name> = <formula>", and running it writes the formula's value there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

namespace Microsoft.Vbe.Interop
{
    public enum vbext_ProcKind { vbext_pk_Proc = 0 }

    public class VBProject
    {
        public VBComponents VBComponents { get; } = new VBComponents();

        /// <summary>Runs "Module.Name" or "Name"; false when there is no such macro.</summary>
        internal bool RunMacro(Workbook workbook, string name)
        {
            foreach (VBComponent component in VBComponents)
            {
                string proc = name.StartsWith(component.Name + ".", StringComparison.OrdinalIgnoreCase) ? name.Substring(component.Name.Length + 1) : name;
                var body = component.CodeModule.Body(proc);
                if (body == null)
                {
                    continue;
                }
                var sheet = workbook.Application.ActiveSheetOrFail();
                foreach (string statement in body.Where(l => l.Length > 0 && !l.StartsWith("'")))
                {
                    int eq = statement.IndexOf('=');
                    if (eq < 0)
                    {
                        throw new System.Runtime.InteropServices.COMException("Syntax error in macro " + name + ": " + statement, unchecked((int)0x800A03EC));
                    }
                    var target = (Range)sheet.GetRange(statement.Substring(0, eq).Trim(), null);
                    object value = Formulas.Evaluate(sheet, statement.Substring(eq + 1).Trim(), out _);
                    target.set_Value(null, value);
                }
                return true;
            }
            return false;
        }
    }

    public class VBComponents : IEnumerable
    {
        private readonly List<VBComponent> _components = new List<VBComponent>();

        internal VBComponent Add(string name)
        {
            var component = new VBComponent(name);
            _components.Add(component);
            return component;
        }

        public IEnumerator GetEnumerator() => _components.GetEnumerator();
    }

    public class VBComponent
    {
        internal VBComponent(string name)
        {
            Name = name;
            CodeModule = new CodeModule(name);
        }

        public string Name { get; }
        public CodeModule CodeModule { get; }
    }

    public class CodeModule
    {
        private static readonly Regex SubLine = new Regex(@"^(?:Public\s+|Private\s+)?Sub\s+(\w+)\s*\(", RegexOptions.IgnoreCase);

        internal CodeModule(string name)
        {
            Name = name;
        }

        internal List<string> Lines { get; } = new List<string>();

        public string Name { get; }
        public int CountOfLines => Lines.Count;

        /// <summary>The macro a 1-based line belongs to ("Sub" to "End Sub"), or null.</summary>
        public string get_ProcOfLine(int Line, out vbext_ProcKind ProcKind)
        {
            // ProcKind is always vbext_pk_Proc here and only "Sub" lines open a procedure, whereas
            // the VBA editor also recognizes Function and Property procedures.
            ProcKind = vbext_ProcKind.vbext_pk_Proc;
            string current = null;
            for (int i = 0; i < Lines.Count && i < Line; i++)
            {
                var m = SubLine.Match(Lines[i]);
                if (m.Success)
                {
                    current = m.Groups[1].Value;
                }
                else if (i < Line - 1 && Lines[i].StartsWith("End Sub", StringComparison.OrdinalIgnoreCase))
                {
                    current = null;
                }
            }
            return current;
        }

        public int get_ProcCountLines(string ProcName, vbext_ProcKind ProcKind)
        {
            var body = Body(ProcName);
            return body == null ? 0 : body.Count + 2;
        }

        internal List<string> Body(string procName)
        {
            int start = Lines.FindIndex(l => SubLine.Match(l) is Match m && m.Success && string.Equals(m.Groups[1].Value, procName, StringComparison.OrdinalIgnoreCase));
            if (start < 0)
            {
                return null;
            }
            int end = Lines.FindIndex(start, l => l.StartsWith("End Sub", StringComparison.OrdinalIgnoreCase));
            return Lines.Skip(start + 1).Take((end < 0 ? Lines.Count : end) - start - 1).ToList();
        }
    }
}
