/*
 * Checks the spreadsheet driver's workbook and range classes against workbook files written as
 * plain text lines. Open writes the lines to a unique temporary .xlsx, builds an Application with
 * two error checks on and initializes an ExcelWorkbook on Sheet1. Range resolves an address or
 * range name through that application and wraps it in an ExcelRange. Tests cover named-range
 * filtering, HTML rendering, recalculation, error codes, protection, macros and sheets, and
 * ExcelHelper's state when no application can be reached.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.MSExcel.ExcelDriver;
using Melmedex.MSExcel.Generic;
using Melviren.MSExcel.ExcelDriver;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Melmedex.Tests.P057
{
    /// <summary>
    /// The driver's workbook and range rules, on the spreadsheet stand-in. This machine has no COM,
    /// so the application is handed to the workbook as ExcelHelper.Open hands over the one it
    /// reaches; the application's error checks are on, as the helper sets them when it connects.
    /// </summary>
    public class DriverTests
    {
        private static ExcelWorkbook Open(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "driver-" + Guid.NewGuid().ToString("N") + ".xlsx");
            File.WriteAllLines(path, lines);
            var application = new Application();
            application.ErrorCheckingOptions.EvaluateToError = true;
            application.ErrorCheckingOptions.EmptyCellReferences = true;
            var workbook = new ExcelWorkbook();
            workbook.Initialize(path, "Sheet1", application);
            return workbook;
        }

        private static ExcelRange Range(ExcelWorkbook workbook, string reference)
        {
            var range = new ExcelRange();
            // Type.Missing leaves the second cell argument out, so reference may be an address or
            // a workbook name such as Length.
            range.Initialize(workbook.Workbook.Application.Range[reference, Type.Missing]);
            return range;
        }

        [Fact]
        public void ListsTheNamedRangesWithWhatTheFilterFoundForEach()
        {
            ExcelWorkbook workbook = Open("sheet Sheet1", "B1 2", "C1 m", "A3 1", "B3 2", "C3 3",
                "name P_Length Sheet1!$B$1:$C$1", "name P_Empty Sheet1!$E$5", "name P_Block Sheet1!$A$1:$C$3",
                "name P_Lost #REF!", "name Other Sheet1!$B$1");

            // With false as the last argument every name is listed with its filter state; the call
            // below with true keeps only the ones that passed.
            var all = workbook.GetNamedRanges("P_", true, 4, false).ToDictionary(n => n.Name);

            Assert.Equal(FilterState.Passed, all["P_Length"].State);
            // The address comes back without $ signs and with its sheet.
            Assert.Equal("Sheet1!B1:C1", all["P_Length"].Address);
            Assert.Equal(FilterState.EmptyCell, all["P_Empty"].State);
            // Limited to its filled cells the block keeps 5 cells, over the limit of 4.
            Assert.Equal(FilterState.TooManyCells, all["P_Block"].State);
            Assert.Equal(FilterState.InvalidAddress, all["P_Lost"].State);
            // Other points at a real cell but lacks the P_ prefix.
            Assert.Equal(FilterState.InvalidKey, all["Other"].State);
            Assert.Equal(new[] { "P_Length" }, workbook.GetNamedRanges("P_", true, 4, true).Select(n => n.Name));
        }

        [Fact]
        public void AFilledRangeOfSeveralAreasStaysOnItsOwnSheet()
        {
            ExcelWorkbook workbook = Open("sheet Sheet1", "A1 5", "sheet Sheet2", "A1 1", "C1 3",
                "name P_Pair Sheet2!$A$1:$A$4,Sheet2!$C$1:$C$4");

            // With no cell limit and filled cells only, each four-cell column shrinks to its one
            // filled cell, and both stay on Sheet2 although Sheet1 also has an A1.
            Assert.Equal("Sheet2!A1,C1", workbook.GetNamedRanges("P_", true, null, true).Single().Address);
        }

        [Fact]
        public void RendersASingleCellAndATransposedRowAsHtml()
        {
            ExcelWorkbook workbook = Open("sheet Sheet1", "A1 1", "B1 2");

            Assert.Contains(">1</td>", Range(workbook, "A1").RenderAsHTML("r", false));
            // Transposed, the row renders with each cell carrying its address as id.
            Assert.Contains("id=\"B1\">2</td>", Range(workbook, "A1:B1").RenderAsHTML("r", true));
        }

        [Fact]
        public void WritesAnInputAndReadsTheRecalculatedOutput()
        {
            ExcelWorkbook workbook = Open("sheet Sheet1", "B1 2", "B2 =B1*3", "name Length Sheet1!$B$1", "name Triple Sheet1!$B$2");

            // Writing 4.5 to Length recalculates Triple as 4.5 × 3 = 13.5 and marks the workbook
            // unsaved.
            Range(workbook, "Length").Values = 4.5;

            Assert.Equal("13.5", Range(workbook, "Triple").Value);
            Assert.False(workbook.Saved);
        }

        [Fact]
        public void TellsAFormulaErrorFromAReferenceToAnEmptyCell()
        {
            ExcelWorkbook workbook = Open("sheet Sheet1", "A1 =1/0", "A2 =Z9*2", "A3 =B3+1", "B3 1");

            // 1/0 is a formula error, Z9 is empty, and B3 holds 1; both error codes depend on the
            // options Open switches on.
            Assert.Equal(enumExcelRangeErrorCode.eEvaluateToError, Range(workbook, "A1").ErrorCode);
            Assert.Equal(enumExcelRangeErrorCode.eEmptyCellReferences, Range(workbook, "A2").ErrorCode);
            Assert.Equal(enumExcelRangeErrorCode.eNoError, Range(workbook, "A3").ErrorCode);
        }

        [Fact]
        public void WritingToAProtectedSheetNamesTheSheetAndTheRange()
        {
            ExcelWorkbook workbook = Open("sheet Sheet1", "protect", "B1 2");

            var e = Assert.Throws<AccessIsPasswordProtectedException>(() => Range(workbook, "B1").Values = 3.0);

            Assert.Equal("Sheet1", e.WorkSheetName);
            Assert.Equal("Sheet1!B1", e.RangeAddress);
            // The refused write leaves B1 at 2.
            Assert.Equal("2", Range(workbook, "B1").Value);
        }

        [Fact]
        public void ListsTheMacrosOfEachModule()
        {
            ExcelWorkbook workbook = Open("sheet Sheet1", "module Module1", "Sub Scale()", "B1 = A1*2", "End Sub",
                "", "Sub Reset()", "B1 = 0", "End Sub", "end module");

            // Names are qualified by their module and come in declaration order.
            Assert.Equal(new[] { "Module1.Scale", "Module1.Reset" }, workbook.GetMacroNames());
        }

        [Fact]
        public void AWorkbookWithoutSheetsIsRefusedAndAMissingSheetIsAdded()
        {
            string path = Path.Combine(Path.GetTempPath(), "driver-" + Guid.NewGuid().ToString("N") + ".xlsx");
            File.WriteAllLines(path, new[] { "# no sheet" });
            // A file with no sheet line is refused at Initialize.
            Assert.Throws<WorkbookHasNoWorksheetDefinedException>(() => new ExcelWorkbook().Initialize(path, "Sheet1", new Application()));

            ExcelWorkbook workbook = Open("sheet Sheet1", "B1 2");
            // Activating a name that does not exist adds the sheet and makes it active.
            workbook.ActivateSheet("Results");
            Assert.Equal("Results", workbook.ActiveSheetName);
        }

        [Fact]
        public void WithoutTheApplicationInstalledNothingOpens()
        {
            using (var helper = new ExcelHelper())
            {
                // With no application reachable the helper returns Guid.Empty, stays not connected
                // and has no active workbook; using disposes it.
                Assert.Equal(Guid.Empty, helper.OpenReadWrite(Path.Combine(Path.GetTempPath(), "any.xlsx")));
                Assert.Equal(enumExcelConnectionState.eNotConnected, helper.ConnectionState);
                Assert.Null(helper.ActiveWorkbook);
            }
        }
    }
}
