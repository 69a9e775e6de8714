// Stand-in of the spreadsheet application's COM interop assembly (see README): workbooks, read
// from and written to a plain text workbook file:
//   sheet <name>            starts a sheet; "protect" on its own line protects the current sheet
//   <cell> <content>        a cell of the current sheet: "=..." is a formula, a number or else text
//   name <name> <ref>       a defined name, e.g. "name Length Sheet1!$A$1"
//   module <name>           a macro module: its source lines follow up to "end module"
// Lines starting with '#' are comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Workbook> _workbooks = new List<Workbook>();

        internal Workbooks(Application application)
        {
            _application = application;
        }

        public Workbook Open(string Filename)
        {
            string path = Path.GetFullPath(Filename);
            var open = _workbooks.FirstOrDefault(w => w.FullName == path);
            if (open == null)
            {
                if (!File.Exists(path))
                {
                    throw new COMException("'" + path + "' could not be found.", unchecked((int)0x800A03EC));
                }
                open = Workbook.Read(_application, path);
                _workbooks.Add(open);
                _application.RecentFiles.Add(path);
            }
            _application.RaiseActivate(open);
            return open;
        }

        /// <summary>Closes every workbook without saving.</summary>
        public void Close()
        {
            // Unlike the application, which asks whether to save each changed workbook, this never
            // prompts.
            foreach (var wb in _workbooks.ToList())
            {
                wb.Close(false);
            }
        }

        internal void Remove(Workbook wb)
        {
            _workbooks.Remove(wb);
            if (_application.ActiveWorkbook == wb)
            {
                _application.ActiveWorkbook = _workbooks.LastOrDefault();
            }
        }

        public IEnumerator GetEnumerator() => _workbooks.ToList().GetEnumerator();
    }

    [Guid("000208DA-0000-0000-C000-000000000046")]
    public class Workbook
    {
        internal Workbook(Application application, string fullName)
        {
            Application = application;
            FullName = fullName;
            Worksheets = new Sheets(this);
            Names = new Names(this);
            VBProject = new Microsoft.Vbe.Interop.VBProject();
        }

        public Application Application { get; }
        public string FullName { get; private set; }
        public string Name => Path.GetFileName(FullName);
        public Sheets Worksheets { get; }
        public Names Names { get; }
        public Microsoft.Vbe.Interop.VBProject VBProject { get; }
        public bool Saved { get; set; } = true;
        public bool ReadOnly { get; private set; }
        public bool HasPassword { get; set; }
        internal _Worksheet ActiveSheet { get; set; }

        public event WorkbookEvents_SheetActivateEventHandler SheetActivate;
        public event WorkbookEvents_SheetChangeEventHandler SheetChange;
        public event WorkbookEvents_SheetCalculateEventHandler SheetCalculate;
        public event WorkbookEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
        public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;

        public void Activate()
        {
            Application.RaiseActivate(this);
        }

        /// <summary>Runs the named auto macro (Auto_Close, Auto_Activate) where the workbook has it.</summary>
        public void RunAutoMacros(XlRunAutoMacro Which)
        {
            // Every value other than xlAutoClose runs Auto_Activate in this stub, so xlAutoOpen
            // and xlAutoDeactivate do not run Auto_Open or Auto_Deactivate as the application
            // does.
            string name = Which == XlRunAutoMacro.xlAutoClose ? "Auto_Close" : "Auto_Activate";
            VBProject.RunMacro(this, name);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            bool cancel = false;
            BeforeClose?.Invoke(ref cancel);
            if (cancel || Application.RaiseBeforeClose(this))
            {
                return;
            }
            // A missing SaveChanges closes without saving and without the prompt the application
            // shows for a changed workbook; Filename and RouteWorkbook are ignored in this stub.
            if (SaveChanges is bool save && save)
            {
                Save();
            }
            Application.Workbooks.Remove(this);
        }

        public void Save()
        {
            if (ReadOnly)
            {
                throw new COMException("'" + Name + "' is read-only.", unchecked((int)0x800A03EC));
            }
            Write(FullName);
            Saved = true;
        }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            // Only Filename and FileFormat are used: Password, WriteResPassword, AccessMode and
            // the other arguments are ignored, xlCSV writes the active sheet's values, and any
            // other format writes the text workbook format.
            string path = Path.GetFullPath(Convert.ToString(Filename));
            if (FileFormat is XlFileFormat format && format == XlFileFormat.xlCSV)
            {
                File.WriteAllText(path, ActiveSheet.ToCsv());
            }
            else
            {
                Write(path);
            }
            FullName = path;
            ReadOnly = false;
            Saved = true;
        }

        internal void Changed(_Worksheet sheet, Range target)
        {
            Saved = false;
            SheetChange?.Invoke(sheet, target);
            Application.RaiseSheetChange(sheet, target);
            SheetCalculate?.Invoke(sheet);
        }

        internal void SheetActivated(_Worksheet sheet)
        {
            ActiveSheet = sheet;
            SheetActivate?.Invoke(sheet);
        }

        internal static Workbook Read(Application application, string path)
        {
            var wb = new Workbook(application, path);
            wb.ReadOnly = (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
            _Worksheet sheet = null;
            Microsoft.Vbe.Interop.VBComponent module = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (module != null)
                {
                    if (line == "end module")
                    {
                        module = null;
                    }
                    else
                    {
                        module.CodeModule.Lines.Add(line);
                    }
                    continue;
                }
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
                switch (parts[0])
                {
                    case "sheet":
                        sheet = wb.Worksheets.AddSheet(rest);
                        break;
                    case "protect":
                        sheet.ProtectContents = true;
                        break;
                    case "name":
                        string[] nameParts = rest.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        wb.Names.Add(nameParts[0], "=" + nameParts[1]);
                        break;
                    case "module":
                        module = wb.VBProject.VBComponents.Add(rest);
                        break;
                    default:
                        sheet.SetContent(CellRange.ParseCell(parts[0]), rest);
                        break;
                }
            }
            wb.ActiveSheet = wb.Worksheets.Count > 0 ? wb.Worksheets.Item[1] : null;
            return wb;
        }

        private void Write(string path)
        {
            var sb = new StringBuilder();
            foreach (_Worksheet sheet in Worksheets)
            {
                sb.AppendLine("sheet " + sheet.Name);
                if (sheet.ProtectContents)
                {
                    sb.AppendLine("protect");
                }
                foreach (var cell in sheet.Contents)
                {
                    sb.AppendLine(CellRange.CellName(cell.Key.Item1, cell.Key.Item2) + " " + cell.Value);
                }
            }
            foreach (Name nm in Names)
            {
                sb.AppendLine("name " + nm.Name + " " + nm.RefersTo.Substring(1));
            }
            foreach (Microsoft.Vbe.Interop.VBComponent component in VBProject.VBComponents)
            {
                sb.AppendLine("module " + component.Name);
                foreach (string line in component.CodeModule.Lines)
                {
                    sb.AppendLine(line);
                }
                sb.AppendLine("end module");
            }
            File.WriteAllText(path, sb.ToString());
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook _workbook;
        private readonly List<_Worksheet> _sheets = new List<_Worksheet>();

        internal Sheets(Workbook workbook)
        {
            _workbook = workbook;
            Item = new SheetIndexer(this);
        }

        public int Count => _sheets.Count;

        /// <summary>The indexed Item property: Item[1-based index or sheet name].</summary>
        public SheetIndexer Item { get; }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public _Worksheet this[object Index] => Item[Index];

        public _Worksheet Add()
        {
            int n = _sheets.Count + 1;
            while (_sheets.Any(s => s.Name == "Sheet" + n))
            {
                n++;
            }
            // The new sheet goes after the last sheet, whereas the application inserts it before
            // the active sheet.
            var sheet = AddSheet("Sheet" + n);
            _workbook.Saved = false;
            sheet.Activate();
            return sheet;
        }

        internal _Worksheet AddSheet(string name)
        {
            var sheet = new Worksheet(_workbook, name);
            _sheets.Add(sheet);
            return sheet;
        }

        internal void Remove(_Worksheet sheet)
        {
            _sheets.Remove(sheet);
            _workbook.Saved = false;
            if (_workbook.ActiveSheet == sheet)
            {
                _workbook.ActiveSheet = _sheets.FirstOrDefault();
            }
        }

        internal _Worksheet Find(object index)
        {
            _Worksheet sheet = index is string name
                ? _sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                : (Convert.ToInt32(index, CultureInfo.InvariantCulture) is int i && i >= 1 && i <= _sheets.Count ? _sheets[i - 1] : null);
            if (sheet == null)
            {
                throw new COMException("Subscript out of range.", unchecked((int)0x8002000B));
            }
            return sheet;
        }

        public IEnumerator GetEnumerator() => _sheets.ToList().GetEnumerator();

        public class SheetIndexer
        {
            private readonly Sheets _sheets;

            internal SheetIndexer(Sheets sheets)
            {
                _sheets = sheets;
            }

            public _Worksheet this[object Index] => _sheets.Find(Index);
        }
    }

    public interface Name
    {
        string Name { get; }

        /// <summary>The reference as written, with its leading '=' (e.g. "=Sheet1!$A$1").</summary>
        string RefersTo { get; set; }

        /// <summary>The range referred to; a reference that is not a range throws, as the application does.</summary>
        Range RefersToRange { get; }
    }

    internal class DefinedName : Name
    {
        private readonly Workbook _workbook;

        internal DefinedName(Workbook workbook, string name, string refersTo)
        {
            _workbook = workbook;
            Name = name;
            RefersTo = refersTo;
        }

        public string Name { get; }

        public string RefersTo { get; set; }

        public Range RefersToRange => CellRange.Resolve(_workbook, null, RefersTo.TrimStart('='));
    }

    public class Names : IEnumerable
    {
        private readonly Workbook _workbook;
        private readonly List<Name> _names = new List<Name>();

        internal Names(Workbook workbook)
        {
            _workbook = workbook;
        }

        public Name Add(string Name, object RefersTo)
        {
            _names.RemoveAll(n => string.Equals(n.Name, Name, StringComparison.OrdinalIgnoreCase));
            Name nm = new DefinedName(_workbook, Name, Convert.ToString(RefersTo));
            _names.Add(nm);
            return nm;
        }

        internal Name Find(string name) => _names.FirstOrDefault(n => string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator GetEnumerator() => _names.ToList().GetEnumerator();
    }
}
