/*
 * Packs nine coefficients into 17 register bytes with the calibration library and writes them to
 * channel 0 of the control board. It then drives the private handlers of the DeviceRegs dialog by
 * reflection. Input checks on write, address and cell edit are exercised along the way. The
 * dialog's read fills PubData.DeviceData, which is checked after the dialog is disposed.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using FenvoVel;
using NOVOSNS_NSA2860_Cal;
using Xunit;

namespace QuanoDex.Tests
{
    public class DeviceRegsTests
    {
        [Fact]
        public void RegisterDialogDecodesTheCoefficientsTheRunPacks()
        {
            using (Bench bench = new Bench(1))
            {
                bench.Open();
                byte[] regs = new byte[17];
                new NSA2860_Cal().Cal_Sensor_CoeffREG(0.5, 0.001, -0.00002, 0.98, -0.002, 0.00001, 0.12, -0.05, 0.5,
                    ref regs[0], ref regs[1], ref regs[2], ref regs[3], ref regs[4], ref regs[5], ref regs[6], ref regs[7],
                    ref regs[8], ref regs[9], ref regs[10], ref regs[11], ref regs[12], ref regs[13], ref regs[14], ref regs[15], ref regs[16]);
                // Bytes 0 to 15 go to the block starting at 0xA9 and byte 16 alone to 0xCE, so all
                // 17 packed bytes are on the device before the dialog reads them.
                Assert.True(CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, 0, 0xA9, 16, regs));
                Assert.True(CtrlBoard.WriteChannelRegs(PubData.DevUart.ctrlBoard, 0, 0xCE, 1, new[] { regs[16] }));

                using (DeviceRegs dialog = new DeviceRegs(0))
                {
                    // Writing before any read, or reading from an address that is no hex, is refused with a message.
                    using (MessageBoxAnswer answer = new MessageBoxAnswer(DialogResult.OK))
                    {
                        // With nothing read yet, the write handler shows a message, and the
                        // MessageBoxAnswer scope answers it. Answered is reset afterwards so that
                        // the next refusal is seen on its own.
                        Click(dialog, "regBtnWrite_Click");
                        Assert.True(answer.Answered);
                        answer.Answered = false;
                        ((TextBox)MainWindowTests.Field(dialog, "regInputAddr")).Text = "ZZ";
                        ((TextBox)MainWindowTests.Field(dialog, "regInputNum")).Text = "2";
                        Click(dialog, "regBtnRead2_Click");
                        Assert.True(answer.Answered);
                    }

                    // This read is what decodes the registers into the PubData.DeviceData values
                    // asserted at the end.
                    Click(dialog, "regBtnRead_Click");

                    // A hex cell edited to text that is no byte goes back to the register's value.
                    DataTable grid = (DataTable)MainWindowTests.Field(dialog, "mRegDataTable");
                    string hex = (string)grid.Rows[8]["value16"];
                    grid.Rows[8]["value16"] = "1G";
                    // Column 3, row 8 is passed as the edited cell, with a null sender.
                    typeof(DeviceRegs).GetMethod("regList_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, new DataGridViewCellEventArgs(3, 8) });
                    Assert.Equal(hex, grid.Rows[8]["value16"]);
                }

                // The decimal places checked grow as the value shrinks, from 4 for 0.5 to 8 for
                // -0.00002, so each comparison covers the coefficient's leading digits.
                Assert.Equal(0.5, PubData.DeviceData.Offset0[0], 4);
                Assert.Equal(0.001, PubData.DeviceData.Ctc1[0], 6);
                Assert.Equal(-0.00002, PubData.DeviceData.Ctc2[0], 8);
                Assert.Equal(0.98, PubData.DeviceData.S0[0], 4);
                Assert.Equal(-0.002, PubData.DeviceData.Stc1[0], 6);
                Assert.Equal(0.00001, PubData.DeviceData.Stc2[0], 8);
                Assert.Equal(0.12, PubData.DeviceData.Ks[0], 4);
                Assert.Equal(-0.05, PubData.DeviceData.Kss[0], 4);
                Assert.Equal(0.5, PubData.DeviceData.P0, 4);
                // Scale_S is not among the packed inputs; its decoded value must still be 1.0.
                Assert.Equal(1.0, PubData.DeviceData.Scale_S[0], 4);
            }
        }

        static void Click(DeviceRegs dialog, string handler)
        {
            // Handlers are private instance methods called with a null sender and null event args,
            // so a handler used here must not read either.
            typeof(DeviceRegs).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, null });
        }
    }
}
