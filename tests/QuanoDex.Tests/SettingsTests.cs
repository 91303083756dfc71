/*
 * Round-trips Device and Parameter settings through the project's files. Fields are set on the
 * forms and saved, the shared PubData values are reset, and fresh forms load them again. The test
 * also checks that zero channels is refused, that saving into a missing folder fails, and what a
 * load does with an altered calibration workbook.
 */
using System.IO;
using System.Windows.Forms;
using FenvoVel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace QuanoDex.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void DeviceAndCalibrationSettingsComeBackFromTheProjectFiles()
        {
            using (Bench bench = new Bench(0))
            {
                Device device = new Device();
                // Loading first fills every other field from the project, so the save writes
                // complete settings with only the changed fields differing.
                device.LoadData(bench.ProjectPath);
                ((ComboBox)MainWindowTests.Field(device, "presGenType")).SelectedIndex = PressureGen.PRE_GEN_PACE5000;
                ((ComboBox)MainWindowTests.Field(device, "presGenPort")).Text = "/dev/ttyUSB7";
                TextBox channels = (TextBox)MainWindowTests.Field(device, "channelNum");
                // A channel count of 0 is rejected with a message box, which is answered OK, and
                // SaveData returns false.
                channels.Text = "0";
                using (new MessageBoxAnswer(DialogResult.OK))
                    Assert.False(device.SaveData(bench.ProjectPath));
                channels.Text = "12";
                Assert.True(device.SaveData(bench.ProjectPath));

                Parameter param = new Parameter();
                param.LoadData(bench.ProjectPath);
                ((TextBox)MainWindowTests.Field(param, "calibTemp1")).Text = "35.5";
                Assert.True(param.SaveData(bench.ProjectPath));

                // Clearing these shared values first means the checks below can only pass if
                // LoadData sets them from the file.
                PubData.DevType.presGen = 0;
                PubData.deviceNum = 0;
                new Device().LoadData(bench.ProjectPath);
                Assert.Equal(PressureGen.PRE_GEN_PACE5000, PubData.DevType.presGen);
                Assert.Equal("/dev/ttyUSB7", PubData.DevUart.presGen.GetPortName());
                Assert.Equal(12, PubData.deviceNum);

                Parameter reloaded = new Parameter();
                reloaded.LoadData(bench.ProjectPath);
                Assert.Equal("35.5", ((TextBox)MainWindowTests.Field(reloaded, "calibTemp1")).Text);

                // A file that cannot be written is no saved configuration.
                Assert.False(reloaded.SaveData(bench.ProjectPath + "无此目录\\"));

                // A file with a cell too many is rebuilt, but not from a load that a damaged cell broke off.
                string path = bench.ProjectPath.Replace('\\', '/') + "calib_param.xlsx";
                IWorkbook book;
                using (FileStream file = File.OpenRead(path))
                    book = new XSSFWorkbook(file);
                IRow row = book.GetSheetAt(0).GetRow(1);
                // LastCellNum is one past the last cell's index, so cells - 1 is the last existing
                // cell and cells is a new one.
                int cells = row.LastCellNum;
                row.GetCell(cells - 1).SetCellValue("damaged");
                row.CreateCell(cells).SetCellValue("extra");
                using (FileStream file = File.Create(path))
                    book.Write(file);
                // The load meets the damaged cell before anything is rebuilt.
                new Parameter().LoadData(bench.ProjectPath);
                // The row still ends at cells + 1, so the load left the file as the test wrote it.
                using (FileStream file = File.OpenRead(path))
                    Assert.Equal(cells + 1, new XSSFWorkbook(file).GetSheetAt(0).GetRow(1).LastCellNum);
            }
        }
    }
}
