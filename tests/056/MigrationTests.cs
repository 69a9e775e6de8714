/*
 * Runs the spreadsheet add-in's OriginalFilePath migration handler, taken from the session's
 * migration manager, over saved-object trees built in memory. Saved implements the storage reader
 * and writer with a name, string values and child objects, enough for the handler to read and
 * rewrite values. Container wraps one MSExcelFile object with the given member-data in a container
 * of the given type. The test checks that member-data is rewritten inside a spreadsheet Analysis
 * container and left as it was in another type.
 */
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using Xunit;

namespace Melmedex.Tests.P056
{
    public class MigrationTests
    {
        /// <summary>A saved object as the migration walks it: named string values and objects inside.</summary>
        private sealed class Saved : IStorageObjectWriter
        {
            public Saved(string name, params Saved[] objects) { Name = name; Objects = objects; }
            public string Name { get; private set; }
            public string SubName { get { return Name; } }
            public IEnumerable<IStorageObjectWriter> Objects { get; private set; }
            IEnumerable<IStorageObjectReader> IStorageObjectReader.Objects { get { return Objects; } }
            public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();
            /// <summary>
            /// ReadString throws KeyNotFoundException for a missing name; TryReadString reports it
            /// with a false flag and a null value.
            /// </summary>
            public string ReadString(string name) { return Values[name]; }
            public MethodResult<string> TryReadString(string name) { string v; return new MethodResult<string>(Values.TryGetValue(name, out v), v); }
            public void WriteString(string name, string value) { Values[name] = value; }
            /// <summary>
            /// Creating or deleting sub-objects throws, so the test passes only while the handler
            /// rewrites values on existing objects.
            /// </summary>
            public IStorageObjectWriter CreateSubObject(string name, string subName) { throw new System.NotSupportedException(); }
            public IStorageObjectWriter CreateSubObject(string name) { throw new System.NotSupportedException(); }
            public void DeleteSubObject(string name, string subName) { throw new System.NotSupportedException(); }
        }

        private static Saved Container(string type, string memberData)
        {
            var file = new Saved("Object");
            file.Values["class-type"] = "MSExcelFile";
            file.Values["member-data"] = memberData;
            var container = new Saved("Container", file);
            container.Values["container-type"] = type;
            return container;
        }

        [Fact]
        public void OldProjectsGetTheWorkbookPathWithoutTheFunctionAroundIt()
        {
            var c = new SpreadsheetComponent();
            var handler = (MigrationHandlerBase)c.Runner.Session.MigrationManager.Handlers["Melmedex.MSExcel.Core.Addin:Fix OriginalFilePath property"];
            // Member-data in its saved form, with the path wrapped in a function call and the
            // inner quotes escaped as &quot;.
            const string old = "OriginalFilePath=\"GetAbsoluteUserPathName(&quot;5_files/dp0/SYS/x.xls&quot;)\" FileName=\"x.xls\"";
            Saved spreadsheet = Container("Melmedex.MSExcel.Core.Addin:Analysis", old), other = Container("Other:Analysis", old);

            // A Containers node with no container type returns true; the spreadsheet container
            // returns false.
            Assert.True(handler.Visit(new Saved("Containers"), new XmlStorageVisitorContext(null)));
            Assert.False(handler.Visit(spreadsheet, new XmlStorageVisitorContext(null)));
            // Result ignored; only its untouched member-data is checked below.
            handler.Visit(other, new XmlStorageVisitorContext(null));

            IDictionary<string, string> members = ProjectPersistDataHelper.GetDataObjectMembers(First(spreadsheet));
            Assert.Equal("5_files/dp0/SYS/x.xls", members["OriginalFilePath"]);
            Assert.Equal("x.xls", members["FileName"]);
            Assert.Equal(old, First(other).Values["member-data"]);
        }

        private static Saved First(Saved container)
        {
            // Returns the first child, or null when the container has none.
            foreach (Saved s in container.Objects) return s;
            return null;
        }
    }
}
