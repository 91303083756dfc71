using System.Data;
using FenvoVel;
using Xunit;

namespace QuanoDex.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ScanFillsTheRowsFromTheDevice()
        {
            using (Bench bench = new Bench(1, 2))
            {
                bench.Open();
                // A configuration left by a loaded database goes back to 配置1 with the new rows.
                PubData.DeviceData.pressCfgID[0] = 1;
                bench.Call("barBtnScan_ItemClick", null, null);
                bench.Until(() => false, 1);

                DataTable table = (DataTable)MainWindowTests.Field(bench.Window, "mCalibDataTable");
                DataRow online = table.Rows[0];
                Assert.Equal("在线", online["status"]);
                Assert.Equal("配置1", online["pressCfgID"]);
                Assert.Equal(0, PubData.DeviceData.pressCfgID[0]);
                Assert.Equal("1", online["distID"]);
                Assert.Equal(0f, PubData.DeviceData.LRV[0]);
                Assert.Equal(100f, PubData.DeviceData.URV[0]);
                // The stand-in reads 0.02 of full scale for temperature (gain 2) and 0.25 for
                // pressure (gain 16) at 25 ℃, vented: 3600 mV × fraction / gain.
                Assert.Equal(36.0, double.Parse((string)online["TmV"]), 1);
                Assert.Equal(56.25, double.Parse((string)online["PmV"]), 2);
                Assert.Equal("离线", table.Rows[1]["status"]);

                // The scan gives 0xA5/0xA6 back their own values.
                Assert.True(CtrlBoard.ReadChannelRegs(PubData.DevUart.ctrlBoard, 0, 0xA5, 2));
                Assert.Equal(new byte[] { 0x02, 0xB2 }, new[] { OWI.mOwiFrame.data[0], OWI.mOwiFrame.data[1] });

                // Setting every device of the board to OWI mode reports its success.
                Assert.True((bool)bench.Call("TaskScanSetOwiMode", (byte)0));
            }
        }
    }
}
