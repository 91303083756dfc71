/*
 * Builds a factory-test report from the project's Excel template and checks what lands in it. The
 * test first edits the template on disk and fills row 0 of the window's test table with five
 * points over a 0 to 100 range. It saves the data with ReportSaveReport and only then calls
 * FactoryTest.generateReport, whose output path is read back from the row. Cells in the report are
 * found by their label text through Find and Right. Finally the table is emptied, and
 * LoadTestReport must restore the row and its report path from the data file.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using FenvoVel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace QuanoDex.Tests
{
    public class FactoryReportTests
    {
        [Fact]
        public void GeneratedReportCarriesTheTemplateFieldsAndTheTestRow()
        {
            using (Bench bench = new Bench(0))
            {
                // The 最大误差 label merged over two rows is one column wide.
                string template = bench.ProjectPath + "report_template.xlsx";
                XSSFWorkbook book;
                // Backslash separators become forward slashes, which .NET accepts as separators on
                // Windows as well as elsewhere.
                using (FileStream file = File.OpenRead(template.Replace('\\', '/')))
                    book = new XSSFWorkbook(file);
                ISheet first = book.GetSheetAt(0);
                // Both ends of the merge come from the same label cell: its row and the row below,
                // in column 0 only.
                first.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(Find(first, "最大误差").RowIndex, Find(first, "最大误差").RowIndex + 1, 0, 0));
                // The edited workbook overwrites the template, so generateReport below reads the
                // merged version.
                using (FileStream file = File.Create(template.Replace('\\', '/')))
                    book.Write(file);

                bench.Open();
                PubData.deviceNum = 1;
                bench.Call("TestDataTableInit");
                DataTable table = (DataTable)MainWindowTests.Field(bench.Window, "mTestDataTable");
                DataRow row = table.Rows[0];
                row["t_select"] = true;
                row["deviceSN"] = "SN001";
                row["testLRV"] = "0";
                row["testURV"] = "100";
                // k from 1 to 5 gives pressures 0, 25, 50, 75 and 100, and currents 4, 8, 12, 16
                // and 20. Up readings are 0.008 above and down readings 0.004 below, all written
                // as three-decimal text.
                for (int k = 1; k <= 5; k++)
                {
                    row["P" + k] = ((k - 1) * 25).ToString();
                    row["A" + k] = (4 + (k - 1) * 4).ToString("F3");
                    row["U_A" + k] = (4 + (k - 1) * 4 + 0.008).ToString("F3");
                    row["D_A" + k] = (4 + (k - 1) * 4 - 0.004).ToString("F3");
                    row["err" + k] = "0.008";
                    row["diff" + k] = "0.012";
                }
                row["maxErr"] = "0.008";
                row["maxDiff"] = "0.012";
                bench.Call("ReportSaveReport", bench.ProjectPath);

                FactoryTest factory = (FactoryTest)MainWindowTests.Field(bench.Window, "mObjFactory");
                // generateReport returns a bool; the report's own path is then found in the row's
                // report column.
                Assert.True((bool)Invoke(factory, "generateReport", template));

                string reportPath = (string)row["report"], report = reportPath.Replace('\\', '/');
                Assert.EndsWith("-Report/SN001.xlsx", report);
                ISheet sheet;
                using (FileStream file = File.OpenRead(report))
                    sheet = new XSSFWorkbook(file).GetSheetAt(0);
                Assert.Equal("PT-420", Right(sheet, "产品型号："));
                Assert.Equal("SN001", Right(sheet, "产品编号"));
                // The range text joins testLRV and testURV as 0~100 with the unit KPa.
                Assert.Equal("0~100KPa", Right(sheet, "工作量程"));
                Assert.Equal("0.008", Right(sheet, "最大误差"));
                Assert.Equal("0.012", Right(sheet, "最大回差"));
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Right(sheet, "检测日期"));
                // The five points, two rows below 检测值: pressure, current, up, down, error,
                // hysteresis, error over the 16 mA span.
                IRow last = sheet.GetRow(Find(sheet, "检测值").RowIndex + 6);
                // The last value is 0.008 / 16 = 0.0005; all seven values are compared to 4
                // decimal places.
                double[] expected = { 100, 20, 20.008, 19.996, 0.008, 0.012, 0.0005 };
                for (int i = 0; i < expected.Length; i++)
                    Assert.Equal(expected[i], last.GetCell(i).NumericCellValue, 4);

                // Loading the data file back fills the grid, with the report beside the row.
                string dataFile = (string)typeof(FactoryTest).GetField("mTestReportPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(factory);
                // With the rows cleared, the serial number and report path asserted below can only
                // come from the data file.
                table.Rows.Clear();
                Invoke(factory, "LoadTestReport", dataFile);
                Assert.Equal("SN001", table.Rows[0]["deviceSN"]);
                Assert.Equal(reportPath, table.Rows[0]["report"]);
            }
        }

        static object Invoke(object target, string method, params object[] args)
        {
            // Finds only non-public instance methods of the target's runtime type. An overloaded
            // name throws AmbiguousMatchException, and an unknown one throws
            // NullReferenceException.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        static ICell Find(ISheet sheet, string label)
        {
            // Rows run up to LastRowNum inclusive, and a missing row is skipped through the empty
            // list. The first string cell containing the label, in row then cell order, wins, so a
            // label inside a longer text also matches.
            for (int r = 0; r <= sheet.LastRowNum; r++)
                foreach (ICell cell in sheet.GetRow(r)?.Cells ?? new System.Collections.Generic.List<ICell>())
                    if (cell.CellType == CellType.String && cell.StringCellValue.Contains(label))
                        return cell;
            // When no cell matches, the exception carries the label as its message.
            throw new InvalidOperationException(label);
        }

        static string Right(ISheet sheet, string label)
        {
            ICell cell = Find(sheet, label);
            // The value is the cell directly right of the label, in the same row.
            ICell value = sheet.GetRow(cell.RowIndex).GetCell(cell.ColumnIndex + 1);
            // Numeric cells come back through double.ToString, so 0.008 stored as a number
            // compares equal to the text "0.008".
            return value.CellType == CellType.Numeric ? value.NumericCellValue.ToString() : value.StringCellValue;
        }
    }
}
