/*
 * Runs a full factory test on two simulated channels and checks the verdicts and the Excel data
 * file. Scanning marks both rows online. The steps of the Start handler are then called directly,
 * and the test polls mRunningData until curState returns to 0. Row 0 must end OK and row 1 NG, and
 * row 1 of the saved sheet must hold the first channel's result.
 */
using System.Data;
using System.IO;
using DevExpress.XtraBars.Navigation;
using FenvoVel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace QuanoDex.Tests
{
    public class FactoryRunTests
    {
        [Fact]
        public void FactoryRunMarksCalibratedChannelsOkAndWritesTheDataFile()
        {
            using (Bench bench = new Bench(2, calibrated: 1))
            {
                // The check counts, intervals and delays are all set to 1 or 2 before the window
                // opens.
                PubData.Check.presCheckNum = 1; PubData.Check.presInterval = 1; PubData.Check.senPressDelay = 1;
                PubData.Check.presAdcCollectDelay = 2; PubData.Check.presAdcCollectInterval = 1; PubData.Check.presAdcCollectNum = 2;
                PubData.Check.currentInterval = 1; PubData.Check.currentCheckNum = 2;

                bench.Open().Show();
                ((TabPane)MainWindowTests.Field(bench.Window, "tabPane1")).SelectedPageIndex = 1;
                bench.Call("barBtnScan_ItemClick", null, null);
                DataTable table = (DataTable)MainWindowTests.Field(bench.Window, "mTestDataTable");
                // The condition never holds, so Until simply waits out its limit of 1.
                bench.Until(() => false, 1);
                Assert.Equal(new object[] { "在线", "在线" }, new[] { table.Rows[0]["t_status"], table.Rows[1]["t_status"] });

                // The Start handler after its licence check.
                FactoryTest factory = (FactoryTest)MainWindowTests.Field(bench.Window, "mObjFactory");
                PubData.deviceNum = table.Rows.Count;
                factory.SaveConfigData(bench.ProjectPath);
                bench.Call("TestDataTableUpdate");
                Assert.True((bool)bench.Call("FactoryTestStart"));

                // A local function, so each poll reads the field afresh.
                PubData.RunningData running() => (PubData.RunningData)MainWindowTests.Field(bench.Window, "mRunningData");
                // On time-out, the message names the task and step at which the run stopped.
                Assert.True(bench.Until(() => running().curState == 0, 900), "task " + running().curTask + " step " + running().curStep);
                bench.Until(() => false, 1);

                Assert.Equal("OK", table.Rows[0]["result"]);
                Assert.Equal("NG", table.Rows[1]["result"]);

                string dataFile = ((string)typeof(FactoryTest).GetField("mTestReportPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(factory)).Replace('\\', '/');
                // The file name is Test- followed by six digits, inside a folder whose name ends
                // in _Test.
                Assert.Matches(@"_Test/Test-\d{6}\.xlsx$", dataFile);
                IWorkbook data;
                using (FileStream file = File.OpenRead(dataFile))
                    data = new XSSFWorkbook(file);
                IRow ok = data.GetSheetAt(0).GetRow(1);
                // Cells are found by the DataTable column ordinals, so the sheet must follow the
                // table's column order.
                Assert.Equal("OK", ok.GetCell(table.Columns["result"].Ordinal).StringCellValue);
                // Substring(0, 5) compares only "4.000" and ignores any further digits.
                Assert.Equal("4.000", ok.GetCell(table.Columns["A1"].Ordinal).StringCellValue.Substring(0, 5));
            }
        }
    }
}
