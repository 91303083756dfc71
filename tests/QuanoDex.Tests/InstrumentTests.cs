/*
 * Drives the pressure controller, ammeter and temperature chamber drivers against a SerialPeer,
 * whose lambda answers each command it receives; null means no answer. The tests check the
 * commands sent, as recorded in peer.Commands. They also check how replies are parsed, including
 * leading spaces, exponents, stale bytes and non-numeric replies. The last test uses no port at
 * all.
 */
using FenvoVel;
using Xunit;

namespace QuanoDex.Tests
{
    public class InstrumentTests
    {
        [Fact]
        public void MensorControllerSetsAndReadsPressure()
        {
            // "?" answers with a pressure reading, and any other query ending in ? gets " YES",
            // which GetLeakTestResult reads as a pass.
            using (SerialPeer peer = new SerialPeer(cmd => cmd == "?" ? " +1.23450E+02" : cmd.EndsWith("?") ? " YES" : null))
            {
                Assert.True(PressureGen.InitConfig(peer.Uart, PressureGen.PRE_GEN_CPC6000));
                Assert.True(PressureGen.SetPressure(peer.Uart, PressureGen.PRE_GEN_CPC6000, 120.5f));
                Assert.True(PressureGen.GetPressure(peer.Uart, PressureGen.PRE_GEN_CPC6000, out float p));
                Assert.True(PressureGen.GetLeakTestResult(peer.Uart, PressureGen.PRE_GEN_CPC6000, out bool leakOk));

                // " +1.23450E+02" parses to 123.45 despite the leading space and the exponent.
                Assert.Equal(123.45f, p);
                Assert.True(leakOk);
                Assert.Contains("Setpt 120.5", peer.Commands);
            }
        }

        [Fact]
        public void PaceControllerParsesScpiReply()
        {
            using (SerialPeer peer = new SerialPeer(cmd => cmd.EndsWith("?") ? "-0.0125" : null))
            {
                Assert.True(PressureGen.SetPressure(peer.Uart, PressureGen.PRE_GEN_PACE5000, 0));
                Assert.True(PressureGen.GetPressure(peer.Uart, PressureGen.PRE_GEN_PACE5000, out float p));

                Assert.Equal(-0.0125f, p);
                // Exactly these two commands are sent, with no setup step, and the reply -0.0125
                // keeps its sign.
                Assert.Equal(new[] { ":SOUR:PRES 0", ":SENS:PRES?" }, peer.Commands);
            }
        }

        [Fact]
        public void ControllerWithoutReplyFails()
        {
            using (SerialPeer peer = new SerialPeer(cmd => null))
            {
                Assert.False(PressureGen.GetPressure(peer.Uart, PressureGen.PRE_GEN_CONST860, out float p));
                // On failure, the out value is 0.
                Assert.Equal(0, p);
            }
        }

        [Fact]
        public void AmmetersParseOnlyTheLatestReply()
        {
            string answer = null;
            using (SerialPeer peer = new SerialPeer(cmd => answer))
            {
                // 34970A: the reading first, channel and status after it
                answer = "+1.23450000E-02,101,MIN";
                Assert.True(Ammeter_34970A.ReadCurrent(peer.Uart, out float current));
                // The reply is in amps: 0.012345 comes back as 12.345, so the reading is
                // multiplied by 1000.
                Assert.Equal(12.345f, current, 3);

                // VC8155: a shorter reply after a longer one, then a reply that is no number
                answer = "12.3456789";
                Assert.True(Ammeter_8155.ReadCurrent(peer.Uart, out current));
                answer = "4.01";
                Assert.True(Ammeter_8155.ReadCurrent(peer.Uart, out current));
                // If bytes from the longer first reply were left over, they could merge with
                // "4.01" into a different number; reading exactly 4.01 shows that only the latest
                // reply is parsed.
                Assert.Equal(4.01f, current, 3);
                answer = "OVLD";
                // OVLD is not a number, so the read fails.
                Assert.False(Ammeter_8155.ReadCurrent(peer.Uart, out current));
            }
        }

        [Fact]
        public void DenkiChamberSetsAndReadsTemperature()
        {
            using (SerialPeer peer = new SerialPeer(cmd => cmd == "TEMP?" ? "24.8,25.0,150.0,-40.0" : null))
            {
                Assert.True(TempBox.SetTemperature(peer.Uart, PubData.TempBoxType.DENKI, 25));
                Assert.True(TempBox.GetTemperature(peer.Uart, PubData.TempBoxType.DENKI, out float t));

                // The first of the four comma-separated fields is the reading.
                Assert.Equal(24.8f, t);
                // The set point is sent after S with one decimal place.
                Assert.Equal("TEMP, S25.0", peer.Commands[0]);
            }
        }

        [Fact]
        public void ManualChamberReturnsItsSetPoint()
        {
            // With type NONE no port is needed, so null is accepted, and GetTemperature hands back
            // the last set point, -20.
            Assert.True(TempBox.SetTemperature(null, PubData.TempBoxType.NONE, -20));
            Assert.True(TempBox.TempboxStart(null, PubData.TempBoxType.NONE));
            Assert.True(TempBox.GetTemperature(null, PubData.TempBoxType.NONE, out float t));
            Assert.Equal(-20f, t);
        }
    }
}
