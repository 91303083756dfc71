using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FenvoVel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace QuanoDex.Tests
{
    public class CalibrationRunTests
    {
        /// <summary>
        /// Values of curTask that the waits below look for: the pressure calibration under way and
        /// the finished run.
        /// </summary>
        const int TASK_CALIB_PRESS = 3;
        const int TASK_COMPLETE = 9;

        [Fact]
        public void CalibrationRunCompletesAgainstTheDeviceStandIn()
        {
            string ftpRoot = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ftpRoot);
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p 21 -u calib -P calib -w -d {ftpRoot}")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            try
            {
                using (Bench bench = new Bench(2))
                {
                    bench.SetParams(("温度测试点1", "20.0"), ("电流测试点数", "2"), ("电流测试点1", "4.0000"), ("电流测试点2", "20.0000"),
                        ("压力校准点数1", "2"), ("压力校准点1-1", "-40.000"), ("压力校准点1-2", "40.000"),
                        ("压力测试点数1", "2"), ("压力测试点1-1", "-40.000"), ("压力测试点1-2", "40.000"));
                    // Short delays, intervals and counts keep the run inside the waits below;
                    // senTempDelay stays at 30, so the run only gets past that wait quickly
                    // through the skip further down.
                    PubData.Check.currentDelay = 3; PubData.Check.currentInterval = 1; PubData.Check.currentCheckNum = 2;
                    PubData.Check.presCheckNum = 1; PubData.Check.presInterval = 1; PubData.Check.senPressDelay = 2;
                    PubData.Check.presAdcCollectDelay = 3; PubData.Check.presAdcCollectInterval = 1; PubData.Check.presAdcCollectNum = 2;
                    PubData.Check.tempBoxInterval = 1; PubData.Check.tempBoxCheckNum = 1; PubData.Check.senTempDelay = 30;

                    bench.Open();
                    bench.Call("barBtnScan_ItemClick", null, null);
                    Assert.True(PubData.DeviceData.select[0] && PubData.DeviceData.select[1]);

                    // The Start handler after its licence check, with the run options of its prompt.
                    PubData.Option.bCheckPress = true;
                    PubData.Option.bStartTempbox = true;
                    PubData.Option.bBackToRoom = true;
                    PubData.Option.bStopTempbox = true;
                    PubData.Option.bCpcVent = true;
                    // The same steps the Start handler takes after its prompt: set the device
                    // count, save the parameters into the project, refresh the selection and the
                    // table, then start the task.
                    Parameter param = (Parameter)MainWindowTests.Field(bench.Window, "mObjParam");
                    PubData.deviceNum = 2;
                    param.SaveData(bench.ProjectPath);
                    param.UpdateSelectOption();
                    bench.Call("CalibDataTableUpdate");
                    Assert.True((bool)bench.Call("TaskStart"));

                    // Fetches mRunningData again on each call, so every wait sees the current
                    // running state.
                    PubData.RunningData running() => (PubData.RunningData)MainWindowTests.Field(bench.Window, "mRunningData");

                    // Pause during the pressure calibration holds the run where it is; Start resumes it.
                    Assert.True(bench.Until(() => running().curTask == TASK_CALIB_PRESS, 300));
                    // After the pause, one second lets the step under way end, and its number is
                    // kept; three more seconds must then show state 2 with the task and step
                    // unchanged.
                    bench.Call("barOptPause_ItemClick", null, null);
                    bench.Until(() => false, 1); // the step under way ends
                    int step = running().curStep;
                    bench.Until(() => false, 3);
                    Assert.Equal(2, running().curState);
                    Assert.Equal((TASK_CALIB_PRESS, step), (running().curTask, running().curStep));
                    Assert.True((bool)bench.Call("TaskStart"));

                    // 结束等待 ends the 30-minute sensor-temperature wait; the log says so and the run goes on.
                    Assert.True(bench.Until(() => running().curStep == 2, 60));
                    bench.Call("btnSkipWait_Click", null, null);
                    Assert.True(bench.Until(() => running().curStep > 2, 10));
                    Assert.Contains("人为结束等待", ((Control)MainWindowTests.Field(bench.Window, "log")).Text);

                    // Up to 600 s for the run to go idle; on failure the message names the task
                    // and step it stopped at.
                    Assert.True(bench.Until(() => running().curState == 0, 600), "task " + running().curTask + " step " + running().curStep);
                    Assert.Equal(TASK_COMPLETE, running().curTask);

                    // The live curves got the run's currents, the chamber at its set point and the P/T ADC readings.
                    Series[] curves = (Series[])MainWindowTests.Field(MainWindowTests.Field(bench.Window, "mObjCurve"), "mSeries");
                    // Curve 0 must reach the 20 test current within 0.05, and curve 1 the 20 ℃ set
                    // point within 0.075.
                    Assert.Contains(curves[0].Points, p => Math.Abs(p.YValues[0] - 20) < 0.05);
                    Assert.Contains(curves[1].Points, p => Math.Abs(p.YValues[0] - 20) < 0.075);
                    Assert.True(curves[2].Points.Count > 0 && curves[3].Points.Count > 0);
                    // The progress page shows the pressure calibration and test at 20 ℃ as done.
                    Progress progress = (Progress)MainWindowTests.Field(bench.Window, "mObjProgress");
                    foreach (string label in new[] { "progCalibPT1State", "progTestPT1State" })
                        Assert.StartsWith("20.0 已完成", ((Label)MainWindowTests.Field(progress, label)).Text);

                    string dir = running().fileDir.Replace('\\', '/');
                    // One CH0 workbook for each of the two channels.
                    Assert.Equal(2, Directory.GetFiles(dir, "CH0*.xlsx").Length);
                    IWorkbook database;
                    using (FileStream file = File.OpenRead(dir + "/Calib_Database.xlsx"))
                        database = new XSSFWorkbook(file);
                    for (int ch = 1; ch <= 2; ch++)
                    {
                        // Two test currents and two test pressures, each within 0.05 % of the span.
                        ISheet currents = database.GetSheet("电流测试-CH" + ch), pressures = database.GetSheet("压力测试-CH" + ch);
                        // A LastRowNum of 2 means a header row plus two data rows; column 5 and
                        // column 6 hold the deviations, which must stay within ±0.05.
                        Assert.Equal(2, currents.LastRowNum);
                        Assert.Equal(2, pressures.LastRowNum);
                        for (int row = 1; row <= 2; row++)
                        {
                            Assert.InRange(currents.GetRow(row).GetCell(5).NumericCellValue, -0.05, 0.05);
                            Assert.InRange(pressures.GetRow(row).GetCell(6).NumericCellValue, -0.05, 0.05);
                        }
                    }

                    // The stand-in holds the sensor coefficients the run packed for the last channel.
                    Assert.True(CtrlBoard.ReadChannelRegs(PubData.DevUart.ctrlBoard, 1, 0xA9, 8));
                    byte[] expected =
                    {
                        PubData.DeviceRegister.regA9, PubData.DeviceRegister.regAA, PubData.DeviceRegister.regAB, PubData.DeviceRegister.regAC,
                        PubData.DeviceRegister.regAD, PubData.DeviceRegister.regAE, PubData.DeviceRegister.regAF, PubData.DeviceRegister.regB0
                    };
                    Assert.Equal(expected, OWI.mOwiFrame.data.Take(8).ToArray());

                    // The report viewer loads the database: its channels and which tasks ran.
                    using (Report report = new Report(bench.ProjectPath))
                    {
                        // loadReportData is private, so it is called through reflection, with the
                        // database path changed to forward slashes.
                        Assert.True((bool)typeof(Report).GetMethod("loadReportData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(report, new object[] { running().databasePath.Replace('\\', '/') }));
                        PubData.CalibReportData data = (PubData.CalibReportData)MainWindowTests.Field(report, "mReportData");
                        Assert.Equal(2, data.mDeviceNum);
                        Assert.True(data.bPressCalib && data.bPressTest);
                        // Each channel's file gives its P-AD points and test deviations.
                        Assert.Equal((2, 2), (data.mCalibPressNum[1], data.mTestPressNum[1]));
                        // For channel index 1 at the first temperature, the AD value at +40 must
                        // be above the one at -40.
                        Assert.True(data.mCalibPAD[1, 0, 1] > data.mCalibPAD[1, 0, 0]);
                        Assert.InRange(data.mDeviation[1, 0, 1], -0.05, 0.05);

                        // The P-AD curves of a shown channel with no temperature ticked leave the value axis as it was.
                        typeof(Report).GetField("mCurCalibPressNum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(report, 2);
                        ((CheckBox[])MainWindowTests.Field(report, "mCbDevice"))[0].Checked = true;
                        foreach (CheckBox temp in (CheckBox[])MainWindowTests.Field(report, "mCbTemp"))
                            temp.Checked = false;
                        report.RebuildPADCurve();
                        Axis values = ((Chart)MainWindowTests.Field(report, "Curve1")).ChartAreas[0].AxisY;
                        Assert.False(values.Minimum > values.Maximum);
                    }

                    // The database and both reports went up to the FTP server.
                    string[] uploaded = Directory.GetFiles(ftpRoot, "*.xlsx", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray();
                    Assert.Contains("Calib_Database.xlsx", uploaded);
                    Assert.Equal(2, uploaded.Count(f => f.StartsWith("CH0")));
                }
            }
            finally
            {
                // Runs whether the test passes or fails, so the server and its folder never
                // outlive the test.
                ftp.Kill();
                Directory.Delete(ftpRoot, true);
            }
        }

        [Fact]
        public void SensorTrimTakesAConfigurationWithCalibrationPointsOnly()
        {
            using (Bench bench = new Bench(0))
            {
                bench.Open();
                // One selected channel with two calibration pressures and no test pressures, with
                // the running state put at step 0 of the first channel and pressure.
                PubData.DebugEn.bPresGen = true;
                PubData.DeviceData.select[0] = true;
                PubData.Calib.presNum[0] = 2;
                PubData.Test.presNum[0] = 0;
                PubData.RunningData running = (PubData.RunningData)MainWindowTests.Field(bench.Window, "mRunningData");
                running.devIdx = 0;
                running.pressCfgIdx = 0;
                running.presIdx = 0;
                running.curStep = 0;
                running.bPresManualCtrl = false;
                running.bSwNextChannel = false;

                // The first step sets the trim's calibration pressure instead of passing the channel by.
                bench.Call("TaskSensorTrim");
                Assert.False(running.bSwNextChannel);
                Assert.Equal(1, running.curStep);
            }
        }
    }
}
