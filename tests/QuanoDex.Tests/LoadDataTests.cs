/*
 * Simulates a calibration run that has stopped after its current calibration, saves its Excel
 * database, then wipes the in-memory state and checks that CalibDataLoadFromFile restores it.
 * Values are placed in the grid, PubData.DeviceData, mCalibData, the progress flags and
 * mRunningData. The Report_ writers then copy them into the database, and Report_SaveDataBase
 * writes it to running.databasePath.
 */
using System.Data;
using System.IO;
using FenvoVel;
using Xunit;

namespace QuanoDex.Tests
{
    public class LoadDataTests
    {
        [Fact]
        public void DatabaseOfARunLoadsBackForResuming()
        {
            using (Bench bench = new Bench(0))
            {
                bench.Open();
                PubData.deviceNum = 2;
                // Rebuilds the grid for the two channels set in deviceNum; row 1 is channel 2.
                bench.Call("CalibDataTableRebuild");
                DataTable table = (DataTable)MainWindowTests.Field(bench.Window, "mCalibDataTable");
                PubData.RunningData running = (PubData.RunningData)MainWindowTests.Field(bench.Window, "mRunningData");
                PubData.CalibData[] calib = (PubData.CalibData[])MainWindowTests.Field(bench.Window, "mCalibData");

                // What a run has written by the end of its current calibration.
                table.Rows[1]["select"] = PubData.DeviceData.select[1] = true;
                // Chained assignment gives the grid cell and the static array the same value.
                table.Rows[1]["devNo"] = PubData.DeviceData.deviceNo[1] = "DEV-2";
                table.Rows[1]["pressCfgID"] = "配置2";
                PubData.DeviceData.pressCfgID[1] = 1;
                calib[1].calibCurrent[2] = 19.9871f;
                PubData.DeviceData.Offset0[1] = 0.4999;
                PubData.CalibProgress.writeParam = PubData.CALIB_PROGRESS_DONE;
                PubData.CalibProgress.calibCurrent = PubData.CALIB_PROGRESS_DONE;
                running.fileDir = bench.ProjectPath + "Calib_Start_test";
                running.databasePath = running.fileDir + "\\Calib_Database.xlsx";
                running.reportPath[1] = running.fileDir + "\\CH02_DEV-2_(-40.0~40.0).xlsx";
                // The database is opened for 2 channels before the writers fill it, and
                // Report_SaveDataBase comes last.
                bench.Call("Report_DataBaseInit", 2);
                foreach (string writer in new[] { "Report_WriteDevParam", "Report_WriteCalibParam", "Report_WriteTestParam", "Report_WriteCalibResult" })
                    bench.Call(writer, 2);
                bench.Call("Report_WriteTaskInfo");
                bench.Call("Report_WriteProgress");
                bench.Call("Report_SaveDataBase");

                // A fresh start forgets it all.
                table.Rows.Clear();
                // Each value reset here is one the load below must bring back.
                calib[1] = new PubData.CalibData();
                PubData.DeviceData.Offset0[1] = 0;
                PubData.CalibProgress.calibCurrent = PubData.CALIB_PROGRESS_WAIT;
                running.reportPath[1] = null;

                Assert.True((bool)bench.Call("CalibDataLoadFromFile", running.databasePath));
                // The load rebuilds the grid with both rows, not just the selected one.
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal("DEV-2", table.Rows[1]["devNo"]);
                Assert.True(PubData.DeviceData.select[1]);
                Assert.Equal(1, PubData.DeviceData.pressCfgID[1]);
                Assert.Equal(19.9871f, calib[1].calibCurrent[2], 4);
                Assert.Equal(0.4999, PubData.DeviceData.Offset0[1], 6);
                Assert.Equal(PubData.CALIB_PROGRESS_DONE, PubData.CalibProgress.calibCurrent);
                // The report path comes back exactly as written, backslashes included, under the
                // run's folder.
                Assert.Equal(bench.ProjectPath + "Calib_Start_test\\CH02_DEV-2_(-40.0~40.0).xlsx", running.reportPath[1]);
            }
        }
    }
}
