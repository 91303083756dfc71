using System.Windows.Forms;
using FenvoVel;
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
                device.LoadData(bench.ProjectPath);
                ((ComboBox)MainWindowTests.Field(device, "presGenType")).SelectedIndex = PressureGen.PRE_GEN_PACE5000;
                ((ComboBox)MainWindowTests.Field(device, "presGenPort")).Text = "/dev/ttyUSB7";
                TextBox channels = (TextBox)MainWindowTests.Field(device, "channelNum");
                channels.Text = "0";
                using (new MessageBoxAnswer(DialogResult.OK))
                    Assert.False(device.SaveData(bench.ProjectPath));
                channels.Text = "12";
                Assert.True(device.SaveData(bench.ProjectPath));

                Parameter param = new Parameter();
                param.LoadData(bench.ProjectPath);
                ((TextBox)MainWindowTests.Field(param, "calibTemp1")).Text = "35.5";
                Assert.True(param.SaveData(bench.ProjectPath));

                PubData.DevType.presGen = 0;
                PubData.deviceNum = 0;
                new Device().LoadData(bench.ProjectPath);
                Assert.Equal(PressureGen.PRE_GEN_PACE5000, PubData.DevType.presGen);
                Assert.Equal("/dev/ttyUSB7", PubData.DevUart.presGen.GetPortName());
                Assert.Equal(12, PubData.deviceNum);

                Parameter reloaded = new Parameter();
                reloaded.LoadData(bench.ProjectPath);
                Assert.Equal("35.5", ((TextBox)MainWindowTests.Field(reloaded, "calibTemp1")).Text);
            }
        }
    }
}
